/*
 * Runs the level countdown as a component singleton set in Awake. While timetype is true, Update
 * takes frame time off timez and adds it to the level and sub-level timers in ScreeningInfo. It
 * also copies the fraction timez/time1 into both the pattern-mode and reset-mode bars. When the
 * clock reaches zero, it shows the game-over panel, stops itself and restores the mode's full time
 * through TimePattern. TimeCalculate, PropTime and timetypeclick change or start the clock from
 * outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrainTime : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it only after this component has awoken.
    /// </summary>
    public static DrainTime instance;
    //倒计时
    /// <summary>
    /// pattern 模式的倒计时
    /// </summary>
    public Image image;
    public Image light;
    public Slider slider;
    public float timez = 60;
    public bool timetype;
    /// <summary>
    /// reset模式倒计时
    /// </summary>
    public Image image1;
    public Image light1;
    public float time1 = 60;
    public Slider slider1;
    public GameObject slidertime1;
    public GameObject slidertime2;
    public GameObject Warning;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        TimePattern();
    }

    // Update is called once per frame
    void Update()
    {
        if (timetype)
        {
            ScreeningInfo.intance.guanTime += Time.deltaTime;
            ScreeningInfo.intance.ziguanTime += Time.deltaTime;
            // A Condition3 of 0 turns the sub-level time check off. Otherwise, passing it sets
            // ziguanTimeType to 1, and nothing in this class sets it back.
            if (ScreeningInfo.intance.ziguanTime > TextAssetInfo.instance.Condition3&& TextAssetInfo.instance.Condition3 != 0)
            { ScreeningInfo.intance.ziguanTimeType = 1; }

            timez -= Time.deltaTime;
            UIManger.instance.ceshui.text = (int)timez + "";
            // time1 is the mode's full time, so 15 seconds left of 60 gives a fill of 0.25.
            image.fillAmount = timez / time1;
            slider.value = image.fillAmount;
            //reset模式
            image1.fillAmount = timez / time1;
            slider1.value = image1.fillAmount;
            if (timez <= 0)
            {
                light.gameObject.SetActive(false);
                light1.gameObject.SetActive(false);
                UIManger.instance.OverUI.SetActive(true);
                timetype = false;
                //时间到了再次初始化把值给恢复
                timez = 60;
                TimePattern();
            }
            //倒计时少于10秒的ui动画应有不同
            if (timez <= 10)
            {
                if (!slidertime2.activeSelf)
                {
                    slidertime2.SetActive(true);
                    slidertime1.SetActive(false);
                }
                // From 10 down to just above 5 seconds the short-time bar shows without the
                // warning. At 5 or less the warning appears as well.
                if (timez <= 5)
                {
                    if (!Warning.activeSelf)
                    { Warning.SetActive(true); }
                }
                else
                { if (Warning.activeSelf)
                    {
                        Warning.SetActive(false);
                    }
                }
            }
            //倒计时大于10的ui动画
            if (timez > 10)
            {
                if (!slidertime1.activeSelf)
                {
                    slidertime1.SetActive(true);
                    slidertime2.SetActive(false);
                }
                if (Warning.activeSelf)
                {
                    Warning.SetActive(false);
                }
            }
        }
        
    }

    void timeinfo()
    {


        timez = ScreeningInfo.intance.time;
    }

    public void TimeCalculate()
    {
        // This can take timez below zero. If the clock is running, Update then ends the round on
        // its next frame.
        timez-=3;
        UIManger.instance.tt.gameObject.SetActive(true);
        UIManger.instance.tt.text ="-"+ 3 + "秒";
    }

    public void PropTime()
    {
        // At 50 or more the time is capped to 60, even in reset mode, which has a 20-second full
        // time. Reset mode otherwise refills to 20, and pattern mode adds 10.
        if (timez >= 50)
        {
            timez = 60;
        }
        else
        { 
            if(EnumManger.intance.patternType==PatternType.reset)
            {
                timez = 20;
            }
            else
            { 
            timez += 10;
            UIManger.instance.tt.gameObject.SetActive(true);
            UIManger.instance.tt.text = "+" + 10 + "秒";
            }
        }
    }

    public void TimePattern()
    {
        // Reset mode gives 20 seconds and pattern mode 60; any other mode leaves both values
        // unchanged.
        if (EnumManger.intance.patternType == PatternType.reset)
        {
            timez = 20;
            time1 = 20;
        }
        if (EnumManger.intance.patternType == PatternType.pattern)
        {
            timez = 60;
            time1 = 60;
        }
    }
    /// <summary>
    /// Starts counting from the current timez and does not reset it first.
    /// </summary>
    public void timetypeclick()
    {
        
        light.gameObject.SetActive(true);
        timetype = true;
    }
}
