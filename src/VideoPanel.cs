/*
 * Shows or hides the energy and coin reward buttons according to ad readiness, and pays out
 * rewards after a video. While the panel is enabled, it asks ADManager about both ad placements
 * every timerInterval seconds. The answers come back as EventManager events, and their handlers
 * switch the matching button on or off. A successful video grants 10 energy or 50 coins, and both
 * success and failure set Time.timeScale back to 1.
 */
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

    private void OnEnable()
    {
        EventManager.GetInstance.AddEventListener("add_energy_mfzs_video_success", TiLiVideoSuccessCallBack);
        EventManager.GetInstance.AddEventListener("home_mfzs_video_success", CoinVideoSuccessCallBack);
        EventManager.GetInstance.AddEventListener("add_energy_mfzs_video_fail", TiLiVideoFailCallBack);
        EventManager.GetInstance.AddEventListener("home_mfzs_video_fail", CoinVideoFailCallBack);

        EventManager.GetInstance.AddEventListener("add_energy_mfzs_ready_success", TiLiReadySuccessCallBack);
        EventManager.GetInstance.AddEventListener("home_mfzs_ready_success", CoinReadySuccessCallBack);
        EventManager.GetInstance.AddEventListener("add_energy_mfzs_ready_fail", TiLiReadyFailCallBack);
        EventManager.GetInstance.AddEventListener("home_mfzs_ready_fail", CoinReadyFailCallBack);
        // Started on each enable: Unity stops the coroutine when the object is disabled.
        StartCoroutine("CheckAdReady");
    }

    /// <summary>
    /// Each removal must pass the same handler that OnEnable added, so the two lists have to stay
    /// in step.
    /// </summary>
    private void OnDisable()
    {
        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_video_success", TiLiVideoSuccessCallBack);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_video_success", CoinVideoSuccessCallBack);
        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_video_fail", TiLiVideoFailCallBack);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_video_fail", CoinVideoFailCallBack);

        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_ready_success", TiLiReadySuccessCallBack);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_ready_success", CoinReadySuccessCallBack);
        EventManager.GetInstance.RemoveEventListener("add_energy_mfzs_ready_fail", TiLiReadyFailCallBack);
        EventManager.GetInstance.RemoveEventListener("home_mfzs_ready_fail", CoinReadyFailCallBack);
    }

    IEnumerator CheckAdReady()
    {
        while (true)
        {
            // The first check comes only after one interval, so the buttons keep their earlier
            // state until then. WaitForSeconds uses scaled time, so polling pauses while
            // Time.timeScale is 0.
            yield return new WaitForSeconds(timerInterval);

            // Readiness is reported only through the ready_success and ready_fail events handled
            // below.
            ADManager.Instance.IsVideoReady("add_energy_mfzs");
            ADManager.Instance.IsVideoReady("home_mfzs");
        }
    }

    private void CoinReadyFailCallBack(object _data)
    {
        coinAddBtn.SetActive(false);
    }

    private void TiLiReadyFailCallBack(object _data)
    {
        tiliAddBtn.SetActive(false);
    }

    private void CoinReadySuccessCallBack(object _data)
    {
        coinAddBtn.SetActive(true);
    }

    private void TiLiReadySuccessCallBack(object _data)
    {
        tiliAddBtn.SetActive(true);
    }


    private void TiLiVideoSuccessCallBack(object _data)
    {
        Time.timeScale = 1;
        StorageInfo.Instance.TiLiFinc(10);
    }

    private void CoinVideoSuccessCallBack(object _data)
    {
        Time.timeScale = 1;
        StorageInfo.Instance.CoinFinc(50);
    }

    private void TiLiVideoFailCallBack(object _data)
    {
        Time.timeScale = 1;
    }

    private void CoinVideoFailCallBack(object _data)
    {
        Time.timeScale = 1;
    }
}
