/*
 * Decides level outcomes through a lazily created shared instance. DatabaseNUM counts each found
 * difference, and when the target is met it stops input and the clock and plays the victory
 * animation. CustomsPassCalculate then either shows the victory screen or resets the screening
 * state and moves to the next sub-level. Lost drops back to sub-level 1, and CustomsPassPlus
 * starts a given chapter. Each of the last three writes the combat label as chapter-sublevel.
 */
using UnityEngine;

public class Database 
{
    private static volatile Database Instance;
    public static Database intance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new Database();
            }
            return Instance;
        }
    }
    /// <summary>
    /// 找不同关卡处理关卡条件,添加不同的判定方法
    /// </summary>
    public void DatabaseNUM()
    {
        // The label shows the found count over the target, e.g. 3/5 after the third find when num
        // is 5.
        ScreeningInfo.intance.numindex++;
        UIManger.instance.TargetNumUItext.text = ScreeningInfo.intance.numindex +"/"+ ScreeningInfo.intance.num;
        // Equality means the win branch runs exactly once, on the find that makes the count reach
        // num.
        if (ScreeningInfo.intance.numindex == ScreeningInfo.intance.num)
        {
            Debug.Log("过关");
            ScreeningInfo.intance.input = false;
            DrainTime.instance.timetype = false;
            Anim.Instance.Victorybgxian();
            ScreeningInfo.intance.slstate = true;
        }
    }
    /// <summary>
    /// 过关，关卡计算
    /// </summary>
    public void CustomsPassCalculate()
    {
        // Non-boss levels open the victory screen after every third sub-level (guan 3, 6, 9) and
        // boss levels after every fifth. Any other sub-level skips the screen and continues
        // straight to the next one.
        if (CustomsPassInfo.intance.guan % 3 == 0&& EnumManger.intance.customsPassType != CustomsPassType.Boss)
        {
            UIManger.instance.VictoryUI.SetActive(true);
            }
        else
        {
            if (EnumManger.intance.customsPassType == CustomsPassType.Boss&& CustomsPassInfo.intance.guan % 5 == 0)
            {
                UIManger.instance.VictoryUI.SetActive(true);
                Debug.Log("Boss");
                // Returning here skips the screening reset and leaves guan unchanged.
                return;
            }
            ScreeningInfo.intance.Screeninginfo();
            ScreeningInfo.intance.Screeninglistnul();
        // The increment comes after the screening reset, so the label below already shows the next
        // sub-level, e.g. 2-4 after finishing 2-3.
        CustomsPassInfo.intance.guan++;
        UIManger.instance.VictoryUI.GetComponent<VictoryUI>().ContinueClick();
        UIManger.instance.CombatUI.GetComponent<CombatUI>().text.text = CustomsPassInfo.intance.CustomsPass + "-" + CustomsPassInfo.intance.guan+"关";
        }
    }
    /// <summary>
    /// 失败初始化装
    /// </summary>
    public void Lost()
    {
        ScreeningInfo.intance.Screeninginfo();
        ScreeningInfo.intance.Screeninglistnul();
        ScreeningInfo.intance.guanInfo();
        // The chapter is kept and only the sub-level goes back to 1.
        CustomsPassInfo.intance.guan = 1;
        UIManger.instance.VictoryUI.GetComponent<VictoryUI>().ContinueClick();
        UIManger.instance.CombatUI.GetComponent<CombatUI>().text.text = CustomsPassInfo.intance.CustomsPass + "-" + 1 + "关";
    }
    /// <summary>
    /// 关卡的进度，通用的
    /// </summary>
    /// <param name="guan"></param>
    public void CustomsPassPlus(int guan)
    {
        CustomsPassInfo.intance.guan = 1;
        CustomsPassInfo.intance.CustomsPass = guan;
        UIManger.instance.CombatUI.GetComponent<CombatUI>().text.text = CustomsPassInfo.intance.CustomsPass + "-" + 1 + "关";
    }
}
