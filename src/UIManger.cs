using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理：保存各个界面的引用，其他脚本通过 UIManger.instance 访问。xian 显示，yin 隐藏。
/// </summary>
public class UIManger : MonoBehaviour
{
    public static UIManger instance;
    public GameObject player, atlas, GameUI, VictoryUI, CombatUI, SnowfieldMapUI, SectionUI, StoryLine;
    public GameObject BeInCommonUse, ColoeForwardInfo, OverUI, Screening, SpecialEffects, circleAnim, prop, drainTime;
    public Image LeftImage, RightImage;
    public Text TargetNumUItext, ceshui, tt;

    private void Awake()
    {
        instance = this;
    }

    //游戏界面
    public void GameUIxian()
    {
        GameUI.SetActive(true);
    }
    public void GameUIyin()
    {
        GameUI.SetActive(false);
    }
    //章节地图
    public void SnowfieldMapUIXian()
    {
        SnowfieldMapUI.SetActive(true);
    }
    public void SnowfieldMapUIyin()
    {
        SnowfieldMapUI.SetActive(false);
    }
    //选择章节
    public void SectionUIyin()
    {
        SectionUI.SetActive(false);
    }
}
