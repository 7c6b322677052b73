/*
 * Runs the countdown offered after a failed level. On enable it subscribes to four ad events and
 * asks ADManager whether the level_fail_mfzs video is ready. A ready reply starts a ten-second
 * drain of the Red fill. A not-ready reply, a failed video or the drain reaching zero all end in
 * AccordingTo, which shows Overbg and opens the level_fail ad. A watched video runs ReviveGame,
 * which restarts DrainTime and deactivates this object, so OnDisable then removes the same four
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverUI : MonoBehaviour
{
    public Image Red;
    public GameObject Overbg;
    public float time = 10;
    public bool isStartTimer = false;

    private void OnEnable()
    {
        BeInCommonUse beincommonuse = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
        beincommonuse.daojuindex = 0;
        isStartTimer = false;
        EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_success", ReadySuccess);
        EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_fail", ReadyFail);
        EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_success", VideoSuccess);
        EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_fail", VideoFail);
        ADManager.Instance.IsVideoReady("level_fail_mfzs");
    }

    private void OnDisable()
    {
        EventManager.GetInstance.RemoveEventListener("level_fail_mfzs_ready_success", ReadySuccess);
        EventManager.GetInstance.RemoveEventListener("level_fail_mfzs_ready_fail", ReadyFail);
        EventManager.GetInstance.RemoveEventListener("level_fail_mfzs_video_success", VideoSuccess);
        EventManager.GetInstance.RemoveEventListener("level_fail_mfzs_video_fail", VideoFail);
    }

    private void VideoFail(object _data)
    {
        AccordingTo();
    }

    private void VideoSuccess(object _data)
    {
        ReviveGame();
    }

    private void ReadyFail(object _data)
    {
        isStartTimer = false;
        AccordingTo();
    }

    private void ReadySuccess(object _data)
    {
        isStartTimer = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartTimer)
        {
            time -= Time.deltaTime;
            // The fill falls from 1 to 0 over ten seconds: with time at 7.5 after 2.5 s, the bar
            // shows 0.75.
            Red.fillAmount = time / 10;
            if (Red.fillAmount <= 0)
            {
                AccordingTo();
            }
        }
    }
    //关卡失败，点击继续按钮失败
    public void ContinueClick()
    {
        gameObject.SetActive(false);
        Overbg.SetActive(false);
        Red.transform.parent.parent.gameObject.SetActive(true);
        Database.intance.Lost();
    }
    //关卡失败，关闭按钮，返回主界面
    public void MainInterfaceClick()
    {
        gameObject.SetActive(false);
        Red.transform.parent.parent.gameObject.SetActive(true);
        UIManger.instance.GameUIyin();
        UIManger.instance.SnowfieldMapUIXian();
        UIManger.instance.player.SetActive(true);
        ScreeningInfo.intance.Screeninginfo();
        ScreeningInfo.intance.Screeninglistnul();
        ScreeningInfo.intance.guanInfo();
        Overbg.SetActive(false);
        if (ScreeningInfo.intance.MainInterface)
        {
            UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>().Drop.SetActive(true);
        }
    }
    //关卡失败，点击失败
    public void AccordingTo()
    {
        // Hides the object two levels above Red; ContinueClick and MainInterfaceClick turn it back
        // on.
        Red.transform.parent.parent.gameObject.SetActive(false);
        Overbg.SetActive(true);
        Red.fillAmount = 1;
        time = 10;
        isStartTimer = false;
        ADManager.Instance.OpenAd("level_fail");
    }
    //关卡失败，点击复活按钮
    public void TheResurrectionBtnClick()
    {
        // Stops the drain before the video opens, so the bar cannot reach zero and fire
        // AccordingTo while the video result is pending.
        isStartTimer = false;
        ADManager.Instance.OpenVideo("level_fail_mfzs");
    }

    public void ReviveGame()
    {
        Red.fillAmount = 1;
        time = 10;
        DrainTime.instance.TimePattern();
        DrainTime.instance.timetype = true;
        gameObject.SetActive(false);
    }
}
