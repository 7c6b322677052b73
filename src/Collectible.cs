/*
 * Runs an illustrated-handbook screen of theme pictures. On enable it loads the picture and
 * chapter sprite sets from Resources once, reads the stored picture names into li, and initialises
 * the Carousel once. Choosing a theme through an object named "1" to "5" fills up to ten slots
 * through tujianSortFinc; tujianyin then lights the slots whose pictures are stored and counts
 * them into xianindex. Update clears the move and move1 timers and redraws progress each frame, as
 * li.Count out of 50 and xianindex out of 10. Collectiblefinc and returnOneFinc swap between two
 * views, and a slot click opens a detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class Collectible : MonoBehaviour
{
    /// <summary>
    /// tujianyin indexes these slots by a picture's level number minus one, and tujianSortFinc by
    /// lookup index 0–9, so at least ten entries are needed.
    /// </summary>
    public Image[] ima;   //存储全部的图片框
    public Image[] CollectibleMask;//蒙版
    private int index;
    /// <summary>
    /// Loaded from Resources "tujian/" on the first enable only; names are matched against it by a
    /// linear search.
    /// </summary>
    private Object[] sprit;//图鉴图片资源
    /// <summary>
    /// show reads Section[index] and then advances index, so sprites are handed out in load order.
    /// </summary>
    private Object[] Section; // 章节图片资源
    public GameObject tujianInfoUI;
    public Image tujianImage;
    public Text tujianText;
    public Text Introduction;
    public Text Acquire;
    public Text ProgressSlider;
    public Text ProgressSlider1;//进度
    public Image ProgressSlider1Img;
    private int jilu = -1;
    private string jieshao;
    private string guan;
    public bool ish;
    public bool ish1;
    public GameObject Collectible_One;
    public GameObject Collectible_Two;
    public GameObject ThemePos;
    public GameObject CollectiblePos;
    public Text ProgressOne;
    public Image ProgressOneImg;
    private string zhutiName;
    public Text zhutiNameOne;
    public Text zhutiNameTwo;
    private bool resbool;
    public GameObject pos;
    public Text FinishOne;
    public Image FinishOneImg;
    public GameObject CollectibleBtnima;
    /// <summary>
    /// Update clears this 0.5 s after it is set, using time1; while it is true, CollectiblePosItme
    /// ignores clicks.
    /// </summary>
    public bool move;
    /// <summary>
    /// CollectiblePosItme sets this and resets time to 0.5; Update clears it when time runs out.
    /// </summary>
    public bool move1;
    private Vector3 v;
    private Vector3 v1;
    private GameObject _tujian;
    /// <summary>
    /// Count of stored pictures found in the current theme, filled by tujianyin and drawn as n/10
    /// every frame.
    /// </summary>
    private int xianindex;
    private float pos1 = 1;
    private float pos2 = 2;
    public float time = 0.5f;
    public float time1 = 0.5f;
    /// <summary>
    /// Holds names read from storage plus names added by tujianAddFinc; the read pass removes
    /// repeats, and its count is the n in the n/50 total.
    /// </summary>
    private List<string> li = new List<string>();//存储关卡图片
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag works as a 0.5 s timer. For example, once move is true, time1 falls by
        // deltaTime until it reaches 0; it is then reset to 0.5 and the flag is cleared.
        if (move)
        {
            time1 -= Time.deltaTime;
            if (time1<=0)
            {
                time1 = 0.5f;
                move = false;
            }
        }
        if (move1)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0.5f;
                move1 = false;
            }
        }
        // Rewrites the progress texts every frame from li and xianindex, so they always show the
        // current counts.
        UpdateProgressbar();
    }
    void OnEnable()
    {
        // The resbool guard limits the two LoadAll calls to the first enable.
        if (!resbool)
        {
            Section = Resources.LoadAll("Section/", typeof(Sprite));
            sprit = Resources.LoadAll("tujian/", typeof(Sprite));
            resbool = true;
        }
        EnumManger.intance.sliderType = SliderType.LllustratedHandbookSiderOne;
        // Runs on every enable and appends to li again; its duplicate pass keeps the list free of
        // repeats.
        tujianQuFinc();
        // The Carousel component on CollectiblePos is initialised only on the first enable.
        if (!ish1)
        {
            CollectiblePos.GetComponent<Carousel>().Init();
            ish1 = true;
        }
      
    }


    public void SectionImageFinc(GameObject tujian)
    {
        _tujian = tujian;
        // The total is refreshed before the null check, so a null argument still updates the n/50
        // bar. For example, 12 stored names show 12/50 with fill 0.24.
        FinishOne.text = li.Count + "/" + 50;
        FinishOneImg.fillAmount = li.Count / 50.0f;
        if (tujian==null)
        {
            return;
        }
        tujianSortFinc(tujian.name);
        // Names "1" to "5" choose the theme title; any other name leaves zhutiNameOne unchanged.
        if (tujian.name == "3")
        {
            zhutiNameOne.text = "冰雪王国";
        }
        else if (tujian.name == "5")
        {
            zhutiNameOne.text = "森林";
        }
        else if (tujian.name == "4")
        {
            zhutiNameOne.text = "海底";
        }
        else if (tujian.name == "1")
        {
            zhutiNameOne.text = "沙漠";
        }
        else if (tujian.name == "2")
        {
            zhutiNameOne.text = "城市";
        }
        // Counts this theme's stored pictures afresh.
        xianindex = 0;
        // Example: 4 stored pictures in this theme give 4/10 and fill 0.4.
        tujianyin(tujian.name, ref xianindex);
        ProgressOne.text = xianindex + "/" + 10;
        ProgressOneImg.fillAmount = xianindex / 10.0f;
    }
    /// <summary>
    /// Ignores scale. Each call takes the next Section sprite, so successive calls fill items in
    /// resource order from index, which Collectiblefinc and returnOneFinc reset to 0.
    /// </summary>
    public void show(GameObject go,float scale)
    {
        go.transform.Find("ThemeImage").GetComponent<Image>().sprite = (Section[index] as Sprite);
        index++;
    }
    //进度
    private void UpdateProgressbar()
    {
        FinishOne.text = li.Count + "/" + 50;
        FinishOneImg.fillAmount = li.Count / 50.0f;
        ProgressOne.text = xianindex + "/" + 10;
        ProgressOneImg.fillAmount = xianindex / 10.0f;
        ProgressSlider1.text = xianindex + "/" + 10;
        ProgressSlider1Img.fillAmount = xianindex / 10.0f;
    }
    /// <summary>
    /// Shows one theme's slots by counting its stored pictures first and then loading its ten
    /// sprites. Names "1", "3", "4" and "5" show every slot, while "2" hides them all.
    /// ProgressSlider shows the theme's fixed position over itemAmount; for example, "4" gives
    /// 2/itemAmount.
    /// </summary>
    public void tujianFinc(GameObject tujian,int itemAmount)
    {
        tujian.GetComponent<Button>().enabled = true;
        xianindex = 0;        
        tujianyin(tujian.name,ref xianindex);
        if (tujian == null)
        {
            return;
        }
        tujianSortFinc(tujian.name);
        if (tujian.name == "3")
        {
            for (int i = 0; i < ima.Length; i++)
            {
                ima[i].gameObject.SetActive(true);
            }
            zhutiNameTwo.text = "冰雪王国";
            ProgressSlider.text = 1 + "/" + itemAmount;
            ProgressSlider1.text = xianindex + "/" + 10;
        }
        else if (tujian.name == "5")
        {
            for (int i = 0; i < ima.Length; i++)
            {
                ima[i].gameObject.SetActive(true);
            }
            ProgressSlider1.text = xianindex + "/" + 10;
            ProgressSlider.text = 3 + "/" + itemAmount;
            zhutiNameTwo.text = "森林";
        }
        else if (tujian.name == "4")
        {
            for (int i = 0; i < ima.Length; i++)
            {
                ima[i].gameObject.SetActive(true);
            }
            ProgressSlider.text = 2 + "/" + itemAmount;
            ProgressSlider1.text = xianindex + "/" + 10;
            zhutiNameTwo.text = "海洋";
        }
        else if (tujian.name == "1")
        {
            for (int i = 0; i < ima.Length; i++)
            {
                ima[i].gameObject.SetActive(true);
            }
            ProgressSlider.text = 4 + "/" + itemAmount;
            ProgressSlider1.text = xianindex + "/" + 10;
            zhutiNameTwo.text = "沙漠";
        }
        else if (tujian.name == "2")
        {
            for (int i = 0; i < ima.Length; i++)
            {
                ima[i].gameObject.SetActive(false);
            }
            ProgressSlider.text = 5 + "/" + itemAmount;
            ProgressSlider1.text = xianindex + "/" + 10;
            zhutiNameTwo.text = "城市";
        }        
    }
    private void tujianSortFinc(string name)
    {
        // For each lookup index 0–9, asks TextAssetInfo for the icon name and puts the first
        // sprite with that name into ima[index]. If nothing matches, the slot keeps its old
        // sprite. jieshao and guan are overwritten along the way.
        for (int index = 0; index < 10; index++)
        {
            string icon = string.Empty;
            TextAssetInfo.instance.tujianFinc(name, ref jieshao, ref guan, ref icon, index);
            for (int k = 0; k < sprit.Length; k++)
            {
                if (sprit[k].name == icon)
                {
                    ima[index].sprite = sprit[k] as Sprite;
                    ima[index].SetNativeSize();
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Handles each theme entry whose level number guan is above 0. A stored name matching it turns
    /// frame ima[guan-1] white with its parent Mask off and adds one to xian. A name absent from li
    /// turns the frame dark at alpha 0.62352941 with the Mask on. With an empty li it returns
    /// without touching the frames or xian.
    /// </summary>
    public void tujianyin(string name,ref int xian)
    {
        if (li.Count<=0)
        {
            return;
        }
        int[] jporder = new int[li.Count];
        for (int i = 0; i < li.Count; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                string texttura = string.Empty;
                TextAssetInfo.instance.tujianFinc(name, ref jieshao, ref guan, ref texttura, j);
                // int.Parse throws if guan is not a whole number. Example: li holds "A" and entry
                // j has texttura "A" with guan "3", so ima[2] is lit and xian rises by one.
                if (li[i] == texttura && int.Parse(guan)>0)
                {
                    Image frame = ima[int.Parse(guan)-1];
                    jporder[i] = int.Parse(guan);
                   frame.color = Color.white;
                    frame.transform.parent.gameObject.GetComponent<Mask>().enabled = false;
                    xian = xian + 1;
                }
                else
                   if (int.Parse(guan)>0 && !li.Contains(texttura))
                {
                    Image frame = ima[int.Parse(guan)-1];
                    frame.transform.parent.gameObject.GetComponent<Mask>().enabled = true;
                    frame.color = new Color(0, 0, 0, 0.62352941f);
                }
               
            }
        }       
    }
    //读取
    public void tujianQuFinc()
    {
        // num is the stored count; names are read from PlayerPrefs under the keys "0" to num-1.
        int num = StorageInfo.Instance.TuJianFinc(0, null);
        for (int i = 0; i < num; i++)//读取关卡
        {
            string name = PlayerPrefs.GetString(i + "");
            li.Add(name);
           
        }
        for (int j = 0; j < li.Count; j++)
        {
            // Walks k from the end down to j+1, so RemoveAt never shifts an index still to be
            // checked; the first copy of each name stays.
            for (int k = li.Count - 1; k > j; k--)
            {
                if (li[j] == li[k])//比较
                {

                    li.RemoveAt(k);
                        
                }
            }
        }
       
    }
    //存储关卡
    public void tujianAddFinc(string name)
    {
        // Stores the name through StorageInfo and appends it to li without a duplicate check.
        StorageInfo.Instance.TuJianFinc(1, name);
        li.Add(name);
        ProgressOne.text = li.Count + "/" + 10;
    }
    /// <summary>
    /// id is 1-based, so id 3 opens ima[2]. Ids outside 1..ima.Length, or an inactive slot, open
    /// nothing. CollectibleItme passes the number after the '-' in its object name.
    /// </summary>
    public void tujianInfo(int id)
    {
        for (int i = 0; i < ima.Length; i++)
        {
            if (i == (id - 1))
            {
                if (ima[i].gameObject.activeSelf)
                { 
                    tujianUIFinc(ima[i].sprite.name, ima[i]);
                }
               
                break;
            }
        }
    }
    //UI图片显示
    public void tujianUIFinc(string name,Image sp)
    {
        // Opens the panel, then finds the sprite by name. A slot whose alpha casts to an int other
        // than 1 shows dark at alpha 0.78431373 with no title; the dimmed 0.62352941 casts to 0,
        // so it falls here. A white slot shows as is.
        tujianInfoUI.SetActive(true);       
        for (int i = 0; i < sprit.Length; i++)
        {
            Sprite sprite = sprit[i] as Sprite;
            if (sprite.name == name)
            {                                                             
                tujianImage.sprite = sprite;   
                tujianText.text = sprite.name;
                tujianImage.SetNativeSize();
                if ((int)sp.color.a != 1)
                {
                    tujianImage.color = new Color(0, 0, 0, 0.78431373f);
                    tujianText.text = string.Empty;
                }
                else
                    tujianImage.color = Color.white;
                break;
            }
        }
        string text = string.Empty;
        // Looks up the entry with the picture name and index 0 to fill the description and the
        // level number in the unlock text.
        TextAssetInfo.instance.tujianFinc(name, ref jieshao, ref guan,ref text, 0);
        Introduction.text = jieshao;
        Acquire.text = "3星解锁第" + int.Parse(guan)+ "关";
    }
    public void Collectiblefinc(string name)
    {
        // Switches to the second view; the name argument is not used.
        EnumManger.intance.sliderType = SliderType.LllustratedHandbookSiderTwo;
        CollectibleBtnima.SetActive(false);
        index = 0;
        Collectible_One.SetActive(false);
        Collectible_Two.SetActive(true);
        if (!ish)
        {
            ish = true;
           
           
        }
    }
    public void returnOneFinc()
    {
        EnumManger.intance.sliderType = SliderType.LllustratedHandbookSiderOne;
        // Re-enables the Button on the last BoxCollider2D child found. It then puts CollectiblePos
        // back at local (0, -28) with scale 1 under Collectible_One. SetParent with false keeps
        // these local values, which undoes the shift made in CollectiblePosItme.
        BoxCollider2D[] bc = GetComponentsInChildren<BoxCollider2D>();
        bc[bc.Length-1].gameObject.GetComponent<Button>().enabled = true;
        index = 0;
        Collectible_One.SetActive(true);
        Collectible_Two.SetActive(false);
        Transform tr = CollectiblePos.transform;
        tr.localPosition = new Vector3(0, -28, tr.localPosition.z);
        tr.localScale= new Vector3(1, 1, 1);
        tr.SetParent(Collectible_One.transform, false);
    }
    public void CloseFinc()
    {
        tujianInfoUI.SetActive(false);
    }
    public void returnCollectibleFinc()
    {
        // Hides this screen and shows the player and the shared return button.
        this.gameObject.SetActive(false);
        UIManger.instance.player.SetActive(true);
        UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>().returnBtn.SetActive(true);
    }
}
