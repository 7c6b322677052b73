/*
 * Keeps the game-wide mode, sub-level type, chapter and prop selections in a lazily created shared
 * instance. It also maps the selected chapter to its name string. IEnumeratorManger supplies a
 * coroutine that finishes a level after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnumManger 
{
    private static volatile EnumManger Instance;
    public static EnumManger intance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new EnumManger();
            }
            return Instance; 
        }
        set { }
    }


    //整个游戏模式的枚举
    public PatternType patternType;
    //子关卡的枚举，普通模式
    public CustomsPassType customsPassType;

    //游戏的主要枚举，因为划分粗略
    public SectionType sectionType;
    public SliderType sliderType;//道具
    /// <summary>
    /// 返回一个章节
    /// </summary>
    /// <returns></returns>
    public string SectionFinc()
    {
        if (sectionType == SectionType.Ocean)
        {
            return "Ocean";
        }
        else if (sectionType == SectionType.SnowMap)
        {
            return "Snow";
        }
        else if (sectionType == SectionType.JungleMap)
        {
            return "Jungle";
        }
        else if (sectionType == SectionType.DesertMap)
        {
            return "Desert";
        }
        else if (sectionType == SectionType.CityMap)
        {
            return "City";
        }
        // Any chapter value not listed above returns null, so callers must handle that case.
        return null;
    }
}
public class IEnumeratorManger
{
    private static volatile IEnumeratorManger Instance;
    public static IEnumeratorManger intance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new IEnumeratorManger();
            }
            return Instance;
        }
        set { }
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    /// <summary>
    /// IEnumeratorManger is not a MonoBehaviour, so this iterator runs only when a component passes
    /// it to StartCoroutine. After the wait, it finishes the level only if dianjiType is true at
    /// that moment.
    /// </summary>
    public IEnumerator DelayCustomsPassCalculate(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("停止调用");
        if (ScreeningInfo.intance.dianjiType)
        {
            Database.intance.CustomsPassCalculate();
        }
    }
}
