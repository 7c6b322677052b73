using System.Collections;

using UnityEngine;

public class VideoPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject tiliAddBtn;
    [SerializeField]
    private GameObject coinAddBtn;

    [SerializeField]
    private float timerInterval = 1f;//检测剩余视频次数间隔(s)

    /// <summary>
    /// Listeners are added on enable and removed on disable in matching pairs, so a hidden panel
    /// never reacts to ad events.
    /// </summary>
    private void OnEnable()
    {
        EventManager.GetInstance.AddEventListener("add_energy_mfzs_video_success", VideoSucessCallBack1);
        EventManager.GetInstance.AddEventListener("home_mfzs_video_success", VideoSucessCallBack2);
        EventManager.GetInstance.AddEventListener("add_energy_mfzs_video_fail", VideoFailCallBack1);
        EventManager.GetInstance.AddEventListener("home_mfzs_video_fail", VideoFailCallBack2);

        EventManager.GetInstance.AddEventListener("add_energy_mfzs_ready_success", ReadySucessCallBack1);
        EventManager.GetInstance.AddEventListener("home_mfzs_ready_success", ReadySucessCallBack2);
        EventManager.GetInstance.AddEventListener("add_energy_mfzs_ready_fail", ReadyFailCallBack1);
        EventManager.GetInstance.AddEventListener("home_mfzs_ready_fail", ReadyFailCallBack2);
        // Started on each enable: Unity stops the coroutine when the object is disabled.
        StartCoroutine("CheckAdReady");
    }

    private void OnDisable()
    {
        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_video_success", VideoSucessCallBack1);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_video_success", VideoSucessCallBack2);
        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_video_fail", VideoFailCallBack1);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_video_fail", VideoFailCallBack2);

        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_ready_success", ReadySucessCallBack1);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_ready_success", ReadySucessCallBack2);
        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_ready_fail", ReadyFailCallBack1);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_ready_fail", ReadyFailCallBack2);
    }

    /// <summary>
    /// Asks every timerInterval seconds whether each ad slot is ready; the answer arrives through
    /// the ready_success and ready_fail events, which show or hide the matching button.
    /// </summary>
    IEnumerator CheckAdReady()
    {
        while (true)
        {
            yield return new WaitForSeconds(timerInterval);

            ADManager.Instance.IsVideoReady("add_energy_mfzs");
            ADManager.Instance.IsVideoReady("home_mfzs");
        }
    }

    private void ReadyFailCallBack2(object _data)
    {
        coinAddBtn.SetActive(false);
    }

    private void ReadyFailCallBack1(object _data)
    {
        tiliAddBtn.SetActive(false);
    }

    private void ReadySucessCallBack2(object _data)
    {
        coinAddBtn.SetActive(true);
    }

    private void ReadySucessCallBack1(object _data)
    {
        tiliAddBtn.SetActive(true);
    }


    /// <summary>
    /// Any video result, success or failure, restores Time.timeScale to 1, so a game paused for the
    /// ad always resumes.
    /// </summary>
    private void VideoSucessCallBack1(object _data)
    {
        Time.timeScale = 1;
        // A watched stamina video grants 10 stamina; a watched home video grants 50 coins.
        StorageInfo.Instance.TiLiFinc(10);
    }

    private void VideoSucessCallBack2(object _data)
    {
        Time.timeScale = 1;
        StorageInfo.Instance.CoinFinc(50);
    }

    private void VideoFailCallBack1(object _data)
    {
        Time.timeScale = 1;
    }

    private void VideoFailCallBack2(object _data)
    {
        Time.timeScale = 1;
    }
}
