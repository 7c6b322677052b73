/*
 * Holds the shared progress counters in a lazily created instance: CustomsPass is the chapter
 * number and guan the sub-level within it, both starting at 1.
 */
using UnityEngine;

public class CustomsPassInfo 
{
    private static volatile CustomsPassInfo Instance;
    /// <summary>
    /// The setter ignores any value assigned, so the only way this instance is created is the null
    /// check in the getter.
    /// </summary>
    public static CustomsPassInfo intance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new CustomsPassInfo();
            }
            return Instance;
        }
        set { }
    }




    /// <summary>
    /// 大关卡的信息，小关卡的信息是guan记录的
    /// </summary>
    public int CustomsPass = 1;
    /// <summary>
    /// 记录下当前章节小关卡的
    /// </summary>
    public int guan = 1;
    public void StarCondition()
    { 
        string Content =  "找出所有不同点，通过所有子关卡";
        string Content2 = "找错次数不超过5次";
        string Content3 = "通过时间不超过150秒";

        string CapsuleContent = "收集泡泡10个或以上" ;
        string CapsuleContent2 = "通过时间不超过150秒" ;
        string CapsuleContent3 = "每个子关卡用时不超过45秒";
        string CapsuleContent4 = "使用放大镜的次数不超过3次";
      
    }
}
