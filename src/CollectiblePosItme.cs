/*
 * Handles a click on a carousel theme item. The click is ignored in the second view or while move
 * is set; otherwise it shrinks and shifts the parent container, moves it under pos and opens the
 * second view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CollectiblePosItme : MonoBehaviour
{
    public GameObject CollectibleUI;

    public void CollectiblePosItmeBtn()
    {
        if (EnumManger.intance.sliderType== SliderType.LllustratedHandbookSiderTwo)
        {
            return;
        }
        Collectible collectible = CollectibleUI.GetComponent<Collectible>();
        if (collectible.move)
        {
            return;
        }
        // move blocks clicks until Update clears it; this line and the next start the 0.5 s move1
        // timer.
        collectible.move1 = true;
        collectible.time = 0.5f;
        string image = transform.Find("ThemeImage").GetComponent<Image>().sprite.name;
        Transform tr = transform.parent;
        tr.localPosition = new Vector3(-300, 12, tr.localPosition.z);
        tr.localScale = new Vector3(0.85f, 0.88f, 1);
        tr.SetParent(CollectibleUI.GetComponent<Collectible>().pos.transform, false);
        collectible.Collectiblefinc(image);

    }
}
