using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a circle image over about 0.2 s (5 per second) and blocks prop use in GameUI until it is
/// full.
/// </summary>
public class Circle : MonoBehaviour
{

    private Image image;
    public bool ish;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        image = GetComponent<Image>();
        image.fillAmount = 0;
        ish = true;
        // Props stay disabled until the fill completes.
        UIManger.instance.GameUI.GetComponent<GameUI>().Isprop = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (ish)
        {
            image.fillAmount += Time.deltaTime * 5;

            if (image.fillAmount >= 1)
            {
                UIManger.instance.GameUI.GetComponent<GameUI>().Isprop = true;
                ish = false;
            }
        }

    }
}
