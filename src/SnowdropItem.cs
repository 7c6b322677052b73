/*
 * Moves a collectible drop. On enable it drifts up or down, and after a click it flies to the pos
 * target. Arriving adds 1 to the stored prop progress, and a SnowWall trigger hides it without
 * counting.
 */
using UnityEngine;

public class SnowdropItem : MonoBehaviour
{
    private void OnEnable()
    {
        ish1 = true;
        // Drops at or above local y 0 drift downward, and those below drift upward, toward the
        // centre line.
        if (transform.localPosition.y >= 0)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }
        // Empties both shared atlas lists once atlas holds more than 330 entries.
        if (ScreeningInfo.intance.atlas.Count > 330)
        {
            ScreeningInfo.intance.atlas.Clear();
            ScreeningInfo.intance.atlas1.Clear();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
       
    }
    public bool ish;
    public bool ish1;
    public GameObject pos;
    public float speed;
    public float speed1;
    // Update is called once per frame
    void Update()
    {
        if (ish1)
        {
            transform.Translate(direction * Vector3.up * Time.deltaTime * speed1);
        }
        if (ish)
        {
            transform.position = Vector3.MoveTowards(transform.position, pos.transform.position, speed * Time.deltaTime);
            // Only the vertical distance is tested, so the drop counts as arrived once its y is
            // within 1 unit of the target, whatever its x.
            if (transform.position.y >= pos.transform.position.y - 1f)
            {
                if (transform.position.y <= pos.transform.position.y + 1f)
                {
                    ish = false;
                    show();
                }
            }
        }
            
    }
    public int direction;
    public void SnowBtnClick()
    {
        ish1 = false;
        ish = true;
    }
    public void show()
    {
        ScreeningInfo.intance.PawpawIndex++;
        int num = StorageInfo.Instance.PropSliderFinc(1);
        // When the returned progress reaches 50, it calls PropSliderFinc(-50), grants the prop and
        // plays a sound. The label then shows the value returned by that call.
        if (num >= 50)
        {
            num = StorageInfo.Instance.PropSliderFinc(-50);
            UIManger.instance.GameUI.GetComponent<GameUI>().SnowProppos();
            UIManger.instance.atlas.GetComponent<AudioPlay>().isplayFinc(2);
        }
        UIManger.instance.GameUI.GetComponent<GameUI>().Snownumtext.text = num + string.Empty;
        gameObject.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "SnowWall")
        {
            gameObject.SetActive(false);
            ish = false;
        }
    }
}
