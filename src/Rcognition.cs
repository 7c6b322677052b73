/*
 * Judges taps on a two-picture find-the-difference board. Update runs only while
 * ScreeningInfo.intance.input is set. It raycasts the UI under the pointer, picks a side from the
 * horizontal screen offset, converts the point into that picture's local space and hands it, with
 * the top hit's name, to mouseClick. mouseClick and its helpers compare that name, or the point
 * against object rectangles, with the name and object lists in ScreeningInfo, and end in
 * Mistaketrue or Correcttrue. Correcttrue records the find in ScreeningInfo so later taps on it
 * are ignored, then shows check marks, an effect and a delayed snow prop.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Rcognition : MonoBehaviour
{
    public Canvas can;
    public Camera camera;
    /// <summary>
    /// Set in Awake; ScreeningInfo.DifferentNum reaches mouseClick through it, so it is null until
    /// this component has woken.
    /// </summary>
    public static Rcognition instance;
    /// <summary>
    /// Screen position of the most recent press, stored on each click in Update.
    /// </summary>
    public Vector2 mospos;
    /// <summary>
    /// Reused for every raycast; Update reads results[0] as the topmost UI hit after
    /// OnePointColliderObject fills it.
    /// </summary>
    public List<RaycastResult> results = new List<RaycastResult>();
    /// <summary>
    /// left and right are the two picture roots; a click is converted into the local space of
    /// whichever one matches its side.
    /// </summary>
    public GameObject left;
    public GameObject right;
    /// <summary>
    /// red follows clicks on the left picture and red1 clicks on the right, both placed at the
    /// picture-local point.
    /// </summary>
    public GameObject red;
    public GameObject red1;

    /// <summary>
    /// t1 to t3 receive readouts of the click point and of the matched rectangle and its bounds.
    /// </summary>
    public Text t1;
    public Text t2;
    public Text t3;
    public Text t;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
    }
    #region 射线
    /// <summary>
    /// Raycasts all UI under the mouse into results and returns the first hit's object, or null
    /// when nothing is hit; Update ignores the return value and reads results directly.
    /// </summary>
    public GameObject OnePointColliderObject()
    {
        PointerEventData ped = new PointerEventData(EventSystem.current);
            ped.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            EventSystem.current.RaycastAll(ped, results);
            if (results.Count > 0)
            {
                return results[0].gameObject;
            }
        return null;
       
    }
    #endregion
    /// <summary>
    /// corretbool and corretbool1 each run a one-second fill animation in Update on a pair of
    /// images, and the timer goes back to 0 once it reaches 1.
    /// </summary>
    private bool corretbool;
    private float correttimr;
    private bool corretbool1;
    private float correttimr1;


    private int Mistakeindex = 1;
    private int Correctindex = 1;
    private Image Image;
    private Image Image1;
    private Image Image2;
    private Image Image3;
    private GameObject ima;
    /// <summary>
    /// A press runs the raycast and judging path once, and the fill animations then advance every
    /// frame after it.
    /// </summary>
    void Update()
    {

        if (ScreeningInfo.intance.input)
        {
            if (Input.GetMouseButtonDown(0))
            {

                // Inside the mouse-down branch this condition is already true, so the raycast runs
                // on every press.
                if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
                {
                    OnePointColliderObject();
                }
                mospos = Input.mousePosition;

                // Offset of the click from the screen centre, moved 40 pixels right, so the
                // left/right split sits 40 pixels left of centre. On a 1920-wide screen, a click
                // at x = 940 gives 940 - 960 + 40 = 20, which counts as the right picture.
                float mouseScreenX = Input.mousePosition.x - Screen.width / 2f + 40;

                float mouseScreenY = Input.mousePosition.y - Screen.height / 2f;

                var mselocal = new Vector2(mouseScreenX, mouseScreenY); //此坐标为主摄像机画面范围里的像素坐标
                Vector2 canvasPos;
                Vector2 picturePos;
                // canvasPos is the click in canvas-local space. Miss and hit markers are placed
                // with it, not with the picture-local point.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(can.transform as RectTransform, Input.mousePosition, can.worldCamera, out canvasPos);

                // An x of exactly 0 takes the left branch here, but mouseClick acts only on x
                // above or below 0, so such a click is not judged.
                if (mselocal.x > 0)
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(right.transform as RectTransform, Input.mousePosition, can.worldCamera, out picturePos);
                    red1.transform.localPosition = picturePos;
                }
                else
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(left.transform as RectTransform, Input.mousePosition, can.worldCamera, out picturePos);
                    red.transform.localPosition = picturePos;
                }
                t1.text = "点击位置坐标：" + picturePos; 
                // pos is in the clicked picture's local space, the space the rectangle tests
                // compare against each object's localPosition.
                Vector2 pos = picturePos;

                if (results.Count > 0)
                {
                    // A top hit tagged Prop ends Update for this frame, before judging and before
                    // the fill animations advance.
                    if (results[0].gameObject.tag == "Prop")
                    {
                        return;
                    }
               
                    // The top hit's name steers mouseClick: an object name is judged by name, a
                    // picture background name by position.
                    mouseClick(pos, results[0].gameObject.name, mselocal, canvasPos);

                }



            }

            //-------------------------------------------成功
            if (corretbool)
            {
                correttimr += Time.deltaTime;
                Image.fillAmount = correttimr;
                Image1.fillAmount = correttimr;
                if (correttimr >= 1)
                {
                    corretbool = false;
                    correttimr = 0;
                }
            }
            if (corretbool1)
            {
                correttimr1 += Time.deltaTime;
                Image2.fillAmount = correttimr1;
                Image3.fillAmount = correttimr1;
                if (correttimr1 >= 1)
                {
                    corretbool1 = false;
                    correttimr1 = 0;
                }
            }
            //--------------------------------
        }
    }


    /// <summary>
    /// Judges a right-side name: a name also in LeftarrName counts as a miss, any other as a find.
    /// </summary>
    private void posimage(Vector2 pos, string name, Vector2 input,Vector2 canvasPos)
    {

        if (ScreeningInfo.intance.LeftarrName.Contains(name))
        {
            Mistaketrue(pos, input, canvasPos);
           
        }
        else
        {
            Correcttrue(pos, name,input,canvasPos);
        }
    }

    /// <summary>
    /// Mirror of posimage for the left side: a name also in RightarrName is a miss, any other is a
    /// find.
    /// </summary>
    private void posimageleft(Vector2 pos, string name, Vector2 input, Vector2 canvasPos)
    {

        if (ScreeningInfo.intance.RightarrName.Contains(name))
        {
            Mistaketrue(pos, input, canvasPos);

        }
        else
        {
            Correcttrue(pos, name, input, canvasPos);
        }
    }

    /// <summary>
    /// 错误判断
    /// </summary>
    private void posimagebg(Vector2 pos, string name, Vector2 input, Vector2 canvasPos)
    {

        // Tests a right-picture point against the left-side object rectangles. nul counts the
        // rectangles that miss, and only when every one misses is it a mistake; with an empty
        // Leftarr neither outcome happens.
        int nul = 0;
        for (int i = 0; i < ScreeningInfo.intance.Leftarr.Count; i++)
        {
            float finWidth = ScreeningInfo.intance.Leftarr[i].GetComponent<RectTransform>().rect.width / 2;
            float finHeigth = ScreeningInfo.intance.Leftarr[i].GetComponent<RectTransform>().rect.height / 2;
            Vector2 arrpos = ScreeningInfo.intance.Leftarr[i].transform.localPosition;
            //查找点击ui坐标范围内的ui图片的坐标信息
            if (pos.x >= (arrpos.x - finWidth) && pos.x <= (arrpos.x + finWidth) && pos.y >= (arrpos.y - finHeigth) && pos.y <= (arrpos.y + finHeigth))
            {
                t2.text = "找出的图片位置：" + arrpos + "它的高度：" + finWidth + "它的宽度：" + finHeigth;
                t3.text = "点击需在这个范围区间:" + "(" + (arrpos.x - finWidth) + "," + (arrpos.x + finWidth) + ")" + "(" + (arrpos.y - finHeigth) + "," + (arrpos.y + finHeigth) + ")";
                // A rectangle whose object is already found ends the check silently, with no miss
                // recorded.
                if (ScreeningInfo.intance.Cirle.Contains(ScreeningInfo.intance.Leftarr[i].name))
                {
                    return;
                }
                // No return follows, so every left object whose rectangle holds the point is
                // credited, unlike posimagebglift, which stops at the first.
                Correcttrue(pos, ScreeningInfo.intance.Leftarr[i].name, input, canvasPos);
            }
            else
            {
                nul++;
                if (nul == ScreeningInfo.intance.Leftarr.Count)
                {
                    Mistaketrue(pos, input, canvasPos);
                }
            }


        }


    }

    /// <summary>
    /// Left-picture counterpart of posimagebg: it tests the point against the Rightarr rectangles
    /// and stops at the first object it credits.
    /// </summary>
    private void posimagebglift(Vector2 pos, string name, Vector2 input, Vector2 canvasPos)
    {

        int nul = 0;
        for (int i = 0; i < ScreeningInfo.intance.Rightarr.Count; i++)
        {
            float finWidth = ScreeningInfo.intance.Rightarr[i].GetComponent<RectTransform>().rect.width / 2;
            float finHeigth = ScreeningInfo.intance.Rightarr[i].GetComponent<RectTransform>().rect.height / 2;
            Vector2 arrpos = ScreeningInfo.intance.Rightarr[i].transform.localPosition;
            if (pos.x >= (arrpos.x - finWidth) && pos.x <= (arrpos.x + finWidth) && pos.y >= (arrpos.y - finHeigth) && pos.y <= (arrpos.y + finHeigth))
            {
                t2.text = "找出的图片位置：" + arrpos + "它的高度：" + finWidth + "它的宽度：" + finHeigth;
                t3.text = "点击需在这个范围区间:" + "(" + (arrpos.x - finWidth) + "," + (arrpos.x + finWidth) + ")" + "(" + (arrpos.y - finHeigth) + "," + (arrpos.y + finHeigth) + ")";
                if (ScreeningInfo.intance.Cirle.Contains(ScreeningInfo.intance.Rightarr[i].name))
                {
                    return;
                }
                Correcttrue(pos, ScreeningInfo.intance.Rightarr[i].name, input, canvasPos);
                return;
               
            }
            else
            {
                nul++;
                if (nul == ScreeningInfo.intance.Rightarr.Count)
                {
                    Mistaketrue(pos, input, canvasPos);
                }
            }

        }
    }
    /// <summary>
    /// 鼠标点击
    /// </summary>
    public void mouseClick(Vector2 pos, string name,Vector2 input, Vector2 canvasPos)
    {
        // Names already found are in Cirle, so repeat taps on them do nothing.
        if (ScreeningInfo.intance.Cirle.Contains(name))
        {
            return;
        }

        // Only the sign of input.x is used: positive means the right picture, negative the left.
        // ScreeningInfo.DifferentNum passes (100,100) or (-100,100) just to choose a side.
        if (input.x > 0)
        {
            if (ScreeningInfo.intance.RightarrName.Contains(name))
            {
                posimage(pos, name, input, canvasPos);
            }
            else
            {
                // A tap on the right picture's background is resolved by position, first against
                // the right objects and then, if none holds it, against the left objects through
                // posimagebg.
                if (name == "RightImage")
                {
                    int nul = 0;
                    for (int i = 0; i < ScreeningInfo.intance.Rightarr.Count; i++)
                    {
                        float finWidth = ScreeningInfo.intance.Rightarr[i].GetComponent<RectTransform>().rect.width / 2;
                        float finHeigth = ScreeningInfo.intance.Rightarr[i].GetComponent<RectTransform>().rect.height / 2;
                        Vector2 arrpos = ScreeningInfo.intance.Rightarr[i].transform.localPosition;
                        // Putting arrpos within half the size of pos is the same as putting pos
                        // within the object's rectangle. Example: arrpos (50,20), size 40x30, pos
                        // (60,30) gives 10 <= 20 and 10 <= 15, a hit.
                        if (arrpos.x >= (pos.x - finWidth) && arrpos.x <= (pos.x + finWidth) && arrpos.y >= (pos.y - finHeigth) && arrpos.y <= (pos.y + finHeigth))
                        {
                            if (ScreeningInfo.intance.Cirle.Contains(ScreeningInfo.intance.Rightarr[i].name))
                            {
                                return;
                            }
                            posimage(pos, ScreeningInfo.intance.Rightarr[i].name, input, canvasPos);
                            break;
                        }
                        else
                        {
                            // nul reaches the count only when every right object misses; an empty
                            // Rightarr skips the loop and the tap is ignored.
                            nul++;
                            if (nul == ScreeningInfo.intance.Rightarr.Count)
                            {
                                posimagebg(pos, name, input, canvasPos);
                            }
                        }
                    }
                }
            }
        }
        else if (input.x < 0)
        {
            if (ScreeningInfo.intance.LeftarrName.Contains(name))
            {
                posimageleft(pos, name, input, canvasPos);
            }
            else
            {
                // Left background taps mirror the right branch and fall back to the right-object
                // rectangles through posimagebglift.
                if (name == "LeftImage")
                {
                    int nul = 0;
                    for (int i = 0; i < ScreeningInfo.intance.Leftarr.Count; i++)
                    {
                        float finWidth = ScreeningInfo.intance.Leftarr[i].GetComponent<RectTransform>().rect.width / 2;
                        float finHeigth = ScreeningInfo.intance.Leftarr[i].GetComponent<RectTransform>().rect.height / 2;
                        Vector2 arrpos = ScreeningInfo.intance.Leftarr[i].transform.localPosition;
                        if (pos.x >= (arrpos.x - finWidth) && pos.x <= (arrpos.x + finWidth) && pos.y >= (arrpos.y - finHeigth) && pos.y <= (arrpos.y + finHeigth))
                        {
                            if (ScreeningInfo.intance.Cirle.Contains(ScreeningInfo.intance.Leftarr[i].name))
                            {
                                return;
                            }
                            posimageleft(pos, ScreeningInfo.intance.Leftarr[i].name, input, canvasPos);
                            break;
                        }
                        else
                        {
                            nul++;
                            if (nul == ScreeningInfo.intance.Leftarr.Count)
                            {
                                posimagebglift(pos, name, input, canvasPos);
                            }
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// 错误封装
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="input"></param>
    public void Mistaketrue(Vector2 pos, Vector2 input, Vector2 canvasPos)
    {
        if (input.x > 0)
        {
            // pos is shifted here but not used after this, because the marker is placed with
            // canvasPos.
            pos = new Vector2(pos.x + 237.4f, pos.y - 55.3f);
        }
        if (input.x < 0)
        {
            pos = new Vector2(pos.x - 323.6f, pos.y - 55.3f);
        }
        // MistakenIndex counts misses for the level and is reset by ScreeningInfo.guanInfo. The
        // circle marker is placed with canvasPos, which for hint clicks is the object's
        // localPosition.
        ScreeningInfo.intance.MistakenIndex++;
        UIManger.instance.circleAnim.transform.localPosition = canvasPos;
        UIManger.instance.circleAnim.SetActive(true);
        DrainTime.instance.TimeCalculate();
    }
    /// <summary>
    /// 正确封装
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="name"></param>
    /// <param name="input"></param>
    private void Correcttrue(Vector2 pos, string name, Vector2 input, Vector2 canvasPos)
    {   
        // Adding the name to Cirle makes mouseClick ignore it from now on, and adding it to
        // ImageName takes it out of the hint candidates in ScreeningInfo.DifferentNum.
        ScreeningInfo.intance.ImageName.Add(name);
        ScreeningInfo.intance.Cirle.Add(name);
        // Turns on the first image with this name in each correct-mark list; a name found in
        // neither list shows no mark.
        for (int i = 0; i < ScreeningInfo.intance.RightCorrect.Count; i++)
        {
            if (ScreeningInfo.intance.RightCorrect[i].name == name)
            {
                ScreeningInfo.intance.RightCorrect[i].gameObject.SetActive(true);
                break;
            }
        }
        for (int i = 0; i < ScreeningInfo.intance.LeftarrCorrect.Count; i++)
        {
            if (ScreeningInfo.intance.LeftarrCorrect[i].name == name)
            {
                ScreeningInfo.intance.LeftarrCorrect[i].gameObject.SetActive(true);
                break;
            }
        }

        Database.intance.DatabaseNUM();
        // Shifts pos by a side-specific offset before the effect and the snow prop use it: a
        // right-side find at (10, 20) becomes (247.4, -35.3).
        if (input.x > 0)
        {
            pos = new Vector2(pos.x + 237.4f, pos.y - 55.3f);
        }
        if (input.x < 0)
        {
            pos = new Vector2(pos.x - 323.6f, pos.y - 55.3f);
        }
        //特效下标循环
        if (ScreeningInfo.intance.xin >= 5)
        {
            ScreeningInfo.intance.xin = 0;
        }

        UIManger.instance.SpecialEffects.GetComponent<SpecialEffects>().FindOutpos(pos, ScreeningInfo.intance.xin);

        ScreeningInfo.intance.xin++;
    
        // The snow prop appears 0.3 seconds later at the same shifted point.
        StartCoroutine(DelaySnowPropShow(0.3f, pos));
        if (EnumManger.intance.patternType == PatternType.reset)
        {
            DrainTime.instance.TimePattern();
        }
        UIManger.instance.atlas.GetComponent<AudioPlay>().isplayFinc(1);
    }

    /// <summary>
    /// After the wait, activates the first inactive SnowProp at pos, with z 0 from the Vector2; if
    /// all of them are active, nothing is shown.
    /// </summary>
    public IEnumerator DelaySnowPropShow(float time, Vector3 pos)
    {
        yield return new WaitForSeconds(time);
        GameObject[] go = UIManger.instance.GameUI.GetComponent<GameUI>().SnowProp;
        for (int i = 0; i < go.Length; i++)
        {
            if (go[i].activeSelf == false)
            {
                go[i].transform.localPosition = pos;
                go[i].SetActive(true);
                break;
            }
        }
    }

}
