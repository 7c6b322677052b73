/*
 * Drives a level-start panel. It shows the level number and earned stars, lists the star
 * conditions from TextAssetInfo, sells max and time props for coins and starts the level for 5
 * stamina. UpdateTextColor runs on enable and every frame, so the stamina warning and price
 * colours track current stamina and coins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

    public class ColoeForwardInfo : MonoBehaviour
    {
        public Text CustomsPasstext;
        public GameObject StarGain;
        public Image[] Star;
        public Image Illimage;
        public Text IllustratedHandbookName;
        private int _guan;
        public Text maxtext;
        public Text timetext;
        public Text maxtextPrice;
        public Text timetextPrice;
        public GameObject tiliText;
        public Color normalColor; // 设置正常颜色
        public Color insufficientColor; // 设置不足颜色
        public Text Condition1;
        public Text Condition2;
        public Text Condition3;
        void Start()
        {

        }
    void OnEnable()
    {
       
        // Reads the prop counts (mode 0) on each enable, then sets the colours at once so the
        // first frame is already right.
        StorageInfo.Instance.PropFinc(0, "max");
        StorageInfo.Instance.PropFinc(0, "time");
        UpdateTextColor();
    }
    void UpdateTextColor()
    {
        // 判断体力
        if (StorageInfo.Instance.TiLiFinc(0) >= 5)
        {
            // The warning shows whenever stamina is below the 5 that a start costs.
            tiliText.SetActive(false);
        }
        else
        {
            tiliText.SetActive(true);
        }

        // 判断金额
        if (StorageInfo.Instance.CoinFinc(0) >= 15)
        {
            // Price colours follow the costs used below: 15 for max and 10 for time. For example,
            // 12 coins leave max marked insufficient and time normal.
            maxtextPrice.color = normalColor;
            timetextPrice.color = normalColor;
        }
        else if (StorageInfo.Instance.CoinFinc(0) < 10)
        {
            maxtextPrice.color = insufficientColor;
            timetextPrice.color = insufficientColor;
        }
        else if (StorageInfo.Instance.CoinFinc(0) >= 10 && StorageInfo.Instance.CoinFinc(0) < 15)
        {
            maxtextPrice.color = insufficientColor;
            timetextPrice.color = normalColor;
        }
    }

        // Update is called once per frame
        void Update()
        {
        UpdateTextColor();
        }
    /// <summary>
    /// Turns on only the first star icons; for example, star 2 shows Star[0] and Star[1]. It never
    /// hides any, so CloseBtnClick and the start button reset them.
    /// </summary>
    public void show(int guan,int star)
    {
        _guan = guan;
        CustomsPasstext.text = "第" + guan + "关";
        TextAssetInfo.instance.LevelStarFinc(_guan);
        for (int i = 0; i < Star.Length; i++)
        {
            if (i < star)
            {
                Star[i].gameObject.SetActive(true);
            }
        }
    }
    public void IllustratedHandbook()
    {
        StarGain.SetActive(true);
        TextAssetInfo.instance.LevelStarFinc(_guan);
        Condition1.text = TextAssetInfo.instance.LevelStarsingle1;
        Condition3.text = TextAssetInfo.instance.LevelStarsingle3;
        // The second condition may hold two parts split by a comma, which are shown on two lines;
        // any other count shows only the first part.
        string[] sone = TextAssetInfo.instance.LevelStarsingle2.Split(',');
        if (sone.Length == 2)
        {
            Condition2.text =sone[0] +'\n' + sone[1];
        }
        else
        {
            Condition2.text = sone[0];
        }
    }
    public void MakeABreakthroughBtnClick()
    {
        // Starting needs 5 stamina and takes it. Level 10 sets reset mode and any other level the
        // normal pattern. dianjiType is set even when stamina is short.
        if (StorageInfo.Instance.TiLiFinc(0)>=5)
        {
            StorageInfo.Instance.TiLiFinc(-5);
            Database.intance.CustomsPassPlus(_guan);
            if (_guan == 10)
            {
                EnumManger.intance.patternType= PatternType.reset;
            }
            else
            {
                EnumManger.intance.patternType = PatternType.pattern;
            }
            UIManger.instance.SnowfieldMapUI.GetComponent<SnowfieldMapUI>().Pattern();
            this.gameObject.SetActive(false);
            Anim.Instance.ish = true;
            for (int i = 0; i < Star.Length; i++)
            {
                Star[i].gameObject.SetActive(false);
            }
        }
        ScreeningInfo.intance.dianjiType = true;
    }
    public void CloseBtnClick()
    {
        this.gameObject.SetActive(false);
        UIManger.instance.player.SetActive(true);
        for (int i = 0; i < Star.Length; i++)
        {
            Star[i].gameObject.SetActive(false);
        }
    }
    public void IllustratedHandbookClose()
    {
        StarGain.SetActive(false);
        StarGain.gameObject.SetActive(false);
    }
    public void MaxBtnClick()
    {
        if (StorageInfo.Instance.CoinFinc(0)>=15)
        {
            StorageInfo.Instance.CoinFinc(-15);
            StorageInfo.Instance.PropFinc(1, "max");
        }

    }
    public void TimeBtnClick()
    {
        if (StorageInfo.Instance.CoinFinc(0) >= 10)
        {
            StorageInfo.Instance.CoinFinc(-10);
            StorageInfo.Instance.PropFinc(1, "time");
        }
    }
}
