/*
 * Runs the in-level HUD. On enable it reads the prop counts and, by section type, sets the chapter
 * label and prop sprites. Pausing stops time and the level timer and captures the audio sources
 * the mute buttons use; resume, restart and return each set timeScale back to 1. Prop buttons
 * spend stored max and time props, and SnowProppos starts a flight that Update finishes by adding
 * a max prop.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameUI : MonoBehaviour
{
    public GameObject SuspendBtn;
    public GameObject[] SnowProp;
    public Text maxtext;
    public Text timetext;
    public Text Snownumtext;
    public Text SectionText;//章节
    public Image SnowSlid;
    public GameObject maxpos;
    public GameObject Snowpos;
    public bool ish2;
    public Image Snowtextima;
    public bool Isprop = true;
    public float speed2 = 800;
    private Vector3 v;
    /// <summary>
    /// Filled only in SuspendBtnClick, and the mute buttons need it, so pausing must come first.
    /// Index 0 is background music and indexes 1 to 3 are the rest, so it must hold at least four
    /// entries.
    /// </summary>
    private AudioSource[] audioSource;//音源声音
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        StorageInfo.Instance.PropFinc(0, "max");
        StorageInfo.Instance.PropFinc(0, "time");
        Snownumtext.text = StorageInfo.Instance.PropSliderFinc(0) + "";
        // Each section type picks its chapter label and loads the prop and label sprites by name;
        // other types keep the previous sprites.
        if (EnumManger.intance.sectionType==SectionType.SnowMap)
        {
            SectionText.text = "第1章";
            Sprite image = Resources.Load("SnowProp", typeof(Sprite)) as Sprite;
            Sprite text = Resources.Load("SnowProptext", typeof(Sprite)) as Sprite;
            Snowpos.GetComponent<Image>().sprite = text;
            Snowtextima.sprite = text;
            for (int i = 0; i < SnowProp.Length; i++)
            {
                SnowProp[i].GetComponent<Image>().sprite = image;
            }
        }
        else
        if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            SectionText.text = "第2章";
            Sprite image = Resources.Load("OceanProp", typeof(Sprite)) as Sprite;
            Sprite text = Resources.Load("OceanProptext", typeof(Sprite)) as Sprite;
            Snowpos.GetComponent<Image>().sprite = text;
            Snowtextima.sprite = text;
            for (int i = 0; i < SnowProp.Length; i++)
            {
                SnowProp[i].GetComponent<Image>().sprite = image;
            }
        }
      else  if(EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            SectionText.text = "第3章";
            Sprite image = Resources.Load("JungleProp", typeof(Sprite)) as Sprite;
            Sprite text = Resources.Load("JungleProptext", typeof(Sprite)) as Sprite;
            Snowpos.GetComponent<Image>().sprite = text;
            Snowtextima.sprite = text;
            for (int i = 0; i < SnowProp.Length; i++)
            {
                SnowProp[i].GetComponent<Image>().sprite = image;
            }
        }
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            SectionText.text = "第4章";
            Sprite image = Resources.Load("DesertProp", typeof(Sprite)) as Sprite;
            Sprite text = Resources.Load("DesertProptext", typeof(Sprite)) as Sprite;
            Snowpos.GetComponent<Image>().sprite = text;
            Snowtextima.sprite = text;
            for (int i = 0; i < SnowProp.Length; i++)
            {
                SnowProp[i].GetComponent<Image>().sprite = image;
            }
        }
        else if (EnumManger.intance.sectionType == SectionType.CityMap)
        {
            SectionText.text = "第5章";
            Sprite image = Resources.Load("CityProp", typeof(Sprite)) as Sprite;
            Sprite text = Resources.Load("CityProptext", typeof(Sprite)) as Sprite;
            Snowpos.GetComponent<Image>().sprite = text;
            Snowtextima.sprite = text;
            for (int i = 0; i < SnowProp.Length; i++)
            {
                SnowProp[i].GetComponent<Image>().sprite = image;
            }
        }
        // Frees assets no longer referenced after the sprite swap.
        Resources.UnloadUnusedAssets();
    }

    // Update is called once per frame
    void Update()
    {
        if (ish2)
        {
            // MoveTowards returns the target exactly once it is within one step, so the equality
            // test ends the flight. At 800 units/s and 60 fps a step is about 13 units. On arrival
            // Snowpos goes back to the point SnowProppos saved, hides and adds one max prop.
            Snowpos.transform.position = Vector3.MoveTowards(Snowpos.transform.position, maxpos.transform.position, speed2 * Time.deltaTime);
            if (Snowpos.transform.position == maxpos.transform.position)
            {
                Snowpos.transform.position = v;
                Snowpos.SetActive(false);
                ish2 = false;
                StorageInfo.Instance.PropFinc(1, "max");
            }
        }
    }
    public void returnBtnClick()
    {
        ScreeningInfo.intance.dianjiType = false;
        ScreeningInfo.intance.Screeninginfo();
        ScreeningInfo.intance.Screeninglistnul();
        ScreeningInfo.intance.guanInfo();
        UIManger.instance.GameUIyin();
        UIManger.instance.SnowfieldMapUIXian();
        UIManger.instance.player.SetActive(true);
        if (ScreeningInfo.intance.MainInterface)
        {
            UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>().Drop.SetActive(true);
        }
        // Hides every prop icon before unlocking the next level.
        GameObject[] go = UIManger.instance.GameUI.GetComponent<GameUI>().SnowProp;
       
        for (int i = 0; i < go.Length; i++)
        {
            go[i].SetActive(false);
        }
        UIManger.instance.VictoryUI.GetComponent<VictoryUI>().UnlokNextLevel();
    }
    public void SuspendBtnClick()
    {
        ADManager.Instance.OpenAd("pause");
        DrainTime.instance.timetype = false;//时间类型，（ture：开始计时，false暂停计时）
        // timeScale 0 halts deltaTime-based motion while the panel is open; each exit path sets it
        // back to 1.
        Time.timeScale = 0;
        SuspendBtn.SetActive(true);
        audioSource = UIManger.instance.atlas.GetComponent<AudioPlay>().audioSource;
    }
    public void Restart()
    {
        Time.timeScale = 1;
        Database.intance.Lost();
        SuspendBtn.SetActive(false);
    }
    public void returnMainUI()
    {
        Time.timeScale = 1;
        returnBtnClick();
        SuspendBtn.SetActive(false);
    }
    public void CloseSuspendClick()
    {
        Time.timeScale = 1;
        SuspendBtn.SetActive(false);
        // The level timer resumes only when slstate is false.
        if (!ScreeningInfo.intance.slstate)
        {
            DrainTime.instance.timetype = true;
        }
    }
    public void maxPropClick()
    {
        // A max prop is used only while Isprop is set, at least one is owned and maxprap is below
        // 5. The 不足 label then shows as soon as none remain; for example, using the last one marks
        // it at once.
        if (Isprop && StorageInfo.Instance.PropFinc(0, "max") > 0)
        {
            if (ScreeningInfo.intance.maxprap >= 5)
            {
                return;
            }
            ScreeningInfo.intance.maxprap++;
            ScreeningInfo.intance.DifferentNum();
            StorageInfo.Instance.PropFinc(-1, "max");
        }
        if (StorageInfo.Instance.PropFinc(0, "max") == 0)
        {
            maxtext.text = "不足";
            maxtext.color = Color.red;
        }
    }
    public void TimePropClick()
    {
        // The time label turns red only when a press finds no prop left.
        if (StorageInfo.Instance.PropFinc(0, "time") > 0)
        {
            DrainTime.instance.PropTime();
            ScreeningInfo.intance.TimeIndex++;
            StorageInfo.Instance.PropFinc(-1, "time");
        }
        else
        {
            timetext.text = "不足";
            timetext.color = Color.red;
        }
    }
    public void SnowProppos()
    {
        Snowpos.SetActive(true);
        // Saves the start point so Update can return Snowpos there after the flight.
        v = Snowpos.transform.position;
        ish2 = true;
    }
    public void sourceBtnClick()
    {
        if (audioSource.Length <=0)
        {
            return;
        }
        audioSource[1].mute = true;
        audioSource[2].mute = true;
        audioSource[3].mute = true;
    }
    public void sourceBtnClick1()
    {
        if (audioSource.Length <= 0)
        {
            return;
        }
        audioSource[1].mute = false;
        audioSource[2].mute = false;
        audioSource[3].mute = false;
    }
    public void sourceBGBtnClick()
    {
        audioSource[0].mute = true;
    }
    public void sourceBGBtnClick1()
    {
        audioSource[0].mute = false;
    }
}
