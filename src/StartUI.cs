/*
 * Starts a round from the start screen: Pattern shows the prop and timer objects, sets the pattern
 * mode, hides this panel, then resets ScreeningInfo and starts DrainTime.
 */
using UnityEngine;

public class StartUI : MonoBehaviour
{
    public GameObject pattrn;
    public GameObject reset;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Pattern()
    {
        UIManger.instance.prop.SetActive(true);
        UIManger.instance.drainTime.SetActive(true);
        EnumManger.intance.patternType = PatternType.pattern;
        gameObject.SetActive(false);
        ScreeningInfo.intance.initializeinfo();
        DrainTime.instance.TimePattern();
    }
}
