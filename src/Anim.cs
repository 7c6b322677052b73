using System.Collections;
using UnityEngine;

/// <summary>
/// 过关特效：显示 time 秒后隐藏，再过 delay 秒进入下一子关卡或胜利界面
/// </summary>
public class Anim : MonoBehaviour
{
    public static Anim Instance;
    public bool ish;
    public GameObject Victorybg;
    public float time = 1;
    public float delay = 0.5f;

    private void Awake()
    {
        Instance = this;
    }

    public void Victorybgxian()
    {
        Victorybg.SetActive(true);
        StartCoroutine(Victorybgyin());
    }

    IEnumerator Victorybgyin()
    {
        yield return new WaitForSeconds(time);
        Victorybg.SetActive(false);
        ScreeningInfo.intance.slstate = false;
        StartCoroutine(IEnumeratorManger.intance.DelayCustomsPassCalculate(delay));
    }
}
