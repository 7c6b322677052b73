/*
 * Scrolls this object horizontally while the first touch is held. Each frame it clamps local x to
 * ±355, compares the touch with where it began, and, when the drag is mostly horizontal, moves the
 * object at 2000 units per second toward the finger's side.
 */
using UnityEngine;
public class MoveMap : MonoBehaviour
{
    //开始触摸点
    private Vector3 startFingerPos;
    //触摸点
    private Vector3 nowFingerPos;
    //移动方向值
    private int backValue;
    //X,Y轴移动距离
    private float xMoveDistance;
    private float yMoveDistance;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (transform.localPosition.x > 355)
            {
                transform.localPosition = new Vector3(355, transform.localPosition.y, transform.localPosition.z);
            }
            else if (transform.localPosition.x < -355)
            {
                transform.localPosition = new Vector3(-355, transform.localPosition.y, transform.localPosition.z);
            }
            //开始触摸的像素坐标
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startFingerPos = Input.GetTouch(0).position;
            }
            nowFingerPos = Input.GetTouch(0).position;
            //触摸结束或取消时重置开始触摸点
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                // On lift or cancel the start point catches up and the frame returns, so no move
                // happens on that frame.
                startFingerPos = nowFingerPos;
                return;
            }
            //如果开始触摸的点和移动手指位置不一样说明移动了
            if (startFingerPos != nowFingerPos)
            {
                //计算X轴移动距离
                xMoveDistance = Mathf.Abs(nowFingerPos.x - startFingerPos.x);
                //计算Y轴移动距离
                yMoveDistance = Mathf.Abs(nowFingerPos.y - startFingerPos.y);
                //哪个值大取得哪个
                if (xMoveDistance > yMoveDistance)
                {
                    //横向
                    if ((nowFingerPos.x - startFingerPos.x) > 0)
                    {
                        //右
                        backValue = -1;
                    }
                    else
                    {
                        //左
                        backValue = 1;
                    }
                }
                else
                {
                    //纵向
                    if ((nowFingerPos.y - startFingerPos.y) > 0)
                    {
                        //上
                        backValue = 2;
                    }
                    else
                    {
                        //下
                        backValue = -2;
                    }
                }
                // Only horizontal results move the map, in the finger's direction: a swipe right
                // gives -1 and a Translate to the right, while the vertical values 2 and -2 are
                // ignored. The start point stays fixed while the finger is down, so the map keeps
                // moving at 2000 units/s (about 33 per frame at 60 fps) even when the finger rests
                // away from its start.
                if (backValue == -1)
                {
                    transform.Translate(Vector3.right * Time.deltaTime * 2000);

                }
                else
                    if (backValue == 1)
                {
                    transform.Translate(Vector3.left * Time.deltaTime * 2000);
                }

            }
        }
    }
}
