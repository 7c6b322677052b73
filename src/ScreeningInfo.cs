/*
 * Holds a round's shared game state in a lazily created singleton: each picture's objects and
 * their names, the names already found, and the counters shown in the UI. show hides two right
 * objects and up to three left objects at random, then records the remaining names that Rcognition
 * judges against. PosLeftRight counts left/right objects at equal positions and sets the target
 * total. DifferentNum fires a hint tap for an unfound name through Rcognition.mouseClick.
 * Screeninglistnul, Screeninginfo and guanInfo clear state for a new round or level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScreeningInfo
{
    /// <summary>
    /// Created on first read of intance; the setter ignores any value assigned to it.
    /// </summary>
    private static volatile ScreeningInfo Instance;
    public List<GameObject> Leftarr = new List<GameObject>();  //游戏的数组
    public List<GameObject> Rightarr = new List<GameObject>();  //游戏的数组
    public List<GameObject> arr = new List<GameObject>();
    public List<Image> arrCorrect = new List<Image>();
    public List<Image> LeftarrCorrect = new List<Image>();
    public List<Image> RightCorrect = new List<Image>();
    public List<string> Correctlist = new List<string>();  //游戏的数组
    /// <summary>
    /// Holds the found names plus the left names matched by position in PosLeftRight; DifferentNum
    /// subtracts it from Correctlist to get the hint candidates.
    /// </summary>
    public List<string> ImageName = new List<string>();
    public List<GameObject> Correctlist1 = new List<GameObject>();  //游戏的数组
    /// <summary>
    /// Names already found; Rcognition checks this list first, so a found name is not credited
    /// twice.
    /// </summary>
    public List<string> Cirle = new List<string>();  //游戏的数组
    public List<string> LeftarrName = new List<string>();  //游戏的数组
    public List<string> RightarrName = new List<string>();  //游戏的数组
    /// <summary>
    /// li collects every index picked in show, right and left, so later left picks skip them, while
    /// LE holds only the left indices to remove.
    /// </summary>
    public List<int> li = new List<int>();    //游戏的数组

    public List<int> LE = new List<int>();    //游戏的数组
    public List<float> atlas = new List<float>();    //记录时间
    public List<float> atlas1 = new List<float>();    //记录时间
    private int index;

    /// <summary>
    /// Effect slot for the next find, cycled from 0 to 4 by Rcognition.Correcttrue.
    /// </summary>
    public int xin;  //特效下标
    /// <summary>
    /// Gates all tap handling in Rcognition.Update; initializeinfo sets it and Screeninginfo clears
    /// it.
    /// </summary>
    public bool input;  //开始游戏

    public float time = 60; //倒计时
    /// <summary>
    /// Overwritten with the target total by PosLeftRight and DifferentNum.
    /// </summary>
    public int num = 5;//初始数量

    public int numindex;

    public int maxprap;  //对应数量

    public bool dianjiType = true;
    public int MaxIndex; //对应数量

    public int TimeIndex;  //加时第二三放大镜下标
    public float guanTime;  //统计的过后时间
    public float ziguanTime;
    public float ziguanTimeType;
    /// <summary>
    /// Incremented on each miss by Rcognition.Mistaketrue.
    /// </summary>
    public float MistakenIndex;  //错
    public float PawpawIndex;  //对
    public bool slstate;
    public bool MainInterface;

    public static ScreeningInfo intance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new ScreeningInfo();
            }
            return Instance;
        }
        set
        {

        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void show()
    {
        int nul = 0;
        // Takes one right-side object from the lower half and one from index 5 up, removing the
        // objects hidden, not what the indices hold after the first removal. When both indices are
        // the same, only one object is hidden and removed. Rightarr needs more than 5 items.
        int num = UnityEngine.Random.Range(0, Rightarr.Count / 2);

        int num1 = UnityEngine.Random.Range(5, Rightarr.Count);
        GameObject right1 = Rightarr[num1], right = Rightarr[num];
        Rightarr[num1].SetActive(false);
        Rightarr[num].SetActive(false);
        Rightarr.Remove(right1);
        Rightarr.Remove(right);
        li.Add(num);
        li.Add(num1);
        // Up to 100 random draws pick at most three left indices not already in li; when few
        // indices are free, fewer than three get hidden.
        for (int i = 0; i < 100; i++)
        {
            int a = UnityEngine.Random.Range(0, Leftarr.Count);
            if (li.Contains(a))
            {
                continue;
            }
            else
            {
                nul++;
                LE.Add(a);
                Leftarr[a].SetActive(false);
                li.Add(a);
                if (nul == 3)
                {
                    break;
                }
            }
        }
        // Removal runs from the highest index down so that earlier removals do not shift the later
        // ones: for LE {2, 7, 9}, items 9, 7 and then 2 are removed.
        LE.Sort();
        for (int i = LE.Count - 1; i >= 0; i--)
        {
            Leftarr.Remove(Leftarr[LE[i]]);
        }

        // The name lists are built from what remains after removal, and Rcognition uses them to
        // tell a name on both sides (a miss) from a name on one side only (a find).
        for (int i = 0; i < Rightarr.Count; i++)
        {
            RightarrName.Add(Rightarr[i].name);
        }
        for (int i = 0; i < Leftarr.Count; i++)
        {
            LeftarrName.Add(Leftarr[i].name);
        }
    }
    /// <summary>
    /// 左右一样的位置
    /// </summary>
    public void PosLeftRight()
    {
        Debug.Log("随机错误点");
        // index counts left/right pairs at equal local positions, using Unity's approximate
        // Vector3 equality; each matched left name goes into ImageName so hints skip it.
        for (int i = 0; i < Leftarr.Count; i++)
        {
            for (int j = 0; j < Rightarr.Count; j++)
            {
                if (Leftarr[i].transform.localPosition == Rightarr[j].transform.localPosition)
                {
                    Debug.Log("几个错误" + index);
                    index++;
                    Debug.Log("Leftarr[i].name:" + Leftarr[i].name + "Rightarr[j].name:" + Rightarr[j].name);
                    ImageName.Add(Leftarr[i].name);
                }
            }
        }
        // Correctlist gets every name and Correctlist1 every object, left first and then right, so
        // the hint search meets left names first.
        for (int i = 0; i < Leftarr.Count; i++)
        {
            Correctlist.Add(Leftarr[i].name);
            Correctlist1.Add(Leftarr[i]);
        }
        for (int i = 0; i < Rightarr.Count; i++)
        {
            Correctlist.Add(Rightarr[i].name);
            Correctlist1.Add(Rightarr[i]);
        }

        // Each matched pair takes both of its objects off the total: 7 left and 8 right with 5
        // pairs gives 15 - 10 = 5. index keeps growing across calls until Screeninginfo resets it.
        num = Leftarr.Count + Rightarr.Count - (index * 2);


        UIManger.instance.TargetNumUItext.text = numindex + "/" + num;
    }
    /// <summary>
    /// 放大镜
    /// </summary>
    public void DifferentNum()
    {
        Debug.Log("放大镜");
        num = Leftarr.Count + Rightarr.Count - (index * 2);
        UIManger.instance.TargetNumUItext.text = numindex + "/" + num;
        // When nothing is recorded yet, the hint clicks the first left object as a left-side tap.
        if (ImageName.Count <= 0)
        {
            Vector2 pos1 = new Vector2(-100, 100);
            Rcognition.instance.mouseClick(Leftarr[0].transform.localPosition, Leftarr[0].name, pos1,Leftarr[0].transform.localPosition);

            Debug.Log(Leftarr[0].transform.position + "Correctlist1[j].transform.position");

            return;
        }
      
        // Except yields, in Correctlist order and without duplicates, the names that are not in
        // ImageName.
        List<string> result = Correctlist.Except(ImageName).ToList();
        if (result.Count <= 0)
        {
            Debug.Log("照完了nmohb9ipdboi8bi");
            return;
        }

        // Only the first unfound name with a matching object is hinted, and MaxIndex counts hints
        // given. The side comes from the parent's name, and the object's localPosition is passed
        // as both the point and the marker position, so the tap follows the same name rules as a
        // real one.
        for (int i = 0; i < result.Count; i++)
        {
            for (int j = 0; j < Correctlist1.Count; j++)
            {
                if (result[i] == Correctlist1[j].name)
                {
                    MaxIndex++;
                    Vector2 pos1 = Correctlist1[j].transform.localPosition;
                    if (Correctlist1[j].transform.parent.name == "LeftImage")
                    {
                        Vector2 pos3 = new Vector2(-100, 100);
                        Rcognition.instance.mouseClick(pos1, Correctlist1[j].name, pos3, pos1);
                        Debug.Log(Correctlist1[j].transform.position + "Correctlist1[j].transform.position");
                    }
                    else
                    {
                        Vector2 pos2 = new Vector2(100, 100);
                        Rcognition.instance.mouseClick(pos1, Correctlist1[j].name, pos2, pos1);
                        Debug.Log(Correctlist1[j].transform.position + "Correctlist1[j].transform.position");
                    }
                    return;
                }


            }
        }



    }
    /// <summary>
    /// 清空
    /// </summary>
    public void Screeninglistnul()
    {
        // Objects in arr are reactivated before arr is cleared, because after clearing this list
        // no longer reaches them; counters such as index and xin are left to Screeninginfo.
        for (int i = 0; i < arr.Count; i++)
        {
            arr[i].SetActive(true);
        }
        ImageName.Clear();
        li.Clear();
        LE.Clear();

        Leftarr.Clear();
        Rightarr.Clear();

        arr.Clear();
        Cirle.Clear();
        Correctlist.Clear();
        atlas.Clear();
        atlas1.Clear();
        Correctlist1.Clear();
        arrCorrect.Clear();
        LeftarrCorrect.Clear();
        RightCorrect.Clear();
        RightarrName.Clear();
        LeftarrName.Clear();

    }

    /// <summary>
    /// 每次通关重新计算
    /// </summary>
    public void Screeninginfo()
    {
        // Stops tap handling and resets the per-round counters, including index so that
        // PosLeftRight counts pairs afresh; check images are hidden with a fill of 0.
        input = false;
        maxprap = 0;  //对应数量置为0
        index = 0;  //初始错误为0

        xin = 0; //克里昂特效下标

        numindex = 0;
        ziguanTime = 0; //时间计算
        for (int i = 0; i < arrCorrect.Count; i++)
        {  //背景勾全部设置为空
            arrCorrect[i].fillAmount = 0;
            arrCorrect[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < UIManger.instance.CombatUI.GetComponent<CombatUI>().Star.Length; i++)
        {  
            UIManger.instance.CombatUI.GetComponent<CombatUI>().Star[i].SetActive(false);
        }
    }
    /// <summary>
    /// 完成关卡统计的
    /// </summary>
    public void guanInfo()
    {
        // Resets the level-wide statistics; VictoryUI.Star must have at least three entries.
        Debug.Log("通关才需要清空的信息");
        ziguanTimeType = 0;
        MaxIndex = 0;
        TimeIndex = 0;  //加时第二三放大镜下标
        guanTime = 0; //统计的过后时间
        MistakenIndex = 0;
        PawpawIndex = 0;
        UIManger.instance.GameUI.GetComponent<GameUI>().Snownumtext.text = 0 + string.Empty;
        UIManger.instance.VictoryUI.GetComponent<VictoryUI>().Star[0].gameObject.SetActive(false);
        UIManger.instance.VictoryUI.GetComponent<VictoryUI>().Star[1].gameObject.SetActive(false);
        UIManger.instance.VictoryUI.GetComponent<VictoryUI>().Star[2].gameObject.SetActive(false);
        TextAssetInfo.instance.LevelStarColose();
    }


    /// <summary>
    /// 从首页面初始信息
    /// </summary>
    public void initializeinfo()
    {
        // Runs the Screening component's show and only then enables tap handling in
        // Rcognition.Update.
        Debug.Log("初始信息");
        UIManger.instance.Screening.GetComponent<Screening>().show();
        input = true;  //开始游戏
    }

}
