using UnityEngine;

/// <summary>
/// 找到不同点时的特效，显示 time 秒后自动隐藏
/// </summary>
public class SpecialEffects : MonoBehaviour
{
    public GameObject[] effects;
    public float time = 0.6f;
    private float[] timers;

    void Update()
    {
        if (timers == null)
        {
            return;
        }
        for (int i = 0; i < timers.Length; i++)
        {
            if (timers[i] > 0)
            {
                timers[i] -= Time.deltaTime;
                if (timers[i] <= 0)
                {
                    effects[i].SetActive(false);
                }
            }
        }
    }

    public void FindOutpos(Vector3 position, int i)
    {
        if (timers == null || timers.Length != effects.Length)
        {
            timers = new float[effects.Length];
        }
        effects[i].transform.localPosition = position;
        effects[i].SetActive(true);
        timers[i] = time;
    }
}
