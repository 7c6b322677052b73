/*
 * Runs per-level story dialogue from the '|'-separated rows of text1, one step per call. show maps
 * a level to a row by section offset (SnowMap 0, Ocean 10, JungleMap 20, DesertMap 30, CityMap
 * 40), hands rows 22, 30 and 31 to show1, and shows the next line. Update calls printText every
 * frame to type that line into Jqtext. CloseBtnClock either shows the next step or, once the step
 * counters say the dialogue is done, resets them and opens ColoeForwardInfo. JQWaiFinc and
 * WaiBtnClick run a separate narration panel tracked by waiind.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class StoryLine : MonoBehaviour
{
    public TextAsset text;
    /// <summary>
    /// Seconds since the current line started typing; printEnd and CloseBtnClock reset it to 0.
    /// </summary>
    private float timer = 0f;
    public float perCharSpeed;
    public TextAsset text1;
    public Text StoryLinetext, StoryLinetext1;
    public Text IllustratedHandbooktext;
    /// <summary>
    /// _guan is the level being shown. index counts lines shown, and index1 counts steps taken in
    /// the current dialogue. index and index1 survive between calls and are reset only when
    /// CloseBtnClock finishes a dialogue.
    /// </summary>
    private int _guan, index, index1;
    

    public Image bookimage;
    public Text Nametu;

    public GameObject[] JiQin;


    public GameObject CPSynopsis;
    public GameObject GWCPSynopsis;


    private bool isprint;
    private string words;
    public GameObject Synopsiswai;
    public Text JQWaitext;

    public GameObject OneanJq, OneanJq1;
    public Image npc, npc1;
    public Button WaiBtn;
    /// <summary>
    /// v is the full scale the speech bubble grows back to after CloseBtnClock collapses it, and
    /// speed is the growth rate per second.
    /// </summary>
    public Vector3 v;
    public float speed;




    /// <summary>
    /// The Text being typed into; printText writes to it and scales its grandparent.
    /// </summary>
    private Text Jqtext;
    /// <summary>
    /// biaoji picks show1's field as biaoji + 1 and starts at 6, so field 7 comes first. duihua is
    /// 1 for dialogues with an NPC line and 0 otherwise, and it chooses which counter CloseBtnClock
    /// tests.
    /// </summary>
    int biaoji = 6, jqcount, duihua, jqcount1,waiind;

    void Start()
    {
    }

    private void OnEnable()
    {
    }

    void Update()
    {
        printText();
    }



    public void show(int guan)
    {
        CPSynopsis.gameObject.SetActive(true);
        if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            OneanJq.SetActive(true);
            OneanJq1.SetActive(true);
        }
        else
        {
            OneanJq.SetActive(false);
            OneanJq1.SetActive(false);
        }

        // The row number is the section offset plus the level. Ocean level 3 gives n = 13 and
        // reads rows[12].
        int n=0;
        if (EnumManger.intance.sectionType == SectionType.SnowMap)
        {
            n = guan;
        }
        else if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            n = 10 + guan;
        }
        else if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            // JungleMap levels 2 and 10 (rows 22 and 30) and DesertMap level 1 (row 31) use
            // show1's multi-field sequence.
            if (guan==2||guan==10)
            {
                n = 20 + guan;
                show1(n);
                this._guan = guan;
                return;
            }
            n = 20 + guan;
        }
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            if (guan == 1)
            {
                n = 30 + guan;
                show1(n);
                this._guan = guan;
                return;
            }
            n = 30 + guan;
        }
        else if (EnumManger.intance.sectionType == SectionType.CityMap)
        {
            n = 40 + guan;
        }

        duihua = 0;
        this._guan = guan;
        string txt = text1.ToString();
        string[] rows = txt.Split('\n');
        // Fields used: 3 the collectible name, 4 the handbook text, 5 the dialogue flag, 6 a name
        // compared with a literal or used as the NPC sprite, 7 lines split by ';', 8 an NPC sprite
        // name or a literal, 9 the reply lines.
        string[] single = rows[n - 1].Split('|');
        IllustratedHandbooktext.text = single[4];
        // A value other than 1 in field 5 hides both text boxes and goes straight to the
        // collectible image.
        if (float.Parse(single[5]) == 1)
        {
            string[] strings = single[7].Split(';');
            jqcount = strings.Length;
            // One more than the field-7 count, because NPC dialogues end on one extra step from
            // field 9.
            jqcount1 = strings.Length + 1;
            if (single[6] == "小呆")
            {
                // With the literal in field 8, only field-7 lines appear, in the first box with no
                // NPC. duihua stays 0, so the dialogue ends when index reaches jqcount.
                if (single[8] == "空")
                {
                    StoryLinetext.text = strings[index];
                    words = StoryLinetext.text;
                    StoryLinetext.transform.parent.gameObject.SetActive(true);
                    StoryLinetext1.transform.parent.gameObject.SetActive(false);
                    npc.gameObject.SetActive(false);
                    Jqtext = StoryLinetext;
                    isprint = true;
                    index++;
                    index1++;
                }
                else if (single[8] != "空")
                {

                    Sprite npcSprite = Resources.Load("Npc/" + single[8], typeof(Sprite)) as Sprite;
                    npc.sprite = npcSprite;
                    npc.gameObject.SetActive(true);
                    npc.SetNativeSize();
                    duihua = 1;

                    if (index == jqcount)
                    {
                        strings = single[9].Split(';');

                        StoryLinetext1.text = strings[0];
                        words = StoryLinetext1.text;
                        StoryLinetext.transform.parent.gameObject.SetActive(false);
                        StoryLinetext1.transform.parent.gameObject.SetActive(true);
                        Jqtext = StoryLinetext1;
                        index1++;
                        isprint = true;
                    }
                    else
                    {
                        StoryLinetext.text = strings[index];
                        words = StoryLinetext.text;
                        StoryLinetext.transform.parent.gameObject.SetActive(true);
                        StoryLinetext1.transform.parent.gameObject.SetActive(false);
                        Jqtext = StoryLinetext;
                        isprint = true;
                        index++;
                        index1++;

                    }


                }


            }
            else
            {
                npc.gameObject.SetActive(true);
                Sprite npcSprite = Resources.Load("Npc/" + single[6], typeof(Sprite)) as Sprite;
                this.npc.sprite = npcSprite;
                this.npc.gameObject.SetActive(true);
                this.npc.SetNativeSize();
                // On the first step the line from field 7 is shown in the second box; later steps
                // show the lines from field 9 in turn.
                if (index1 == 0)
                {
                    StoryLinetext1.text = strings[index];
                    StoryLinetext1.transform.parent.gameObject.SetActive(true);
                    StoryLinetext.transform.parent.gameObject.SetActive(false);
                    words = StoryLinetext1.text;
                    Jqtext = StoryLinetext1;
                    isprint = true;


                }
                else
                {
                    strings = single[9].Split(';');
                    StoryLinetext.text = strings[index];
                    StoryLinetext1.transform.parent.gameObject.SetActive(false);
                    StoryLinetext.transform.parent.gameObject.SetActive(true);
                    words = StoryLinetext.text;
                    Jqtext = StoryLinetext;
                    isprint = true;
                    index++;
                }

                duihua = 1;
                index1++;
            }



        }
        else
        {
            StoryLinetext.transform.parent.gameObject.SetActive(false);
            StoryLinetext1.transform.parent.gameObject.SetActive(false);
        }

        // The collectible sprite loads from tujian/<folder from SectionFinc>/<field 3>, and a
        // missing asset leaves bookimage without a sprite.
        string file = EnumManger.intance.SectionFinc();

        Sprite sprite = Resources.Load("tujian/" + file + "/" + single[3], typeof(Sprite)) as Sprite;
        bookimage.sprite = sprite;
        Nametu.text = single[3];
        Resources.UnloadUnusedAssets();

    }


    /// <summary>
    /// guan here is the row number (22, 30 or 31), not the level. Each call shows only the first
    /// ';' part of field biaoji + 1, then adds 2 to biaoji, so successive calls read fields 7, 9,
    /// 11 and 13. duihua is 0, so CloseBtnClock ends after jqcount calls.
    /// </summary>
    public void show1(int guan)
{
    string txt = text1.ToString();
    string[] rows = txt.Split('\n');
    string[] single = rows[guan - 1].Split('|');
    IllustratedHandbooktext.text = single[4];
    // Row 22 takes four steps. Fields 9 and 13 are plain lines in the first box; fields 7 and 11
    // come with the npc1 image named in field 6.
    if (guan == 22)
    {
        jqcount = 4;
        duihua = 0;
        if (biaoji == 8 || biaoji == 12)
        {
            string[] strings = single[biaoji + 1].Split(';');
            StoryLinetext.text = strings[0];
            words = StoryLinetext.text;
            StoryLinetext.transform.parent.gameObject.SetActive(true);
            StoryLinetext1.transform.parent.gameObject.SetActive(false);
            Jqtext = StoryLinetext;
            isprint = true;
            index++;
            biaoji += 2;
        }
        else
        {
            Sprite npcSprite = Resources.Load("Npc/" + single[6], typeof(Sprite)) as Sprite;
            this.npc1.sprite = npcSprite;
            this.npc1.gameObject.SetActive(true);
            // The text set on StoryLinetext is not what stays on screen: printText types words
            // into Jqtext, which is StoryLinetext1, so the line appears in the second box. The
            // same holds in the NPC branches of rows 30 and 31.
            string[] strings = single[biaoji + 1].Split(';');
            StoryLinetext.text = strings[0];
            words = StoryLinetext.text;
            StoryLinetext1.transform.parent.gameObject.SetActive(true);
            StoryLinetext.transform.parent.gameObject.SetActive(false);
            Jqtext = StoryLinetext1;
            isprint = true;
            index++;
            biaoji += 2;
        }
    }
    // Row 30 takes three steps: fields 7 and 11 as plain lines, and field 9 with the NPC sprite
    // named in field 8.
    if (guan == 30)
    {
        jqcount = 3;
        duihua = 0;
        if (biaoji == 6 || biaoji == 10)
        {
            string[] strings = single[biaoji + 1].Split(';');
            StoryLinetext.text = strings[0];
            words = StoryLinetext.text;
            StoryLinetext.transform.parent.gameObject.SetActive(true);
            StoryLinetext1.transform.parent.gameObject.SetActive(false);
            Jqtext = StoryLinetext;
            isprint = true;
            index++;
            biaoji += 2;
        }
        else
        {

            Sprite npcSprite = Resources.Load("Npc/" + single[8], typeof(Sprite)) as Sprite;
            npc.sprite = npcSprite;
            npc.gameObject.SetActive(true);
            npc.SetNativeSize();
            string[] strings = single[biaoji + 1].Split(';');
            StoryLinetext.text = strings[0];
            words = StoryLinetext.text;
            StoryLinetext1.transform.parent.gameObject.SetActive(true);
            StoryLinetext.transform.parent.gameObject.SetActive(false);
            Jqtext = StoryLinetext1;
            isprint = true;
            index++;
            biaoji += 2;
        }
    }

        // Row 31 runs like row 30 with a fourth step, field 13, also shown with the field-8 NPC.
        if (guan == 31)
        {
            jqcount = 4;
            duihua = 0;
            if (biaoji == 6 || biaoji == 10)
            {
                string[] strings = single[biaoji + 1].Split(';');
                StoryLinetext.text = strings[0];
                words = StoryLinetext.text;
                StoryLinetext.transform.parent.gameObject.SetActive(true);
                StoryLinetext1.transform.parent.gameObject.SetActive(false);
                Jqtext = StoryLinetext;
                isprint = true;
                index++;
                biaoji += 2;
            }
            else
            {

                Sprite npcSprite = Resources.Load("Npc/" + single[8], typeof(Sprite)) as Sprite;
                npc.sprite = npcSprite;
                npc.gameObject.SetActive(true);
                npc.SetNativeSize();
                string[] strings = single[biaoji + 1].Split(';');
                StoryLinetext.text = strings[0];
                words = StoryLinetext.text;
                StoryLinetext1.transform.parent.gameObject.SetActive(true);
                StoryLinetext.transform.parent.gameObject.SetActive(false);
                Jqtext = StoryLinetext1;
                isprint = true;
                index++;
                biaoji += 2;
            }
        }

        string file = EnumManger.intance.SectionFinc();

    Sprite sprite = Resources.Load("tujian/" + file + "/" + single[3], typeof(Sprite)) as Sprite;
    bookimage.sprite = sprite;
    Nametu.text = single[3];
    Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// Unlike show, this indexes rows[n] with no -1, so callers pass guan - 1 to reach the level's
    /// row.
    /// </summary>
    public string guaninfo(int guan)
    {
        string txt = text1.ToString();
        string[] rows = txt.Split('\n');
        int n = 0;
        if (EnumManger.intance.sectionType == SectionType.SnowMap)
        {
            n = guan;
        }

        if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            n = 10 + guan;
        }

        if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            n = 20 + guan;
        }

        if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            n = 30 + guan;
        }

        if (EnumManger.intance.sectionType == SectionType.CityMap)
        {
            n = 40 + guan;
        }
        // For Ocean level 3, callers pass 2, so n becomes 12 and rows[12] is read. That is the
        // same row show reaches as rows[13 - 1].
        string[] single = rows[n].Split('|');
        return single[3];
    }

    public void CloseBtnClock()
    {

        // A dialogue is done when all field-7 lines have been shown with duihua 0, or when index1
        // has reached jqcount1 with duihua 1. show1's rows finish through the first test, since
        // they keep duihua at 0.
        if ((index == jqcount && duihua == 0) || (duihua == 1 && index1 == jqcount1))
        {
            CPSynopsis.gameObject.SetActive(false);
            UIManger.instance.ColoeForwardInfo.GetComponent<ColoeForwardInfo>().show(_guan, 0);
            UIManger.instance.ColoeForwardInfo.SetActive(true);
            // Counters go back to their starting values so the next dialogue begins at its first
            // line, with biaoji back at field 7.
            index = 0;
            StorageInfo.Instance.Synopsis++;
            StorageInfo.Instance.SynopsisFinc(1);
            npc.gameObject.SetActive(false);
            npc1.gameObject.SetActive(false);
            jqcount = 0;
            duihua = 0;
            jqcount1 = 0;
            index1 = 0;
            biaoji = 6;
        }
        else
        {
            timer = 0;
            // Collapsing the bubble to zero lets printText grow it back toward v while the next
            // line types from the start.
            StoryLinetext.transform.parent.parent.localScale = new Vector3(0, 0, 0);
            if (EnumManger.intance.sectionType == SectionType.JungleMap)
            {
                if (_guan == 2 || _guan == 10)
                {
                    // Only the JungleMap rows are routed here; DesertMap level 1 reaches show1
                    // through show's own check.
                    show1(20 + _guan);
                    return;
                }
            }
            show(_guan);
        }


    }

    void printText()
    {
        try
        {
            if (isprint)
            {
                // The bubble grows only while a line is typing. With perCharSpeed 20 and timer
                // 0.5, the first 10 characters show.
                Jqtext.transform.parent.parent.localScale = Vector3.MoveTowards(Jqtext.transform.parent.parent.localScale, v, speed * Time.deltaTime);
                // The shown length grows with time; once it passes the text length Substring
                // throws and the catch shows the whole line and ends the typing.
                Jqtext.text = words.Substring(0, (int)(perCharSpeed * timer));
                timer += Time.deltaTime;
            }
        }
        catch (Exception)
        {
            Jqtext.text = words;
            printEnd();
        }
    }

    void printEnd()
    {
        timer = 0;
        isprint = false;
    }


    /// <summary>
    /// i = 1 selects the opening narration and i = 2 the closing one. Ocean shows one text and sets
    /// waiind to -1. JungleMap splits its text at ';', shows part waiind and then advances waiind.
    /// DesertMap and the remaining sections show part waiind and then set it to -1.
    /// </summary>
    public void JQWaiFinc(int i)
    {
        if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
           waiind = -1;

            if (i == 1)
            {
                JQWaitext.text = "如今海平面越来越高了，家乡的冰川也融化了大半，海上特大号飓风肆掠，还是走一步算一步，先下海去吧。";
            }
            if (i == 2)
            {
                JQWaitext.text = "终于要上岸了，哇，前方居然有传说中的森林。";
            }

        }
        else if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            
            if (i == 1)
            {
                string txt = "小时候妈妈跟我说森林是值得去尊敬的神圣的地方，它默默的养育着数不胜数的生命;可是如今因为气候变化环境污染几乎已经消失，没想到在这居然能见到它，我要好好地去看看这个地方。";
                string[] strings = txt.Split(';');
                
                JQWaitext.text = strings[waiind];
            }
            else if (i == 2)
            {
                string txt = "森林的尽头尽然是一片无边无际的沙漠，凄凉与寂静的沙尘被森林的外围所隔离;我是全村人的希望，不能因为前方是沙漠就停滞不前，加油，少年。";
                string[] strings = txt.Split(';');
                
               JQWaitext.text = strings[waiind];
               
            }
            // Starting from 0, JungleMap shows part 0 and then part 1, leaving waiind at 2, which
            // WaiBtnClick treats as finished.
            waiind++;
        }
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {

            if (i == 1)
            {
                string txt = "幸福的时光总是短暂的，没想到森林的边缘竟然是浩瀚无垠的沙漠，真希望我能活着离开这片土地。";
                string[] strings = txt.Split(';');
                
                 JQWaitext.text = strings[waiind];
            }
            else if (i == 2)
            {
                string txt = "终于到尽头了，曾经地球上有许多森林我们没有好好珍惜，等到失去我们才后悔莫及。如果上天能给我们再来一次的机会，我们一定会保护环境，阻止温室效应。如果非要给这个时间加上一个期限，我希望是世世代代。";
                string[] strings = txt.Split(';');
                JQWaitext.text = strings[waiind];
            }
            waiind = -1;
        }
        else
        {

            if (i == 1)
            {
                string txt = "还没制作剧情";
                string[] strings = txt.Split(';');

                JQWaitext.text = strings[waiind];
            }
            else if (i == 2)
            {
                string txt = "还没制作剧情";
                string[] strings = txt.Split(';');
                JQWaitext.text = strings[waiind];
            }
            waiind = -1;
        }

        words = JQWaitext.text;
        Jqtext = JQWaitext;
        isprint = true;

    }

    public void WaiBtnClick()
    {
        // A waiind of -1 or 2 means the narration is over: the panel closes, the player returns,
        // and waiind goes back to 0 for the next run.
        if (waiind == -1|| waiind == 2)
        {
            UIManger.instance.player.SetActive(true);
            WaiBtn.transform.parent.gameObject.SetActive(false);
            waiind = 0;
        }
        else 
        {
            // The key is the section enum's name followed by CustomsPass, as in OceanCustomsPass.
            // A stored level of 10 or more picks the closing narration; anything else, including a
            // missing key read as 0, picks the opening one.
            int CustomsPass = PlayerPrefs.GetInt(EnumManger.intance.sectionType + "CustomsPass", 0);

            if (CustomsPass >= 10)
            {
                JQWaiFinc(2);
            }
            else
            {
                JQWaiFinc(1);
            }
        }
    }
}
