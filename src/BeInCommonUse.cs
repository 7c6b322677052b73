/*
 * Drives the shared in-level HUD: the settings panel, the stamina fill, the return and collectible
 * buttons, and the reward drop animation. InitDropTuJian loads the level's collectible sprite into
 * Mapimage. dropimageClick records that sprite through Collectible and sets ish. Update then flies
 * Mapimage toward Collectibleimage and shrinks it until dropEsc puts it back at the position
 * cached in OnEnable. JqBtnFinc, run on the same click, opens story or navigation only at level
 * 10.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeInCommonUse : MonoBehaviour
{
    public GameObject SetUI, Mapimage;

    public Text DropName;
    /// <summary>
    /// _Mapimage holds Mapimage's resting local position; lose is the zero scale the drop shrinks
    /// toward.
    /// </summary>
    private Vector3 _Mapimage, lose = new Vector3(0, 0, 0);
    public GameObject Drop;
    public Image Collectibleimage;
    private bool ish;
    public Text Coin;
    public Text TiLi;
    public Image TiLiSlider;
    public GameObject Collectible;
    public GameObject returnBtn, StaminaBar, CollectibleBtn;
    /// <summary>
    /// Advanced by one on each dropEsc through PlayerYINDAO.
    /// </summary>
    public int daojuindex;
    /// <summary>
    /// speed moves Mapimage in world units per second and speed1 shrinks its scale per second.
    /// </summary>
    public float speed = 100,speed1=10;
    public Slider VoiceSlider, SoundSlider;
    public List<string> tujianName = new List<string>();

    private void OnEnable()
    {
        _Mapimage = Mapimage.transform.localPosition;
        StorageInfo.Instance.CoinFinc(0);
        StorageInfo.Instance.TiLiFinc(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (ish)
        {
            Mapimage.transform.position = Vector3.MoveTowards(Mapimage.transform.position, Collectibleimage.transform.position, speed * Time.deltaTime);
            Mapimage.transform.localScale = Vector3.MoveTowards(Mapimage.transform.localScale, lose, speed1 * Time.deltaTime);
            // Only x is compared, within one unit either side. MoveTowards never overshoots, so x
            // lands inside this window once the target is reached.
            if (Mapimage.transform.position.x >= Collectibleimage.transform.position.x - 1 && Mapimage.transform.position.x <= Collectibleimage.transform.position.x + 1)
            {

                dropEsc();
            }
        }


    }

    public void UpdateTiLiSlider(int tili)
    {
        // Stamina maps onto the 0..1 fill over a range of 50: 25 fills half the bar.
        float f = tili / 50f;
        TiLiSlider.fillAmount = f;
    }

    public void SetBtnClick()
    {
        SetUI.SetActive(true);
        UIManger.instance.player.SetActive(false);
        // The sliders start from the current volumes of the first and second AudioSource on
        // AudioPlay.
        VoiceSlider.value= UIManger.instance.atlas.GetComponent<AudioPlay>().audioSource[0].volume;
        SoundSlider.value = UIManger.instance.atlas.GetComponent<AudioPlay>().audioSource[1].volume;

        
    }


    public void SetUICloseClick()
    {
        SetUI.SetActive(false);
        UIManger.instance.player.SetActive(true);
    }

    public void dropimageClick()
    {
        ish = true;
        string guanname = Mapimage.GetComponent<Image>().sprite.name;
        Collectible.GetComponent<Collectible>().tujianAddFinc(guanname);
        JqBtnFinc();
    }
    public void JqBtnFinc()
    {
        // Only level 10 does anything here. CityMap has no branch, so the last section opens
        // nothing.
        if (CustomsPassInfo.intance.CustomsPass == 10)
        {

            // In SnowMap the GWCPSynopsis panel opens and SynopsisWaiFinc(1) is called while
            // SynopsisWaiFinc(0) returns less than 2. The other sections pass the next section's
            // name to DaoHangFinc under the same check.
            if (EnumManger.intance.sectionType == SectionType.SnowMap)
            {
                if (StorageInfo.Instance.SynopsisWaiFinc(0) < 2)
                {
                    StorageInfo.Instance.SynopsisWaiFinc(1);
                    UIManger.instance.StoryLine.GetComponent<StoryLine>().GWCPSynopsis.SetActive(true);
                }
            }
            else if (EnumManger.intance.sectionType == SectionType.Ocean)
            {
                if (StorageInfo.Instance.SynopsisWaiFinc(0) < 2)
                {
                    UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().DaoHangFinc("Jungle");
                }
            }
            else if (EnumManger.intance.sectionType == SectionType.JungleMap)
            {
                if (StorageInfo.Instance.SynopsisWaiFinc(0) < 2)
                {
                    UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().DaoHangFinc("Desert");
                }
            }
            else if (EnumManger.intance.sectionType == SectionType.DesertMap)
            {
                if (StorageInfo.Instance.SynopsisWaiFinc(0) < 2)
                {
                    UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().DaoHangFinc("City");
                }
            }
        }

    }

    public void dropEsc()
    {
        ish = false;
        Drop.SetActive(false);
        // Restores the resting state cached in OnEnable, so the next drop starts from the same
        // place and size.
        Mapimage.transform.localPosition = _Mapimage;
        Mapimage.transform.localScale = new Vector3(1, 1, 1);
        Collectibleimage.gameObject.SetActive(true);
        // Passes daojuindex + 1, which PlayerYINDAO stores back, so each drop advances daojuindex
        // by one. The call that passes 2 reactivates the player and calls ishfinc.
        PlayerYINDAO(1, daojuindex + 1);
        UIManger.instance.player.SetActive(true);

    }

    public void CollectibleBtnClick()
    {

        returnBtn.SetActive(false);
        UIManger.instance.player.SetActive(false);
        UIManger.instance.BeInCommonUse.SetActive(true);
        Collectible.SetActive(true);
    }

    public void Mapimagefinc(int guan)
    {
        // The sprite comes from tujian/<folder from SectionFinc>/<name from guaninfo>.
        // Resources.Load yields null when no asset is at that path, leaving Illimage empty.
        string name = UIManger.instance.StoryLine.GetComponent<StoryLine>().guaninfo(guan - 1);
        string file = EnumManger.intance.SectionFinc();
        Sprite sprite = Resources.Load("tujian/" + file + "/" + name, typeof(Sprite)) as Sprite;
        ColoeForwardInfo c = UIManger.instance.ColoeForwardInfo.GetComponent<ColoeForwardInfo>();
        c.Illimage.sprite = sprite;
        c.IllustratedHandbookName.text = name;
        c.Illimage.SetNativeSize();
    }

    public void InitDropTuJian(int guan)
    {
        string name = UIManger.instance.StoryLine.GetComponent<StoryLine>().guaninfo(guan - 1);
        string file = EnumManger.intance.SectionFinc();

        Sprite sprite = Resources.Load("tujian/" + file + "/" + name, typeof(Sprite)) as Sprite;
        Mapimage.GetComponent<Image>().sprite = sprite;
        DropName.text = name;
    }

    public void returnBtnClick()
    {
        returnBtn.SetActive(false);
        // Each call moves the stamina bar another 100 units left and sets its z to 0, because the
        // two-argument Vector3 leaves z at zero.
        StaminaBar.transform.localPosition = new Vector3(StaminaBar.transform.localPosition.x - 100, StaminaBar.transform.localPosition.y);
        UIManger.instance.SnowfieldMapUI.SetActive(false);
        UIManger.instance.SectionUI.SetActive(true);
        CollectibleBtn.SetActive(false);
    }

    public void PlayerYINDAO(int biaoji1, int biaoji2)
    {
        // Only the pair (1, 2) shows the player and calls ishfinc; any other pair just records
        // biaoji2.
        daojuindex = biaoji2;


        if (biaoji1 == 1 && biaoji2 == 2)
        {
            UIManger.instance.player.SetActive(true);
            UIManger.instance.player.GetComponent<player>().ishfinc();
        }
    }
}
