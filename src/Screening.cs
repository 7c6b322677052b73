/*
 * Registers this screen's object groups and Image groups with ScreeningInfo, then passes control
 * on. show appends every left entry ahead of every right entry in the combined arr and arrCorrect
 * lists, and also fills the per-side lists. It then calls ScreeningInfo.show,
 * DrainTime.timetypeclick and ScreeningInfo.PosLeftRight in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screening : MonoBehaviour
{
    public Vector3 Right = new Vector3(320, 0, 0);
    public Vector3 Left = new Vector3(-320, 0, 0);
    public Vector3 Right1 = new Vector3(950, 0, 0);
    public Vector3 Left1 = new Vector3(-950, 0, 0);
    public float speed = 1;
    bool ishpos = true;
    public bool ishpos1;
    public GameObject[] Leftarr;
    public GameObject[] Rightarr;
    public GameObject[] arr;
    public GameObject LeftImage;
    public GameObject RightImage;
    public Image[] LeftarrCorrect;
    public Image[] RightarrCorrect;

    void OnEnable()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show()
    {
        // Find needs the exact child names LeftImage and RightImage.
        LeftImage = transform.Find("LeftImage").gameObject;
        RightImage = transform.Find("RightImage").gameObject;

        for (int i = 0; i < Leftarr.Length; i++)
        {
            // Starting from empty lists, three left and two right objects land in arr at 0–2 and
            // 3–4. Nothing here empties the lists, so a second call appends every entry again.
            ScreeningInfo.intance.arr.Add(Leftarr[i]);
            ScreeningInfo.intance.Leftarr.Add(Leftarr[i]);
        }
        for (int i = 0; i < Rightarr.Length; i++)
        {
            ScreeningInfo.intance.Rightarr.Add(Rightarr[i]);
            ScreeningInfo.intance.arr.Add(Rightarr[i]);
        }
        for (int i = 0; i < LeftarrCorrect.Length; i++)
        {
            ScreeningInfo.intance.arrCorrect.Add(LeftarrCorrect[i]);
            ScreeningInfo.intance.LeftarrCorrect.Add(LeftarrCorrect[i]);
        }
        for (int i = 0; i < RightarrCorrect.Length; i++)
        {
            ScreeningInfo.intance.arrCorrect.Add(RightarrCorrect[i]);
            ScreeningInfo.intance.RightCorrect.Add(RightarrCorrect[i]);
        }
        ScreeningInfo.intance.show();
        DrainTime.instance.timetypeclick();

        ScreeningInfo.intance.PosLeftRight();
    }
}
