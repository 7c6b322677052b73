using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图上的关卡按钮 "CustomsPass1".."CustomsPass10"，点击打开该关的剧情
/// </summary>
public class CustomsPass : MonoBehaviour
{
    public Image[] Star;

    public void CustomsPassClick()
    {
        //未解锁
        if (transform.Find("CustomsPassyin").gameObject.activeSelf)
        {
            return;
        }
        int guan = int.Parse(gameObject.name.Substring("CustomsPass".Length));
        UIManger.instance.player.SetActive(false);
        UIManger.instance.StoryLine.GetComponent<StoryLine>().show(guan);
        BeInCommonUse beincommonuse = UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
        beincommonuse.Mapimagefinc(guan);
        beincommonuse.InitDropTuJian(guan);
    }
}
