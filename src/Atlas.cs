/*
 * Lays out one level's picture set from EnumManger's current section. show picks that section's
 * TextAsset and resource paths, appends every row's fields 2 and 3 to ScreeningInfo's atlas and
 * atlas1 lists as x and y, and puts one background sprite into both UIManger side images. It then
 * places each loaded sprite twice, in two groups of ScreeningInfo.arr slots, and moves the
 * matching LeftarrCorrect and RightCorrect objects to the same spots. It also sets EnumManger's
 * shared customsPassType, so later readers of EnumManger see the mode chosen here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Atlas : MonoBehaviour
{
    /// <summary>
    /// Data rows for the SnowMap section; the four assets below serve the other sections in the
    /// same way.
    /// </summary>
    public TextAsset text;
    public TextAsset Ocean;
    public TextAsset Jungle;
    public TextAsset Desert;
    public TextAsset City;
    /// <summary>
    /// Holds the fields of the row being parsed, reused for every row of every call.
    /// </summary>
    private string[] single;

    private void Start()
    {
    }

    private void Update()
    {
    }




    public void show(int n, int CustomsPass)
    {
        // Levels above 10 are clamped to 10, so every level from 10 up selects Boss.
        if (CustomsPass>=11)
        {
            CustomsPass = 10;
        }

        if (CustomsPass == 10)
        {
            
            EnumManger.intance.customsPassType = CustomsPassType.Boss;
            
        }
        else
        {
            EnumManger.intance.customsPassType = CustomsPassType.common;
        }

        // Each level adds three to n. n = 2 at level 4 becomes 2 + 3 * 3 = 11, so SnowMap loads
        // Snow/11 with background Snow/_11. n = 5 at level 1 stays 5, giving Snow/05 and Snow/5.
        n+=(CustomsPass-1)*3;
        string txt = null;
        string[] rows;
        string imagename = null, backgroundName = null;
        
        if (EnumManger.intance.sectionType == SectionType.SnowMap)
        {
            txt = text.ToString();
            if (n >= 10)
            {
                imagename = "Snow/" + n;
                backgroundName = "Snow/_" + n;

            }
            else
            {
                imagename = "Snow/0" + n;
                backgroundName = "Snow/" + n;
            }
        }
        else if (EnumManger.intance.sectionType == SectionType.Ocean)
        {
            txt = Ocean.ToString();
            if (n >= 10)
            {
                imagename = "Ocean/" + n;
                backgroundName = "Ocean/b_" + n;

            }
            else
            {
                imagename = "Ocean/0" + n;
                backgroundName = "Ocean/b" + n;
            }
        }
        else if (EnumManger.intance.sectionType == SectionType.JungleMap)
        {
            txt = Jungle.ToString();
            if (n >= 10)
            {
                imagename = "Jungle/" + n;
                backgroundName = "Jungle/c_" + n;

            }
            else
            {
                imagename = "Jungle/0" + n;
                backgroundName = "Jungle/c" + n;
            }
        }
        else if (EnumManger.intance.sectionType == SectionType.DesertMap)
        {
            txt = Desert.ToString();
            if (n >= 10)
            {
                imagename = "Desert/" + n;
                backgroundName = "Desert/d_" + n;

            }
            else
            {
                imagename = "Desert/0" + n;
                backgroundName = "Desert/d" + n;
            }
        }
        else if (EnumManger.intance.sectionType == SectionType.CityMap)
        {
            txt = City.ToString();
            if (n >= 10)
            {
                imagename = "City/" + n;
                backgroundName = "City/e_" + n;

            }
            else
            {
                imagename = "City/0" + n;
                backgroundName = "City/e" + n;
            }
        }


        // Every row, including any empty one after a final newline, needs at least four '|' fields
        // with numbers in fields 2 and 3, or indexing or float.Parse throws. txt is still null
        // here if the section matched no branch above.
        rows = txt.Split('\n');
        for (int i = 0; i < rows.Length; i++)
        {
            single = rows[i].Split('|');

            // Rows are appended, so row k of the asset lands at atlas[k] only if the lists start
            // out empty.
            ScreeningInfo.intance.atlas.Add(float.Parse(single[2]));
            ScreeningInfo.intance.atlas1.Add(float.Parse(single[3]));


        }

        



        Sprite sprite = Resources.Load(backgroundName, typeof(Sprite)) as Sprite;
        UIManger.instance.LeftImage.sprite = Instantiate(sprite);
        UIManger.instance.RightImage.sprite = Instantiate(sprite);




        UnityEngine.Object[] watermarks = Resources.LoadAll(imagename, typeof(Sprite));
        for (int i = 0; i < watermarks.Length; i++)
        {
            Image image = ScreeningInfo.intance.arr[i].GetComponent<Image>();

            image.sprite = Instantiate(watermarks[i]) as Sprite;

            image.SetNativeSize();
            // Picture n uses a block of ten rows starting at 10 * (n - 1); for n = 11, sprite i
            // takes row 100 + i.
            image.gameObject.transform.localPosition = new Vector3(ScreeningInfo.intance.atlas[i + 10 * (n - 1)], ScreeningInfo.intance.atlas1[i + 10 * (n - 1)], 0);
            ScreeningInfo.intance.LeftarrCorrect[i].transform.localPosition = image.gameObject.transform.localPosition;

            
        }
        
        for (int i = 0; i < watermarks.Length; i++)
        {
            // The right-hand copy of sprite i goes ten slots further along arr and reuses the same
            // row, so both sides get identical positions.
            Image image = ScreeningInfo.intance.arr[i + 10].GetComponent<Image>();

            image.sprite = Instantiate(watermarks[i]) as Sprite;

            image.SetNativeSize();
            image.gameObject.transform.localPosition = new Vector3(ScreeningInfo.intance.atlas[i + 10 * (n - 1)], ScreeningInfo.intance.atlas1[i + 10 * (n - 1)], 0);
            ScreeningInfo.intance.RightCorrect[i].transform.localPosition = image.gameObject.transform.localPosition;

        }


        Resources.UnloadUnusedAssets();



    }
}
