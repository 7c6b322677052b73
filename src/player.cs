/*
 * Moves the player token across a chapter map using rows from a text asset. Each row splits on '|'
 * into three rotation angles followed by x, y and z. Chapters take blocks of ten rows, starting at
 * offsets 0, 10, 20, 30 and 40 for Snow, Ocean, Jungle, Desert and City. postextFinc picks the
 * target row and starts a walk that Update finishes. Update then applies the row's rotation and
 * calls SnowfieldMapUI.show. posFinc places the token at once, and ReSetPlayerPosition sets it
 * beside the saved level marker.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    public GameObject tra;
    public Animator ani;
    public bool ish;
    public TextAsset postext;
    Vector3 v;
    Vector3 v1;
    public float speed = 100;
    public GameObject MapBg;
    bool ish2;
    public Vector3 playerLastPos;
    int index;
    Vector3 mappos = new Vector3(-200,0,0);
    string[] single;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
       
        if (ish)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, v, speed * Time.deltaTime);
            // Exact equality is reliable because MoveTowards returns the target itself once the
            // remaining distance fits within one step.
            if (transform.localPosition == v)
            {
                ani.SetBool("walk", false);
                ish = false;
                UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().show(CustomsPassInfo.intance.CustomsPass,tra);
                // single still holds the row chosen by the last postextFinc call, so the rotation
                // is applied only on arrival.
                transform.rotation = Quaternion.Euler(new Vector3(float.Parse(single[0]), float.Parse(single[1]), float.Parse(single[2])));
            }
        }
        if (ish2)
        {
            MapBg.transform.localPosition = Vector3.MoveTowards(MapBg.transform.localPosition, mappos, speed * Time.deltaTime);
            if (MapBg.transform.localPosition == mappos)
            {
                ish2 = false;
            }
        }
    }
    public void ishfinc()
    {
        
        index++;
        // The move always targets the row for the current chapter progress, CustomsPass.
        postextFinc(CustomsPassInfo.intance.CustomsPass);
    }
    /// <summary>
    /// 针对位置信息进行计算
    /// </summary>
    /// <param name="guan">（CustomsPassInfo.intance.CustomsPass）主关卡进度</param>
    public void postextFinc(int guan)
    {
        print("玩家移动。第" + guan);
        // A guan of 10 returns before any row is read, so the token stays where it is.
        if (guan == 10) { return; }
        string value = postext.ToString();
        string[] rows = value.Split('\n');
        
        if (EnumManger.intance.sectionType == SectionType.SnowMap)
        {

            single = rows[guan].Split('|');
        }
        else if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            // The chapter offset picks the row, e.g. Ocean level 3 reads rows[13].
            single = rows[10 + guan].Split('|');
        }
        else if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            single = rows[20 + guan].Split('|');
        }
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            single = rows[30 + guan].Split('|');
        }
        else if (EnumManger.intance.sectionType == SectionType.CityMap)
        {
            single = rows[40 + guan].Split('|');
        }
        // The key is the enum name plus CustomsPass, e.g. SnowMapCustomsPass, which is the same
        // key ReSetPlayerPosition reads.
        string key = EnumManger.intance.sectionType + "CustomsPass";
        int n = PlayerPrefs.GetInt(key, 0);
        // The token walks only when guan is at least the saved progress minus 1. With a saved
        // value of 4, guan 3 or more walks and lower values leave it in place.
        if (guan >= n - 1)
        {
            ani.SetBool("walk", true);
            v = new Vector3(float.Parse(single[3]), float.Parse(single[4]), float.Parse(single[5]));
            ish = true;
        }
    }
    /// <summary>
    /// 第一次关卡 游戏加载的时候
    /// </summary>
    /// <param name="guan"></param>
    /// 
    public void posFinc(int guan)
    {
        print("位置计算执行");
        // A negative guan returns. Otherwise guan is used as a raw row index, with no chapter
        // offset added.
        if (guan < 0) 
        { 
            return; }
        string value = postext.ToString();
        string[] rows = value.Split('\n');
       
        single = rows[guan].Split('|');
        transform.localPosition = new Vector3(float.Parse(single[3]), float.Parse(single[4]), float.Parse(single[5]));
        transform.rotation = Quaternion.Euler(new Vector3(float.Parse(single[0]), float.Parse(single[1]), float.Parse(single[2])));
    }
    public void ReSetPlayerPosition(GameObject[] SnowCustomsPass)
    { 
        Debug.Log("关卡长度：" + SnowCustomsPass.Length); 
        // Stored progress is one-based, so subtracting 1 gives the array index; with no progress the
        // token stays at the region's start that Starxian set.
        int customspassIndex = PlayerPrefs.GetInt(EnumManger.intance.sectionType.ToString() + "CustomsPass", 0)-1;
        Debug.Log("关卡：" + customspassIndex);
        if (customspassIndex < 0) { return; }
        // Places the token 381 units left of the marker's anchored position, keeping its y, at z
        // -20.
        float posX = SnowCustomsPass[customspassIndex].GetComponent<RectTransform>().anchoredPosition3D.x-381f;
        float posY = SnowCustomsPass[customspassIndex].GetComponent<RectTransform>().anchoredPosition3D.y;
        Debug.Log("posX：" + posX+"   posY:" +posY);
        this.transform.localPosition = new Vector3(posX, posY, -20);
        Debug.Log("玩家位置：" + this.transform.localPosition);
    }
}
