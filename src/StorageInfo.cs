using UnityEngine;

/// <summary>
/// 玩家存档（PlayerPrefs）。每个 *Finc 把第一个参数加到存的值上并返回新值，传 0 就是读取。
/// </summary>
public class StorageInfo
{
    private static volatile StorageInfo instance;
    public static StorageInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StorageInfo();
            }
            return instance;
        }
    }

    public int Synopsis;  //看过的关卡剧情
    public Vector3 pos;   //地图初始位置

    private int AddInt(string key, int n, int defaultValue = 0)
    {
        int value = PlayerPrefs.GetInt(key, defaultValue) + n;
        PlayerPrefs.SetInt(key, value);
        return value;
    }

    private BeInCommonUse CommonUse()
    {
        return UIManger.instance.BeInCommonUse.GetComponent<BeInCommonUse>();
    }

    //金币
    public int CoinFinc(int n)
    {
        int coin = AddInt("Coin", n);
        CommonUse().Coin.text = coin + "";
        return coin;
    }

    //体力，满 50，新玩家满体力
    public int TiLiFinc(int n)
    {
        int tili = AddInt("TiLi", n, 50);
        CommonUse().TiLi.text = tili + "/50";
        CommonUse().UpdateTiLiSlider(tili);
        return tili;
    }

    //道具库存，kind 为 "max"（放大镜）或 "time"（加时）
    public int PropFinc(int n, string kind)
    {
        int num = AddInt(kind, n);
        GameUI g = UIManger.instance.GameUI.GetComponent<GameUI>();
        (kind == "max" ? g.maxtext : g.timetext).text = num + "";
        ColoeForwardInfo c = UIManger.instance.ColoeForwardInfo.GetComponent<ColoeForwardInfo>();
        (kind == "max" ? c.maxtext : c.timetext).text = num + "";
        return num;
    }

    //雪花进度条，满 50
    public int PropSliderFinc(int n)
    {
        int num = AddInt("PropSlider", n);
        UIManger.instance.GameUI.GetComponent<GameUI>().SnowSlid.fillAmount = num / 50f;
        return num;
    }

    //当前章节的剧情计数
    public int SynopsisWaiFinc(int n)
    {
        return AddInt(EnumManger.intance.sectionType + "SynopsisWai", n);
    }

    //看过的关卡剧情计数
    public int SynopsisFinc(int n)
    {
        return AddInt("Synopsis", n);
    }

    //图鉴：mode 0 返回数量；mode 1 把 name 存在键 "0","1",... 下，返回新数量
    public int TuJianFinc(int mode, string name)
    {
        int count = PlayerPrefs.GetInt("TuJian", 0);
        if (mode == 1)
        {
            PlayerPrefs.SetString(count + "", name);
            count++;
            PlayerPrefs.SetInt("TuJian", count);
        }
        return count;
    }

    //地图奖励领取，which 为 "1" 或 "2"
    public int MapFinc(int n, string which)
    {
        return AddInt(EnumManger.intance.sectionType + which, n);
    }

    //章节进度：已达到返回 -1，否则保存并返回 level
    public int CustomsPassFinc(int level)
    {
        string key = EnumManger.intance.sectionType + "CustomsPass";
        if (PlayerPrefs.GetInt(key, 0) >= level)
        {
            return -1;
        }
        PlayerPrefs.SetInt(key, level);
        return level;
    }

    //保存当前关卡的星星数
    public int XinFinc(int stars)
    {
        PlayerPrefs.SetInt(EnumManger.intance.sectionType + "CustomsPass" + CustomsPassInfo.intance.CustomsPass, stars);
        return stars;
    }
}
