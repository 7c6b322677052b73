/*
 * Checks the chapter screen and the region maps: swiping the chapter cards, laying out level
 * buttons, stars, the player token and reward markers from saved progress, the intro and story
 * dialogues, and the level-start dialog. Each test seeds PlayerPrefs before entering, so the map
 * is built from that state. Enter reaches a region by going through the chapter screen, swiping
 * and clicking a card. Where it can, a test reads its expected values through Rows from the same
 * Resources/Data tables that the game loads, so the checks follow the data instead of copying it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Loads a table from Resources/Data as a TextAsset and splits it on '\n', so index i is line i
    /// of the asset; fields within a row are split on '|' by the callers.
    /// </summary>
    static string[] Rows(string table) => ((TextAsset)Resources.Load("Data/" + table, typeof(TextAsset))).text.Split('\n');

    static Vector3 At(string name) => Commands.Find(name).transform.localPosition;

    /// <summary>
    /// Returns the name of the one card under SectionUI/Island whose Button is enabled, and null if
    /// none is; a second enabled button fails the test through Assert.Null.
    /// </summary>
    static string Front()
    {
        string front = null;
        foreach (Button b in Commands.Find("SectionUI/Island").GetComponentsInChildren<Button>())
        {
            if (b.enabled)
            {
                Assert.Null(front);
                front = b.name;
            }
        }
        return front;
    }

    /// <summary>
    /// Each swipe drags right to left at mid-height, from x 1200 to 700; half a second after the
    /// click lets the region map come up.
    /// </summary>
    static void Enter(string card, int swipes)
    {
        ToChapters();
        for (int i = 0; i < swipes; i++)
        {
            Drag(1200, 540, 700, 540);
        }
        Click(card);
        Wait(0.5f);
    }

    /// <summary>
    /// Counts Star1 to Star3 under a level button for which Shown is true, giving 0 to 3.
    /// </summary>
    static int Stars(int level)
    {
        int n = 0;
        for (int j = 1; j <= 3; j++)
        {
            n += Shown("CustomsPass" + level + "/Star" + j) ? 1 : 0;
        }
        return n;
    }

    /// <summary>
    /// Reads the story line from Box1 while it is shown, otherwise from Box2, whose text object has
    /// a different name.
    /// </summary>
    static string Line() => TextOf(Shown("Box1") ? "Box1/StoryLinetext" : "Box2/StoryLinetext1");

    [Fact]
    public void ChapterCardsSwipeAndTheFrontOneOpensItsRegion()
    {
        ToChapters();
        Assert.Equal("第四章", TextOf("Desert/Section/Text"));
        Assert.Equal("未知冒险", TextOf("City/Section/Text"));
        Assert.Equal("第一章", TextOf("Island/Section/Text"));
        Assert.Equal("第二章", TextOf("Ocean/Section/Text"));
        Assert.Equal("第三章", TextOf("Jungle/Section/Text"));
        Assert.True(Shown("City/Image"));
        Assert.False(Shown("Ocean/Image"));
        // Island starts in front; one left-to-right drag then brings City forward, and City's
        // click still leaves the chapter screen up.
        Assert.Equal("Island", Front());
        Click("Desert");
        Drag(700, 540, 1200, 540);
        Assert.Equal("City", Front());
        Click("City");
        Assert.True(Shown("SectionUI"));
        Assert.False(Shown("SnowfieldMapUI"));
        // Two right-to-left drags from City move the front card on to Ocean, whose click opens the
        // region map and sets both the section type and the map background.
        Drag(1200, 540, 700, 540);
        Drag(1200, 540, 700, 540);
        Assert.Equal("Ocean", Front());
        Click("Ocean");
        Assert.False(Shown("SectionUI"));
        Assert.True(Shown("SnowfieldMapUI"));
        Assert.Equal(SectionType.Ocean, EnumManger.intance.sectionType);
        Assert.Equal("Ocean", Commands.Find("MapBg").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void RegionMapShowsSavedProgressStarsAndTokenAndDragsAndReturns()
    {
        // Ocean's intro is marked as seen so the map opens at once; OceanCustomsPass is the
        // progress, 3 here, and OceanCustomsPass1 to 3 hold each level's stars.
        PlayerPrefs.SetInt("OceanSynopsisWai", 1);
        PlayerPrefs.SetInt("OceanCustomsPass", 3);
        PlayerPrefs.SetInt("OceanCustomsPass1", 3);
        PlayerPrefs.SetInt("OceanCustomsPass2", 1);
        PlayerPrefs.SetInt("OceanCustomsPass3", 2);
        Enter("Ocean", 1);
        string[] pos = Rows("Pos");
        for (int i = 1; i <= 10; i++)
        {
            // Ocean's levels use rows 10 to 19 of Pos as x|y, so level 1 reads row 10 and level 10
            // reads row 19.
            string[] xy = pos[10 + i - 1].Split('|');
            Assert.Equal(new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0), At("CustomsPass" + i));
            // With progress 3, levels 1 to 4 are open and 5 to 10 carry the CustomsPassyin
            // overlay, that is, the levels with i > progress + 1.
            Assert.Equal(i > 4, Shown("CustomsPass" + i + "/CustomsPassyin"));
        }
        Assert.Equal(new[] { 3, 1, 2, 0 }, new[] { Stars(1), Stars(2), Stars(3), Stars(4) });
        Vector3 last = At("CustomsPass3");
        // The token stands 381 units left of level 3, the last one cleared, at z -20.
        Assert.Equal(new Vector3(last.x - 381, last.y, -20), UI.player.transform.localPosition);
        Assert.True(Shown("player"));
        float x = At("MapBg").x;
        Drag(1200, 540, 700, 540);
        Assert.NotEqual(x, At("MapBg").x);
        Click("returnBtn");
        Assert.True(Shown("SectionUI"));
        Assert.False(Shown("SnowfieldMapUI"));
    }

    [Fact]
    public void FirstVisitToARegionPlacesTheTokenAtItsStart()
    {
        Enter("Ocean", 1);
        // Checked here as well as in Dispose, so that an exception while entering fails before the
        // position check does.
        Assert.Empty(EngineHost.Errors);
        // With no saved progress, the token's place comes from row 10 of PlayerPos, fields 3 and
        // 4.
        string[] start = Rows("PlayerPos")[10].Split('|');
        Assert.Equal(new Vector3(float.Parse(start[3]), float.Parse(start[4]), 0), UI.player.transform.localPosition);
    }

    [Fact]
    public void RewardMarkerShowsPastItsLevelAndStaysHiddenOnceClaimed()
    {
        PlayerPrefs.SetInt("SnowMapSynopsisWai", 1);
        PlayerPrefs.SetInt("SnowMapCustomsPass", 4);
        Enter("Island", 0);
        // With Snow progress 4, marker 1 sits at fields 1 and 2 of JLPos row 0 and marker 2 stays
        // hidden; claiming marker 1 saves SnowMap1 as 1, and that keeps it hidden on the next
        // visit.
        string[] jl = Rows("JLPos")[0].Split('|');
        Assert.Equal(new Vector3(float.Parse(jl[1]), float.Parse(jl[2]), 0), At("jlimad1"));
        Assert.False(Shown("jlimad2"));
        Click("jlimad1");
        Assert.False(Shown("jlimad1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SnowMap1"));
        Click("returnBtn");
        Click("Island");
        Assert.False(Shown("jlimad1"));
    }

    [Fact]
    public void RewardMarkersUseTheRegionsOwnLevelsAndClaims()
    {
        PlayerPrefs.SetInt("OceanSynopsisWai", 1);
        PlayerPrefs.SetInt("OceanCustomsPass", 6);
        // SnowMap1 is Snow's claim, so in Ocean, at progress 6, marker 1 still shows.
        PlayerPrefs.SetInt("SnowMap1", 1);
        Enter("Ocean", 1);
        Assert.True(Shown("jlimad1"));
        Assert.False(Shown("jlimad2"));
    }

    [Fact]
    public void SnowIntroShowsOnTheFirstVisitOnly()
    {
        // SnowMapSynopsisWai is unset, so the intro shows and hides the token until it is closed;
        // the second visit skips the intro.
        Enter("Island", 0);
        Assert.True(Shown("GWCPSynopsis"));
        Assert.False(Shown("player"));
        Click("GWCPSynopsis/CloseBtn");
        Assert.True(Shown("player"));
        Click("returnBtn");
        Click("Island");
        Assert.False(Shown("GWCPSynopsis"));
        Assert.True(Shown("player"));
    }

    [Fact]
    public void PagedIntroTakesOnePageInOceanAndTwoInJungle()
    {
        Enter("Ocean", 1);
        // The paged intro text is given four seconds before each page is checked; Ocean has one
        // page and Jungle two, and the last WaiBtn closes Synopsiswai.
        Wait(4);
        Assert.StartsWith("如今海平面越来越高了", TextOf("JQWaitext"));
        Click("WaiBtn");
        Assert.False(Shown("Synopsiswai"));
        Assert.True(Shown("player"));
        Click("returnBtn");
        Drag(1200, 540, 700, 540);
        Click("Jungle");
        Wait(4);
        Assert.StartsWith("小时候妈妈跟我说", TextOf("JQWaitext"));
        Click("WaiBtn");
        Wait(4);
        Assert.StartsWith("可是如今因为气候变化", TextOf("JQWaitext"));
        Click("WaiBtn");
        Assert.False(Shown("Synopsiswai"));
        Click("returnBtn");
        Click("Jungle");
        Assert.False(Shown("Synopsiswai"));
    }

    [Fact]
    public void LevelStoryShowsEachLineThenTheStartDialog()
    {
        PlayerPrefs.SetInt("SnowMapSynopsisWai", 1);
        PlayerPrefs.SetInt("SnowMapCustomsPass", 1);
        Enter("Island", 0);
        // At progress 1, level 3 is locked and its click opens no story.
        Click("CustomsPass3");
        Assert.False(Shown("CPSynopsis"));
        Click("CustomsPass1");
        // Story row 0 is Snow's level 1: field 3 is the name, field 4 the handbook text, and field
        // 7 the lines, joined by ';'.
        string[] row = Rows("Story")[0].Split('|');
        Assert.Equal(row[3], TextOf("Nametu"));
        Assert.Equal(row[4], TextOf("IllustratedHandbooktext"));
        Assert.False(Shown("player"));
        // Each line is checked after a two-second wait and advanced with NextBtn; the start dialog
        // must not appear before the last line has passed.
        foreach (string line in row[7].Split(';'))
        {
            Wait(2);
            Assert.Equal(line, Line());
            Assert.False(Shown("ColoeForwardInfo"));
            Click("NextBtn");
        }
        Assert.False(Shown("CPSynopsis"));
        Assert.Equal("第1关", TextOf("CustomsPasstext"));

        // Another speaker opens with field 7's first line; the replies of field 9 follow in turn.
        Click("ColoeForwardInfo/CloseBtn");
        Click("CustomsPass2");
        row = Rows("Story")[1].Split('|');
        // Row 1 is level 2: the first line of field 7, then the first two lines of field 9.
        foreach (string line in new[] { row[7].Split(';')[0], row[9].Split(';')[0], row[9].Split(';')[1] })
        {
            Wait(2);
            Assert.Equal(line, Line());
            Click("NextBtn");
        }
        Assert.Equal("第2关", TextOf("CustomsPasstext"));
    }

    [Fact]
    public void JungleLevelTwoStepsThroughItsDialogueToTheEnd()
    {
        PlayerPrefs.SetInt("JungleMapSynopsisWai", 1);
        PlayerPrefs.SetInt("JungleMapCustomsPass", 2);
        Enter("Jungle", 2);
        Click("CustomsPass2");
        // The regions take ten Story rows each, so Jungle's level 2 is row 21; its lines are
        // fields 7, 9, 11 and 13, one for each NextBtn, and the start dialog follows.
        string[] row = Rows("Story")[21].Split('|');
        Assert.Equal(row[3], TextOf("Nametu"));
        for (int f = 7; f <= 13; f += 2)
        {
            Wait(2);
            Assert.Equal(row[f], Line());
            Click("NextBtn");
        }
        Assert.True(Shown("ColoeForwardInfo"));
        Assert.Equal("第2关", TextOf("CustomsPasstext"));
    }

    [Fact]
    public void StartDialogShowsConditionsSellsBoostersStartsAndCloses()
    {
        PlayerPrefs.SetInt("OceanSynopsisWai", 1);
        PlayerPrefs.SetInt("OceanCustomsPass", 2);
        PlayerPrefs.SetInt("Coin", 25);
        Enter("Ocean", 1);
        OpenStartDialog(2);
        Click("StarBtn");
        // LevelStar row 11 belongs to Ocean level 2, that is, 10 + 2 - 1; the commas in field 1
        // show as line breaks.
        string[] row = Rows("LevelStar")[11].Split('|');
        Assert.Equal(row[0], TextOf("Condition1"));
        Assert.Equal(row[1].Replace(',', '\n'), TextOf("Condition2"));
        Assert.Equal(row[2], TextOf("Condition3"));
        Click("StarGain/CloseBtn");
        Assert.False(Shown("StarGain"));
        // Of the four clicks, only one of each booster registers: the coins fall from 25 to 0 and
        // each count reads 1.
        Click("BuyMax");
        Click("BuyTime");
        Click("BuyTime");
        Click("BuyMax");
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("1", TextOf("BuyMax/maxtext"));
        Assert.Equal("1", TextOf("BuyTime/timetext"));
        Click("ColoeForwardInfo/CloseBtn");
        Assert.False(Shown("ColoeForwardInfo"));
        Assert.True(Shown("player"));
        // Starting level 1 leaves TiLi at 45 and swaps the map for the game screen.
        OpenStartDialog(1);
        Click("StartBtn");
        Assert.Equal(45, PlayerPrefs.GetInt("TiLi"));
        Assert.True(Shown("GameUI"));
        Assert.False(Shown("SnowfieldMapUI"));
    }

    [Fact]
    public void StartIsRefusedUnderFiveStamina()
    {
        PlayerPrefs.SetInt("SnowMapSynopsisWai", 1);
        // With 4 stamina the warning text shows, the start click leaves the dialog open and the
        // game screen closed, and no stamina is taken.
        PlayerPrefs.SetInt("TiLi", 4);
        Enter("Island", 0);
        OpenStartDialog(1);
        Assert.True(Shown("tiliText"));
        Click("StartBtn");
        Assert.True(Shown("ColoeForwardInfo"));
        Assert.False(Shown("GameUI"));
        Assert.Equal(4, PlayerPrefs.GetInt("TiLi"));
    }
}
