// Stand-in for the ad service (the phone's ad SDK). It shows no ads: OpenAd only logs the slot, and
// video requests answer at once through EventManager, succeeding unless VideosOff is set.
using UnityEngine;

public class ADManager
{
    private static ADManager instance;
    public static ADManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ADManager();
            }
            return instance;
        }
    }

    public bool VideosOff;  //只有测试会打开，模拟没有视频

    public void OpenAd(string slot)
    {
        Debug.Log("OpenAd " + slot);
    }

    public void IsVideoReady(string slot)
    {
        EventManager.GetInstance.DispatchEvent(slot + (VideosOff ? "_ready_fail" : "_ready_success"));
    }

    public void OpenVideo(string slot)
    {
        EventManager.GetInstance.DispatchEvent(slot + (VideosOff ? "_video_fail" : "_video_success"));
    }
}
