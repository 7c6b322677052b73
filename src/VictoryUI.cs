/*
 * Scores a cleared level when the victory panel is shown, hands out its reward, and on a button
 * press returns to the level map with follow-up guidance. OnEnable calls Starxian, which compares
 * the run results in ScreeningInfo against per-level thresholds in TextAssetInfo. It then lights
 * that many star images on the panel and on the matching map entry, and picks a reward through
 * VictoryReward. Starxian also sets one of the flags tjtype, tjtype1 or tjtype2. UnlokNextLevel
 * later reads them to choose a guidance call and then clears them along with xinind, which, if set
 * before showing, raises the displayed count to at least its value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class VictoryUI : MonoBehaviour {
    public GameObject Continue;
    public GameObject MainInterface;
    /// <summary>
    /// Victory panel star images, lit from index 0 up to the final count; Starxian only turns them
    /// on, so the array needs at least as many entries as that count.
    /// </summary>
    public Image[] Star;

    /// <summary>
    /// 用于表示玩家获得了多少个星星
    /// </summary>
    int xin = 0;
    /// <summary>
    /// Level label, set by Starxian to 第N关 with N taken from CustomsPassInfo.CustomsPass.
    /// </summary>
    public Text CustomsPass;

    /// <summary>
    /// 用于存储之前玩家通关时获得了多少星
    /// </summary>
    public int xinind = 0;

    /// <summary>
    /// /第一次通关这一关
    /// </summary>
    public bool tjtype = false;

    /// <summary>
    /// 通关以前关卡第三个条件没达成，现在达成了
    /// </summary>
    public bool tjtype1 = false;
    /// <summary>
    /// /通关以前关卡第一个条件没有达成，现在达成
    /// </summary>
    public bool tjtype2 = false;
 
    /*-----胜利界面奖励-----*/
    public Image reWardImg;
    /// <summary>
    /// Reward display filled by VictoryReward: the prop amount, the coin amount, and either
    /// timerImg or maxImg as the sprite.
    /// </summary>
    public Text reWardTxt;
    public Text reWardCoinTxt;
    public Sprite timerImg;
    public Sprite maxImg;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Showing the panel rescores the run: xin restarts at 0 so no count carries over, and Starxian
    /// runs before the timer flag and daojuindex are cleared and the level_win ad is requested.
    /// </summary>
    private void OnEnable()
    {
        xin = 0;
        Starxian();
        DrainTime.instance.timetype = false;
        BeInCommonUse beInCommonUseScript = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
        beInCommonUseScript.daojuindex = 0;
        ADManager.Instance.OpenAd("level_win");
    }
    /// <summary>
    /// Opens the atlas for the current guan and level after restarting the DrainTime pattern and
    /// reinitialising ScreeningInfo; it neither hides this panel nor clears the flags Starxian set.
    /// </summary>
    public void ContinueClick()
    {
        DrainTime.instance.TimePattern();
        ScreeningInfo.intance.initializeinfo();
        UIManger.instance.atlas.GetComponent<Atlas>().show(CustomsPassInfo.intance.guan, CustomsPassInfo.intance.CustomsPass);
    }

    /// <summary>
    /// Calls Database.Lost and hides the panel; UnlokNextLevel is not called, so the tjtype flags
    /// and xinind keep the values Starxian gave them.
    /// </summary>
    public void MainInterfaceClick()
    {
        Database.intance.Lost();
        this.gameObject.SetActive(false);
    }

    public void AnewBtnClick()
    {
        // Boss levels skip NextLevel, so the SnowProp objects are left as they are and the map UI
        // is shown before the game UI is hidden; both paths end in UnlokNextLevel.
        if (EnumManger.intance.customsPassType == CustomsPassType.Boss)
        {
            UIManger.instance.SnowfieldMapUIXian();
            UIManger.instance.GameUIyin();
            ScreeningInfo.intance.Screeninginfo();
            ScreeningInfo.intance.Screeninglistnul();
            ScreeningInfo.intance.guanInfo();
            this.gameObject.SetActive(false);
            UnlokNextLevel();
        }
        else
        {
            NextLevel();
        }
    }

    /// <summary>
    /// 启动下一关
    /// </summary>
    private void NextLevel()
    {
        // Every snow prop object in GameUI is switched off before ScreeningInfo is reset.
        GameObject[] propsArray = UIManger.instance.GameUI.GetComponent<GameUI>().SnowProp;
        for (int i = 0; i < propsArray.Length; i++)
        {
            propsArray[i].SetActive(false);
        }
        ScreeningInfo.intance.Screeninginfo();
        ScreeningInfo.intance.Screeninglistnul();
        ScreeningInfo.intance.guanInfo();
        this.gameObject.SetActive(false);
        UIManger.instance.GameUIyin();
        UIManger.instance.SnowfieldMapUIXian();

        // Runs after this panel is deactivated; it only touches other objects and this component's
        // fields, so deactivation does not stop it.
        UnlokNextLevel();
    }

    /// <summary>
    /// 解锁下一关
    /// </summary>
    public void UnlokNextLevel()
    {
        BeInCommonUse beInCommonUse = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
        // Tested in the order tjtype, tjtype2, tjtype1, and only the first true flag acts.
        // Starxian sets tjtype or tjtype2 when CustomsPassFinc returned something other than -1,
        // and tjtype1 only when it returned -1.
        if (tjtype == true)
        {
            beInCommonUse.PlayerYINDAO(1, 1);
            beInCommonUse.Drop.SetActive(true);
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().ZhiLuStar(CustomsPassInfo.intance.CustomsPass);
        }
        else if (tjtype2 == true)
        {
            beInCommonUse.PlayerYINDAO(1, 2);
            // In this branch, level 10 also calls JqBtnFinc.
            if (CustomsPassInfo.intance.CustomsPass == 10)
            {
                UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>().JqBtnFinc();
            }
        }
        else if (tjtype1 == true)
        {
            beInCommonUse.PlayerYINDAO(1, 0);
            beInCommonUse.Drop.SetActive(true);
        }
        // All three flags, xinind and ScreeningInfo.MainInterface go back to false and zero, so
        // the next victory starts without carried-over state.
        tjtype = false;
        tjtype1 = false;
        tjtype2 = false;
        xinind = 0;
        ScreeningInfo.intance.MainInterface = false;
    }

    /// <summary>
    /// 中心点星星的显示
    /// </summary>
    public void Starxian()
    {
        
        // One star is granted for clearing the level before any condition is checked; each map
        // branch below adds stars for its own conditions.
        CustomsPass.text = "第" + CustomsPassInfo.intance.CustomsPass + "关";
        xin++;
        /*----------海洋关卡----------*/
        if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            // Ocean: the timing star counts only if MaxIndex is within Condition5. The timing test
            // passes when the sub-level time is within a nonzero Condition3 with ziguanTimeType 0,
            // or when the level time is within a nonzero Condition2; a threshold of 0 disables its
            // half.
            if (ScreeningInfo.intance.MaxIndex <= TextAssetInfo.instance.Condition5)//条件一(在过关的过程中没有犯一次错)
            {
                if ((TextAssetInfo.instance.Condition3 != 0 && ScreeningInfo.intance.ziguanTime <= TextAssetInfo.instance.Condition3 && ScreeningInfo.intance.ziguanTimeType == 0) || (TextAssetInfo.instance.Condition2 != 0 && ScreeningInfo.intance.guanTime <= TextAssetInfo.instance.Condition2))//条件二(在规定的时间内完成)
                {
                    xin++;
                }
            }
            // Pawpaw star: on any level but 10, at least Condition4 counts, while level 10 needs
            // exactly Condition4. The two tests exclude each other, so at most one star is added.
            // For example, Condition4 3 and PawpawIndex 4 earn a star on level 5 but not on level
            // 10.
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex >= TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass != 10)//吃爪爪不少于规定个数
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex == TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass == 10)//吃爪爪数量正好等于规定数量，特殊处理——》主要用于第十关
            {
                xin++;
            }
        }
        /*----------雪地关卡----------*/
        else if (EnumManger.intance.sectionType == SectionType.SnowMap)
        {
            // Snow: four independent checks, each ignored when its threshold is 0, so xin can
            // reach 5 here (1 + 4 when all pass), and the clamp below cuts it to 3.
            if (TextAssetInfo.instance.Condition1 != 0 && ScreeningInfo.intance.MistakenIndex <= TextAssetInfo.instance.Condition1)//不犯错
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition2 != 0 && ScreeningInfo.intance.guanTime <= TextAssetInfo.instance.Condition2)//在规定时间内过关
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition3 != 0 && ScreeningInfo.intance.ziguanTime <= TextAssetInfo.instance.Condition3 && ScreeningInfo.intance.ziguanTimeType == 0)//动物无走错
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex >= TextAssetInfo.instance.Condition4)//收集爪爪
            {
                xin++;
            }
        }
        /*----------森林关卡----------*/
        else if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            // Jungle works like Ocean, but the gate is MistakenIndex against Condition1 with no
            // nonzero check, so a Condition1 of 0 requires MistakenIndex of 0 or less.
            if (ScreeningInfo.intance.MistakenIndex <= TextAssetInfo.instance.Condition1)//第一个条件未犯错
            {
                if ((TextAssetInfo.instance.Condition3 != 0 && ScreeningInfo.intance.ziguanTime <= TextAssetInfo.instance.Condition3 && ScreeningInfo.intance.ziguanTimeType == 0) || (TextAssetInfo.instance.Condition2 != 0 && ScreeningInfo.intance.guanTime <= TextAssetInfo.instance.Condition2))//第二个条件未跌落
                {
                    xin++;
                }/*---------第三个条件以走棋或者跌落可忽略---------*/
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex >= TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass != 10)//第四个条件
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex == TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass == 10)//吃爪爪数量正好等于规定数量，特殊处理——》主要用于第十关
            {
                xin++;
            }
        }
        /*----------沙漠关卡----------*/
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            // Desert, like the default branch, has no gate: only the timing test and the pawpaw
            // test add stars, for at most 3.
            if ((TextAssetInfo.instance.Condition3 != 0 && ScreeningInfo.intance.ziguanTime <= TextAssetInfo.instance.Condition3 && ScreeningInfo.intance.ziguanTimeType == 0) || (TextAssetInfo.instance.Condition2 != 0 && ScreeningInfo.intance.guanTime <= TextAssetInfo.instance.Condition2))//第二个未走棋或者未跌落
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex >= TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass != 10)//第四个条件
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex == TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass == 10)//吃爪爪数量正好等于规定数量，特殊处理——》主要用于第十关
            {
                xin++;
            }

        }
        /*----------默认情况----------*/
        else
        {
            if ((TextAssetInfo.instance.Condition3 != 0 && ScreeningInfo.intance.ziguanTime <= TextAssetInfo.instance.Condition3 && ScreeningInfo.intance.ziguanTimeType == 0) || (TextAssetInfo.instance.Condition2 != 0 && ScreeningInfo.intance.guanTime <= TextAssetInfo.instance.Condition2))//第二个条件未走棋或者未跌落
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex >= TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass != 10)//第四个条件
            {
                xin++;
            }
            if (TextAssetInfo.instance.Condition4 != 0 && ScreeningInfo.intance.PawpawIndex == TextAssetInfo.instance.Condition4 && CustomsPassInfo.intance.CustomsPass == 10)//吃爪爪数量正好等于规定数量，特殊处理——》主要用于第十关
            {
                xin++;
            }
        }
        Image[] xing = null;
        // Caps the count at 3 stars; of the branches above, only Snow can exceed it.
        if (xin>3)//防止上面计算之后变成4个，既：0.0.0
        {
            xin = 3;
        }
        // Looks for the map entry named CustomsPass plus the level number, e.g. CustomsPass7. If
        // several match, the last one wins; if none match, xing stays null and no star is lit on
        // the panel either.
        GameObject[] Arr = UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().SnowCustomsPass;
        for (int i = 0; i < Arr.Length; i++)
        {
            if(Arr[i].name== "CustomsPass"+ CustomsPassInfo.intance.CustomsPass)
            {
                xing= Arr[i].GetComponent<CustomsPass>().Star;
            }
        }
        // The shown count is the larger of xinind and this run. With xinind 3 and xin 2, three
        // stars show and 3 is passed to XinFinc; otherwise xinind takes the new count.
        if(xinind> xin)
        {
            xin = xinind;
        }
        else
        {
            xinind = xin;
        }
        for (int i = 0; i < xin; i++)
        {
            if (xing != null)
            {
                xing[i].gameObject.SetActive(true);
                Star[i].gameObject.SetActive(true);
            }
            
        }
        /*---通关的时候存储增加解锁了多少个星星---*/
        string s = EnumManger.intance.sectionType + "CustomsPass" + CustomsPassInfo.intance.CustomsPass;//获得了几个星星
        // The key joins the map enum name and the level, e.g. SnowMapCustomsPass7, and
        // PlayerPrefs.GetInt returns 0 for a missing key. The value is read only in the -1 branch.
        int xingxing = PlayerPrefs.GetInt(s);

        // A result other than -1 gives the non-replay reward and sets tjtype for 3 stars or
        // tjtype2 otherwise. A result of -1 gives the replay reward and sets tjtype1 only when the
        // stored stars were below 3 and this count is 3.
        if (StorageInfo.Instance.CustomsPassFinc(CustomsPassInfo.intance.CustomsPass) != -1)
        {
            VictoryReward(false);
            if (xin == 3)
            {
                tjtype = true;
                ScreeningInfo.intance.MainInterface = true;
            }
            else
            {
                tjtype2 = true;
            }
        }
        else
        {
            VictoryReward(true);
            if (xingxing < 3 && xin == 3)
            {
                tjtype1 = true;
                ScreeningInfo.intance.MainInterface = true;
            }
        }

        // Stores the final count, after the xinind comparison.
        StorageInfo.Instance.XinFinc(xin);
    }

    /// <summary>
    /// 胜利界面奖励赋值
    /// </summary>
    private void VictoryReward(bool isReplay)
    {
        // Replay reward: 5 coins and one time prop, shown with the timer sprite.
        if (isReplay)
        {
            reWardImg.sprite = timerImg;
            reWardTxt.text = "+1";
            reWardCoinTxt.text = "+5";
            StorageInfo.Instance.CoinFinc(5);
            StorageInfo.Instance.PropFinc(1, "time");
        }
        else
        {
            StorageInfo.Instance.CoinFinc(20);
            // Random.Range with int bounds excludes the upper one, so i is 0 or 1. A 0 gives one
            // max prop and a 1 gives two time props; both add 20 coins.
            int i = UnityEngine.Random.Range(0, 2);
            if (i == 0)
            {
                reWardImg.sprite = maxImg;
                reWardTxt.text = "+1";
                reWardCoinTxt.text = "+20";
                StorageInfo.Instance.PropFinc(1, "max");
            }
            else
            {
                reWardImg.sprite = timerImg;
                reWardTxt.text = "+2";
                reWardCoinTxt.text = "+20";
                StorageInfo.Instance.PropFinc(2, "time");
            }
        }
    }
}
