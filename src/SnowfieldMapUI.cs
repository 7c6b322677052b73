/*
 * Draws one theme's ten-level map from saved progress: level buttons with their overlays and
 * stars, the map background, the player token and two jlima images. DaoHangFinc is the entry
 * point: it sets EnumManger's sectionType, then runs Starxian, posguan, ResThemeFinc (which calls
 * jlfinc) and snowbgPos in that order. The PlayerPrefs keys are built from sectionType, so every
 * later step reads the chosen theme's progress. Layout comes from TextAssetInfo tables, where each
 * theme owns a block of ten entries, and sprites come from Resources paths built from the theme
 * name. Pattern leaves the map for the game screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnowfieldMapUI : MonoBehaviour
{
    /// <summary>
    /// Level buttons in play order, indexed 0–9. The code assumes ten entries, since Starxian
    /// writes up to index 9 and posguan's offsets step by ten. Each button needs a CustomsPassyin
    /// child and a CustomsPass component with at least three Star entries.
    /// </summary>
    public GameObject[] SnowCustomsPass;

    public GameObject mapclem;
    public GameObject g;
    public GameObject snowbg;

    public Image jlimad1;
    public Image jlimad2;
    public Image jlimal1;
    public Image jlimal2;

    void Start()
    {
        // Captures snowbg's scene position before snowbgPos moves it to x 600.
        StorageInfo.Instance.pos = snowbg.transform.localPosition;
    }

    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Leaves the map for play: swaps the map UI for the game UI, resets ScreeningInfo, starts
    /// DrainTime and hides the token. Only then does Atlas.show receive the level stored in
    /// CustomsPassInfo.
    /// </summary>
    public void Pattern()
    {
        UIManger.instance.SnowfieldMapUIyin();
        UIManger.instance.GameUIxian();
        ScreeningInfo.intance.initializeinfo();
        DrainTime.instance.TimePattern();
        UIManger.instance.player.SetActive(false);
        UIManger.instance.atlas.GetComponent<Atlas>().show(CustomsPassInfo.intance.guan, CustomsPassInfo.intance.CustomsPass);
    }

    /// <summary>
    /// Hides the overlay of button guan only; for example, guan 3 uncovers button 3. A guan outside
    /// 0 to Length−1 matches no index and changes nothing.
    /// </summary>
    public void show(int guan, GameObject CustomsPass)
    {
        for (int i = 0; i < SnowCustomsPass.Length; i++)
        {
            if (i == guan)
            {
                SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.SetActive(false);
                break;
            }
        }
    }

    public void Starxian()
    {
        // Holds the number of levels cleared in the current theme, read from a key such as
        // SnowMapCustomsPass (the SectionType name followed by CustomsPass). It is 0 when never
        // saved.
        int index = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "CustomsPass", 0);
        // Caps the count at 10, the number of buttons, so a stored 12 behaves like 10. The count
        // must not be negative, because it is used as an array index in the loops below.
        if (index >= 11)
        {
            index = 10;
        }
        // With no progress, the token goes to the theme's first slot in the position table; each
        // theme starts ten entries further on (Snow 0, Ocean 10, Jungle 20, Desert 30, City 40).
        if (index <= 0)
        {
            if (EnumManger.intance.sectionType == SectionType.SnowMap)
            {
                float posX = 0;
                float posY = 0;
                float rotationX = 0;
                float rotationY = 0;
                float rotationZ = 0;
                // playerPosFinc fills position and rotation through ref parameters. Only x and y
                // are applied to the position, so the token's z is 0.
                TextAssetInfo.instance.playerPosFinc(0, ref posX, ref posY, ref rotationX, ref rotationY, ref rotationZ);
                UIManger.instance.player.transform.localPosition = new Vector3(posX, posY);
                UIManger.instance.player.transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
            }
            if (EnumManger.intance.sectionType == SectionType.Ocean)
            {
                float posX = 0;
                float posY = 0;
                float rotationX = 0;
                float rotationY = 0;
                float rotationZ = 0;
                TextAssetInfo.instance.playerPosFinc(10, ref posX, ref posY, ref rotationX, ref rotationY, ref rotationZ);
                UIManger.instance.player.transform.localPosition = new Vector3(posX, posY);
                UIManger.instance.player.transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
            }
            if (EnumManger.intance.sectionType == SectionType.JungleMap)
            {
                float posX = 0;
                float posY = 0;
                float rotationX = 0;
                float rotationY = 0;
                float rotationZ = 0;
                TextAssetInfo.instance.playerPosFinc(20, ref posX, ref posY, ref rotationX, ref rotationY, ref rotationZ);
                UIManger.instance.player.transform.localPosition = new Vector3(posX, posY);
                UIManger.instance.player.transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
            }
            if (EnumManger.intance.sectionType == SectionType.DesertMap)
            {
                float posX = 0;
                float posY = 0;
                float rotationX = 0;
                float rotationY = 0;
                float rotationZ = 0;
                TextAssetInfo.instance.playerPosFinc(30, ref posX, ref posY, ref rotationX, ref rotationY, ref rotationZ);
                UIManger.instance.player.transform.localPosition = new Vector3(posX, posY);
                UIManger.instance.player.transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
            }
            if (EnumManger.intance.sectionType == SectionType.CityMap)
            {
                float posX = 0;
                float posY = 0;
                float rotationX = 0;
                float rotationY = 0;
                float rotationZ = 0;
                TextAssetInfo.instance.playerPosFinc(40, ref posX, ref posY, ref rotationX, ref rotationY, ref rotationZ);
                UIManger.instance.player.transform.localPosition = new Vector3(posX, posY);
                UIManger.instance.player.transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
            }
        }
        // Buttons 0 to index−1 are cleared levels: each gets its overlay off and all stars reset,
        // then lights as many stars as are saved under the key suffixed with the one-based level
        // number, e.g. SnowMapCustomsPass3 for button 2. A saved star count above the Star array
        // length would go out of range.
        for (int i = 1; i <= index; i++)
        {
            //查询出关卡 set false
            SnowCustomsPass[i - 1].transform.Find("CustomsPassyin").gameObject.SetActive(false);
            //查询显示颗数

            for (int j = 0; j < 3; j++)
            {
                SnowCustomsPass[i - 1].GetComponent<CustomsPass>().Star[j].gameObject.SetActive(false);
            }
            int star = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "CustomsPass" + i, 0);
            for (int j = 0; j < star; j++)
            {
                SnowCustomsPass[i - 1].GetComponent<CustomsPass>().Star[j].gameObject.SetActive(true);
            }
        }
        // Button index, the next level to play, is open and the buttons after it locked; none of
        // them shows stars yet.
        for (int i = index; i < 10; i++)
        {
            // With index 3, button 3 is open and buttons 4 to 9 show their overlay; with index 10
            // this loop does not run.
            SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.SetActive(i != index);
            for (int j = 0; j < 3; j++)
            {
                SnowCustomsPass[i].GetComponent<CustomsPass>().Star[j].gameObject.SetActive(false);
            }
        }
        // Button 9's stars are cleared unless all ten levels are cleared.
        if (index < 10)
        {
            for (int j = 0; j < 3; j++)
            {
                SnowCustomsPass[9].GetComponent<CustomsPass>().Star[j].gameObject.SetActive(false);
            }
        }
        // Passes the last cleared button index: 2 for three cleared levels, and −1 when none are
        // cleared.
        UIManger.instance.player.GetComponent<player>().posFinc(index - 1);
        // Invoke calls the method by name, so renaming DelayResetPlayerPos breaks this without a
        // compile error. When reached from DaoHangFinc, the delayed call runs after posguan has
        // already moved the buttons for the theme.
        Invoke("DelayResetPlayerPos", 0.1f);
    }

    private void DelayResetPlayerPos()
    {
        // Gives the player component the whole button array to reposition the token against.
        UIManger.instance.player.GetComponent<player>().ReSetPlayerPosition(SnowCustomsPass);
    }

    public void ResThemeFinc(string Theme)
    {
        // If the Map sprite is missing, Resources.Load returns null and the image is left with no
        // sprite.
        Sprite icon = Resources.Load("Map/" + Theme, typeof(Sprite)) as Sprite;
        mapclem.GetComponent<Image>().sprite = icon;
        jlfinc(Theme);

    }
    public void posguan(string zhuti)
    {
        // All buttons share three sprites: the theme button icon, the theme's tenth icon for the
        // last button, and the sprite named s for the overlays.
        Sprite btnIcon = Resources.Load(zhuti + "Btn", typeof(Sprite)) as Sprite;
        Sprite lastBtnIcon = Resources.Load(zhuti + "10", typeof(Sprite)) as Sprite;
        Sprite lockIcon = Resources.Load("s", typeof(Sprite)) as Sprite;
        // The branch is picked by sectionType, not by zhuti, so the caller must set sectionType
        // first, as DaoHangFinc does. The five branches differ only in the layout offset.
        if (EnumManger.intance.sectionType == SectionType.SnowMap)
        {
            for (int i = 0; i < SnowCustomsPass.Length; i++)
            {
                float posx = 0;
                float posy = 0;

                // Each theme reads ten consecutive layout entries starting at the same offsets
                // used for the token start (Snow 0, Ocean i+10, ... City i+40).
                TextAssetInfo.instance.PosFinc(i, ref posx, ref posy);
                SnowCustomsPass[i].transform.localPosition = new Vector3(posx, posy);
                // The last button, index 9, uses the tenth-level sprite for both itself and its
                // overlay and is resized to that sprite's native size. The other buttons are not
                // resized.
                if (i != 9)
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = btnIcon;
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();

                    lockImage.sprite = lockIcon;
                }
                else
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = lastBtnIcon;
                    SnowCustomsPass[i].GetComponent<Image>().SetNativeSize();
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();
                    lockImage.sprite = lastBtnIcon;
                    lockImage.SetNativeSize();
                }

            }
        }
        else if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            for (int i = 0; i < SnowCustomsPass.Length; i++)
            {
                float posx = 0;
                float posy = 0;

                // Ocean reads entries 10 to 19, so button 4 takes entry 14.
                TextAssetInfo.instance.PosFinc(i + 10, ref posx, ref posy);
                SnowCustomsPass[i].transform.localPosition = new Vector3(posx, posy);
                if (i != 9)
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = btnIcon;
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();

                    lockImage.sprite = lockIcon;
                }
                else
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = lastBtnIcon;
                    SnowCustomsPass[i].GetComponent<Image>().SetNativeSize();
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();
                    lockImage.sprite = lastBtnIcon;
                    lockImage.SetNativeSize();
                }

            }
        }
        else if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            for (int i = 0; i < SnowCustomsPass.Length; i++)
            {
                float posx = 0;
                float posy = 0;

                TextAssetInfo.instance.PosFinc(i + 20, ref posx, ref posy);
                SnowCustomsPass[i].transform.localPosition = new Vector3(posx, posy);
                if (i != 9)
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = btnIcon;
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();
                    lockImage.sprite = lockIcon;
                }
                else
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = lastBtnIcon;
                    SnowCustomsPass[i].GetComponent<Image>().SetNativeSize();
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();
                    lockImage.sprite = lastBtnIcon;
                    lockImage.SetNativeSize();
                }

            }
        }
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            for (int i = 0; i < SnowCustomsPass.Length; i++)
            {
                float posx = 0;
                float posy = 0;

                TextAssetInfo.instance.PosFinc(i + 30, ref posx, ref posy);
                SnowCustomsPass[i].transform.localPosition = new Vector3(posx, posy);
                if (i != 9)
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = btnIcon;
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();

                    lockImage.sprite = lockIcon;
                }
                else
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = lastBtnIcon;
                    SnowCustomsPass[i].GetComponent<Image>().SetNativeSize();
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();
                    lockImage.sprite = lastBtnIcon;
                    lockImage.SetNativeSize();
                }

            }
        }
        else if (EnumManger.intance.sectionType == SectionType.CityMap)
        {
            for (int i = 0; i < SnowCustomsPass.Length; i++)
            {
                float posx = 0;
                float posy = 0;

                // City reads entries 40 to 49; an array longer than ten would read past the
                // theme's block.
                TextAssetInfo.instance.PosFinc(i + 40, ref posx, ref posy);
                SnowCustomsPass[i].transform.localPosition = new Vector3(posx, posy);
                if (i != 9)
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = btnIcon;
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();

                    lockImage.sprite = lockIcon;
                }
                else
                {
                    SnowCustomsPass[i].GetComponent<Image>().sprite = lastBtnIcon;
                    SnowCustomsPass[i].GetComponent<Image>().SetNativeSize();
                    Image lockImage = SnowCustomsPass[i].transform.Find("CustomsPassyin").gameObject.GetComponent<Image>();
                    lockImage.sprite = lastBtnIcon;
                    lockImage.SetNativeSize();
                }

            }
        }

    }
    public void DaoHangFinc(string Name)
    {
        // Only these four names are handled; any other name leaves everything unchanged.
        if (Name == "Ocean")
        {
            // sectionType must be set first, because Starxian, posguan and jlfinc all read it.
            EnumManger.intance.sectionType = SectionType.Ocean;
            // SynopsisWaiFinc(0) returns a value. Below 2, SynopsisWaiFinc is called again with 1,
            // and the StoryLine panel opens through JQWaiFinc(1).
            int synopsissinx = StorageInfo.Instance.SynopsisWaiFinc(0);
            if (synopsissinx < 2)
            {
                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
            }
            // The token is hidden before Starxian repositions it; nothing in this method turns it
            // back on.
            UIManger.instance.player.SetActive(false);
            Starxian();
            posguan(Name);
            ResThemeFinc(Name);
            snowbgPos();
        }
        else if (Name == "Jungle")
        {
            EnumManger.intance.sectionType = SectionType.JungleMap;
            int synopsissinx = StorageInfo.Instance.SynopsisWaiFinc(0);
            if (synopsissinx < 2)
            {
                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
            }
            UIManger.instance.player.SetActive(false);
            Starxian();
            posguan(Name);
            ResThemeFinc(Name);
            snowbgPos();
        }
        else if (Name == "Desert")
        {
            EnumManger.intance.sectionType = SectionType.DesertMap;
            int synopsissinx = StorageInfo.Instance.SynopsisWaiFinc(0);
            if (synopsissinx < 2)
            {
                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
            }
            UIManger.instance.player.SetActive(false);
            Starxian();
            posguan(Name);
            ResThemeFinc(Name);
            snowbgPos();
        }
        else if (Name == "City")
        {
            EnumManger.intance.sectionType = SectionType.CityMap;
            int synopsissinx = StorageInfo.Instance.SynopsisWaiFinc(0);
            if (synopsissinx < 2)
            {
                StorageInfo.Instance.SynopsisWaiFinc(1);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().Synopsiswai.SetActive(true);
                UIManger.instance.StoryLine.GetComponent<StoryLine>().JQWaiFinc(1);
            }
            UIManger.instance.player.SetActive(false);
            Starxian();
            posguan(Name);
            ResThemeFinc(Name);
            snowbgPos();
        }
    }
    public void snowbgPos()
    {
        // Uses one fixed position for every theme; Start saved the original position in
        // StorageInfo.
        snowbg.transform.localPosition = new Vector3(600, 0, 0);
    }

    public void jlfinc(string name)
    {
        // Loads four sprites from LLima paths built from the theme name plus d1, d2, l1 and l2.
        // Only the two d images are placed and shown or hidden below; the l images just take their
        // sprites.
        Sprite icond1 = Resources.Load("LLima/" + name + "d1", typeof(Sprite)) as Sprite;
        Sprite icond2 = Resources.Load("LLima/" + name + "d2", typeof(Sprite)) as Sprite;
        Sprite iconl1 = Resources.Load("LLima/" + name + "l1", typeof(Sprite)) as Sprite;
        Sprite iconl2 = Resources.Load("LLima/" + name + "l2", typeof(Sprite)) as Sprite;

        jlimad1.sprite = icond1;
        jlimad2.sprite = icond2;
        jlimal1.sprite = iconl1;
        jlimal2.sprite = iconl2;
        jlimad1.SetNativeSize();
        jlimad2.SetNativeSize();
        jlimal1.SetNativeSize();
        jlimal2.SetNativeSize();


        Vector2 posd1 = new Vector2(0, 0);
        Vector2 posd2 = new Vector2(0, 0);
        int guand1 = 0;
        int guand2 = 0;

        // JLPosFinc returns each d image's position and its threshold, guand1 or guand2, which the
        // cleared-level count must exceed before the image shows.
        TextAssetInfo.instance.JLPosFinc(name, 0, ref posd1, ref posd2, ref guand1, ref guand2);

        jlimad1.transform.localPosition = posd1;
        jlimad2.transform.localPosition = posd2;
        int playerpams = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "CustomsPass", 0);
        int mapInt1 = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "1", 0);
        // A d image shows only when three things hold: its flag key (sectionType plus 1 or 2) is
        // still below 1, more levels are cleared than its threshold, and the threshold is not 0.
        // With guand1 at 4, five cleared levels show it and four do not.
        if (mapInt1 < 1 && playerpams > guand1 && guand1 != 0)
        {
            jlimad1.gameObject.SetActive(true);
        }
        else
        {
            jlimad1.gameObject.SetActive(false);
        }
        int mapInt2 = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "2", 0);
        if (mapInt2 < 1 && playerpams > guand2 && guand2 != 0)
        {
            jlimad2.gameObject.SetActive(true);
        }
        else
        {
            jlimad2.gameObject.SetActive(false);
        }
    }

    public void ZhiLuStar(int g)
    {
        int index = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "CustomsPass", 0);
    }

    public void ZhiLuBtnClick1()
    {
        // Hides the first d image now. jlfinc keeps it hidden later only if the stored
        // sectionType-plus-1 value has reached 1.
        StorageInfo.Instance.MapFinc(1, "1");
        jlimad1.gameObject.SetActive(false);
    }

    public void ZhiLuBtnClick2()
    {
        // Does the same for the second d image and its key ending in 2.
        StorageInfo.Instance.MapFinc(1, "2");
        jlimad2.gameObject.SetActive(false);
    }
}
