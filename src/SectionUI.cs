/*
 * Fills island cards for the section carousel with sprites from Resources/SectionIsland. Start
 * loads every sprite there and initializes the Carousel on Island. Each show call then styles the
 * card it is given by a counter that OnEnable resets to 0, so the n-th call after enabling gets
 * the n-th theme in the fixed order Desert, City, Island, Ocean, Jungle. Enabling also sets
 * EnumManger's slider type to HostSlider.
 */
using UnityEngine;

public class SectionUI : MonoBehaviour
{
    Object[] Section;
    public GameObject Island;
    void Start()
    {
        // LoadAll returns plain Objects, so each match is cast back with as Sprite before use.
        Section = Resources.LoadAll("SectionIsland/", typeof(Sprite));
        Island.GetComponent<Carousel>().Init();
    }

    void OnEnable()
    {
        EnumManger.intance.sliderType = SliderType.HostSlider;
        index = 0;
    }

    /// <summary>
    /// Counts show calls since the last OnEnable; its value picks the theme for the next card.
    /// </summary>
    public int index;
    public GameObject ispos;
    /// <summary>
    /// Needs Start to have filled Section, since Section.Length is read here. If no loaded sprite
    /// has the theme's name, the loop ends without a match and the card is left as it was, but
    /// index still advances.
    /// </summary>
    public void show(GameObject go, float scale)
    {
        if (index == 0)
        {
            for (int i = 0; i < Section.Length; i++)
            {
                if (Section[i].name == "Desert")
                {
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Section[i] as Sprite;
                    go.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    go.name = "Desert";

                    // The child Image gets the same sprite but stays hidden for this theme; only
                    // the City card turns it on.
                    var image = go.transform.Find("Image").GetComponent<UnityEngine.UI.Image>();
                    image.sprite = Section[i] as Sprite;
                    image.gameObject.SetActive(false);
                    image.SetNativeSize();
                    var text = go.transform.Find("Section/Text").GetComponent<UnityEngine.UI.Text>();
                    text.text = "第四章";
                    break;
                }
            }
        }
        else if (index == 1)
        {
            for (int i = 0; i < Section.Length; i++)
            {
                if (Section[i].name == "City")
                {
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Section[i] as Sprite;
                    go.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    go.name = "City";

                    var image = go.transform.Find("Image").GetComponent<UnityEngine.UI.Image>();
                    image.sprite = Section[i] as Sprite;
                    image.gameObject.SetActive(true);
                    image.SetNativeSize();
                    var text = go.transform.Find("Section/Text").GetComponent<UnityEngine.UI.Text>();
                    text.text = "未知冒险";
                    break;
                }
            }
        }
        else if (index == 2)
        {
            for (int i = 0; i < Section.Length; i++)
            {
                if (Section[i].name == "Island")
                {
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Section[i] as Sprite;
                    go.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    go.name = "Island";

                    var image = go.transform.Find("Image").GetComponent<UnityEngine.UI.Image>();
                    image.sprite = Section[i] as Sprite;
                    image.gameObject.SetActive(false);
                    image.SetNativeSize();
                    var text = go.transform.Find("Section/Text").GetComponent<UnityEngine.UI.Text>();

                    text.text = "第一章";
                    break;
                }
            }
        }
        else if (index == 3)
        {
            for (int i = 0; i < Section.Length; i++)
            {
                if (Section[i].name == "Ocean")
                {
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Section[i] as Sprite;
                    go.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    go.name = "Ocean";

                    var image = go.transform.Find("Image").GetComponent<UnityEngine.UI.Image>();
                    image.sprite = Section[i] as Sprite;
                    image.gameObject.SetActive(false);
                    image.SetNativeSize();
                    var text = go.transform.Find("Section/Text").GetComponent<UnityEngine.UI.Text>();
                    text.text = "第二章";



                    break;
                }
            }
        }
        else if (index == 4)
        {
            for (int i = 0; i < Section.Length; i++)
            {
                // The Jungle card does not touch its child Image, so that child keeps whatever
                // state it had before.
                if (Section[i].name == "Jungle")
                {
                    go.GetComponent<UnityEngine.UI.Image>().sprite = Section[i] as Sprite;
                    go.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    go.name = "Jungle";

                    var text = go.transform.Find("Section/Text").GetComponent<UnityEngine.UI.Text>();
                    text.text = "第三章";
                    break;
                }
            }
        }
        // Runs on every call, so the sixth and later calls (index 5 and up) match no branch and
        // leave their card unchanged.
        index = index + 1;
    }
    public void SectionImageFinc(GameObject btn)
    {
        // Enables the Button component itself, not its GameObject.
        btn.GetComponent<UnityEngine.UI.Button>().enabled = true;
        if (btn.transform.Find("Image").gameObject.activeSelf)
        {

        }
    }
    private bool move;
    private Vector3 v;
    private Vector3 v1;
    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            v = ispos.transform.localPosition;
            v1 = ispos.transform.localPosition;
        }
    }
}
