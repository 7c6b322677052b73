using System.Globalization;
using UnityEngine;

/// <summary>
/// 读取配置表（字段用 '|' 分隔，行用 '\n' 分隔）。章节下标 = (int)sectionType，每章 10 行。
/// </summary>
public class TextAssetInfo : MonoBehaviour
{
    public static TextAssetInfo instance;
    public TextAsset LevelStar;  //text1|text2|text3|c1|c2|c3|c4|c5
    public TextAsset TuJian;     //themeKey|level|picture|intro
    public TextAsset Pos;        //x|y
    public TextAsset JLPos;      //theme|x1|y1|x2|y2|level1|level2
    public TextAsset PlayerPos;  //rx|ry|rz|x|y|z

    //当前关卡的星星条件
    public string LevelStarsingle1, LevelStarsingle2, LevelStarsingle3;
    public float Condition1;  //允许犯错次数
    public float Condition2;  //关卡限时（秒）
    public float Condition3;  //子关卡限时（秒）
    public float Condition4;  //收集数量
    public float Condition5;  //放大镜次数

    private void Awake()
    {
        instance = this;
    }

    private string[] Rows(TextAsset table)
    {
        return table.text.Split('\n');
    }

    private string[] Row(TextAsset table, int i)
    {
        string[] rows = Rows(table);
        if (i < 0 || i >= rows.Length)
        {
            return null;
        }
        return rows[i].Trim('\r').Split('|');
    }

    private float F(string s)
    {
        return float.Parse(s.Trim(), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 读取当前章节第 level 关（1..10）的星星条件
    /// </summary>
    public void LevelStarFinc(int level)
    {
        string[] single = Row(LevelStar, 10 * (int)EnumManger.intance.sectionType + level - 1);
        if (single == null || single.Length < 8)
        {
            LevelStarColose();
            return;
        }
        LevelStarsingle1 = single[0];
        LevelStarsingle2 = single[1];
        LevelStarsingle3 = single[2];
        Condition1 = F(single[3]);
        Condition2 = F(single[4]);
        Condition3 = F(single[5]);
        Condition4 = F(single[6]);
        Condition5 = F(single[7]);
    }

    public void LevelStarColose()
    {
        LevelStarsingle1 = LevelStarsingle2 = LevelStarsingle3 = string.Empty;
        Condition1 = Condition2 = Condition3 = Condition4 = Condition5 = 0;
    }

    /// <summary>
    /// key 为主题 "1".."5" 时取该主题第 index 行；否则 key 是图片名，取那张图片的行
    /// </summary>
    public void tujianFinc(string key, ref string intro, ref string level, ref string icon, int index)
    {
        bool theme = key == "1" || key == "2" || key == "3" || key == "4" || key == "5";
        int n = 0;
        foreach (string row in Rows(TuJian))
        {
            string[] single = row.Trim('\r').Split(new char[] { '|' }, 4);
            if (single.Length < 4)
            {
                continue;
            }
            if (theme)
            {
                if (single[0] != key || n++ != index)
                {
                    continue;
                }
            }
            else if (single[2] != key)
            {
                continue;
            }
            intro = single[3];
            level = single[1].Trim();
            icon = single[2];
            return;
        }
    }

    //关卡按钮位置
    public void PosFinc(int i, ref float x, ref float y)
    {
        string[] single = Row(Pos, i);
        if (single == null || single.Length < 2)
        {
            return;
        }
        x = F(single[0]);
        y = F(single[1]);
    }

    //地图上角色的位置和旋转
    public void playerPosFinc(int i, ref float posX, ref float posY, ref float rotationX, ref float rotationY, ref float rotationZ)
    {
        string[] single = Row(PlayerPos, i);
        if (single == null || single.Length < 5)
        {
            return;
        }
        rotationX = F(single[0]);
        rotationY = F(single[1]);
        rotationZ = F(single[2]);
        posX = F(single[3]);
        posY = F(single[4]);
    }

    //地图上两个奖励的位置和解锁关卡，n 未使用
    public void JLPosFinc(string theme, int n, ref Vector2 pos1, ref Vector2 pos2, ref int level1, ref int level2)
    {
        foreach (string row in Rows(JLPos))
        {
            string[] single = row.Trim('\r').Split('|');
            if (single.Length < 7 || single[0].Trim() != theme)
            {
                continue;
            }
            pos1 = new Vector2(F(single[1]), F(single[2]));
            pos2 = new Vector2(F(single[3]), F(single[4]));
            level1 = int.Parse(single[5].Trim());
            level2 = int.Parse(single[6].Trim());
            return;
        }
    }
}
