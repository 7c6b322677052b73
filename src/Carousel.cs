using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 转盘：子物体排成一圈，正中最大；左右滑动转一格，并通知当前正中的一项
/// </summary>
public class Carousel : MonoBehaviour
{
    public float radius = 420;
    public float minScale = 0.6f;
    private List<Transform> items;   //子物体，按最初的顺序
    private int front;               //正中的下标
    private SliderType lastType;
    private bool touching;
    private Vector2 touchStart;

    public void Init()
    {
        if (items == null || items.Count != transform.childCount)
        {
            items = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i));
            }
        }
        if (items.Count == 0)
        {
            return;
        }
        front = items.Count / 2;
        float[] scales = Layout();
        lastType = EnumManger.intance.sliderType;
        for (int k = 0; k < items.Count; k++)
        {
            if (lastType == SliderType.HostSlider)
            {
                UIManger.instance.SectionUI.GetComponent<SectionUI>().show(items[k].gameObject, scales[k]);
            }
            else
            {
                CollectibleUI().show(items[k].gameObject, scales[k]);
            }
        }
        Announce();
    }

    void Update()
    {
        if (items == null || items.Count == 0)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                touching = Mathf.Abs(touch.position.y - transform.position.y) < 250;
                touchStart = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended && touching)
            {
                touching = false;
                float dx = touch.position.x - touchStart.x;
                float dy = touch.position.y - touchStart.y;
                if (Mathf.Abs(dx) > 80 && Mathf.Abs(dx) > Mathf.Abs(dy))
                {
                    //左滑：右边的转到正中；右滑：左边的转到正中
                    front = (front + (dx < 0 ? 1 : items.Count - 1)) % items.Count;
                    Layout();
                    Announce();
                    return;
                }
            }
        }
        if (EnumManger.intance.sliderType != lastType)
        {
            Announce();
        }
    }

    /// <summary>
    /// 按 front 排列位置、大小和前后顺序，返回每项的缩放
    /// </summary>
    private float[] Layout()
    {
        int n = items.Count;
        float[] scales = new float[n];
        float[] depth = new float[n];
        List<int> order = new List<int>();
        for (int k = 0; k < n; k++)
        {
            float a = 2 * Mathf.PI * (k - front) / n;
            depth[k] = Mathf.Cos(a);
            scales[k] = minScale + (1 - minScale) * (1 + depth[k]) / 2;
            items[k].localPosition = new Vector3(radius * Mathf.Sin(a), 0, 0);
            items[k].localScale = new Vector3(scales[k], scales[k], 1);
            order.Add(k);
        }
        //越靠前越后画，正中的最后
        order.Sort((x, y) => depth[x] != depth[y] ? depth[x].CompareTo(depth[y]) : x.CompareTo(y));
        for (int i = 0; i < n; i++)
        {
            items[order[i]].SetSiblingIndex(i);
        }
        return scales;
    }

    /// <summary>
    /// 关掉所有按钮，再按当前 sliderType 通知正中的一项
    /// </summary>
    private void Announce()
    {
        lastType = EnumManger.intance.sliderType;
        for (int k = 0; k < items.Count; k++)
        {
            Button button = items[k].GetComponent<Button>();
            if (button != null)
            {
                button.enabled = false;
            }
        }
        GameObject go = items[front].gameObject;
        if (lastType == SliderType.HostSlider)
        {
            UIManger.instance.SectionUI.GetComponent<SectionUI>().SectionImageFinc(go);
        }
        else if (lastType == SliderType.LllustratedHandbookSiderOne)
        {
            //Collectible.SectionImageFinc 不开按钮，这里打开正中的主题按钮，否则图鉴进不去
            go.GetComponent<Button>().enabled = true;
            CollectibleUI().SectionImageFinc(go);
        }
        else
        {
            CollectibleUI().tujianFinc(go, items.Count);
        }
    }

    private Collectible CollectibleUI()
    {
        return UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>().Collectible.GetComponent<Collectible>();
    }
}
