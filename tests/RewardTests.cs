/*
 * Plays whole levels to the end and checks what the victory screen grants and saves: stars, coins,
 * a booster, a dropped picture and the opening of the next level on the map. Further tests cover
 * the collection book, the settings sliders, the video reward buttons and the exit dialog.
 * ClearStage and PlayLevel drive a level through its stages by clicking each difference that
 * Differences reads off the Screening component. Their waits give the clear effect and the next
 * stage, or the victory screen, time to appear.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    /// <summary>Finds the stage's differences. With catchSnow the snow items are tapped as they appear; without, it first waits until they have drifted away.</summary>
    static void ClearStage(bool catchSnow)
    {
        // Polls once a second, for 20 seconds at most, while Commands.Look reports anything under
        // SnowProps, so no drifting item lies over a difference when it is clicked.
        for (int t = 0; t < 20 && !catchSnow && Commands.Look("SnowProps") != ""; t++)
        {
            Wait(1);
        }
        foreach (string d in Differences())
        {
            Click(d);
            if (catchSnow)
            {
                // The 0.4 s wait lets a snow item appear after the hit before SnowItem1 to 5 are
                // tapped.
                Wait(0.4f);
                for (int i = 1; i <= 5; i++)
                {
                    if (Shown("SnowItem" + i))
                    {
                        Click("SnowItem" + i);
                    }
                }
                Wait(0.6f);
            }
        }
        // Two seconds after the last difference let the stage end before the next one is played.
        Wait(2);
    }

    /// <summary>
    /// Starts level n from the map and clears its stages in turn; level 1 is played with 3 stages
    /// here, and level 10 with 5.
    /// </summary>
    static void PlayLevel(int n, int stages, bool catchSnow)
    {
        StartLevel(n);
        for (int i = 0; i < stages; i++)
        {
            ClearStage(catchSnow);
        }
    }

    static Color ColorOf(string name) => Commands.Find(name).GetComponent<Image>().color;

    [Fact]
    public void FirstClearGivesStarsCoinsAndABoosterAndContinueWalksOnToTheNextLevel()
    {
        ToSnowMap();
        StartLevel(1);
        // Seven misses break level 1's limit of six; the snow items are left alone.
        for (int i = 0; i < 7; i++)
        {
            TapPicture(false, new Vector3(-260, -295, 0));
        }
        ClearStage(false);
        ClearStage(false);
        ClearStage(false);

        // Breaking the miss limit costs the third star, so level 1 is saved with 2 stars in
        // SnowMapCustomsPass1, and a first clear pays 20 coins.
        Assert.Equal("第1关", TextOf("VictoryUI/CustomsPass"));
        Assert.True(Shown("VictoryUI/Star2"));
        Assert.False(Shown("VictoryUI/Star3"));
        Assert.Equal(2, PlayerPrefs.GetInt("SnowMapCustomsPass1"));
        Assert.Equal("+20", TextOf("reWardCoinTxt"));
        Assert.Equal("20", TextOf("CoinBar/Coin"));
        // The booster is one of two, and reWardTxt tells which: "+1" means one magnifier (max 1,
        // time 0); otherwise it is two clocks (time 2, max 0).
        bool max = TextOf("reWardTxt") == "+1";
        Assert.Equal(max ? "SnowProp" : "SnowProptext", Commands.Find("reWardImg").GetComponent<Image>().sprite.name);
        Assert.Equal(max ? 1 : 0, PlayerPrefs.GetInt("max"));
        Assert.Equal(max ? 0 : 2, PlayerPrefs.GetInt("time"));

        // After Continue, level 2 still carries its overlay, and it is gone after four seconds.
        Click("VictoryUI/Continue");
        Assert.False(Shown("VictoryUI"));
        Assert.True(Shown("CustomsPass2/CustomsPassyin"));
        Wait(4);
        Assert.False(Shown("CustomsPass2/CustomsPassyin"));

        // The saved progress and stars lay the map out again on the next visit.
        Click("returnBtn");
        Click("Island/Island");
        Assert.False(Shown("CustomsPass2/CustomsPassyin"));
        Assert.True(Shown("CustomsPass3/CustomsPassyin"));
        Assert.True(Shown("CustomsPass1/Star2"));
        Assert.False(Shown("CustomsPass1/Star3"));
    }

    [Fact]
    public void ReplayGivesTheSmallerRewardAndRaisingItToThreeStarsDropsThePicture()
    {
        // Level 1 is already cleared with 2 stars; a three-star replay gives +5 coins and one
        // clock, raises the stars to 3, leaves the progress at 2, and Continue then shows the
        // picture drop.
        PlayerPrefs.SetInt("SnowMapCustomsPass", 2);
        PlayerPrefs.SetInt("SnowMapCustomsPass1", 2);
        ToSnowMap();
        PlayLevel(1, 3, true);

        Assert.True(Shown("VictoryUI/Star3"));
        Assert.Equal("+5", TextOf("reWardCoinTxt"));
        Assert.Equal("+1", TextOf("reWardTxt"));
        Assert.Equal("5", TextOf("CoinBar/Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("time"));
        Assert.Equal(0, PlayerPrefs.GetInt("max"));
        Assert.Equal(3, PlayerPrefs.GetInt("SnowMapCustomsPass1"));
        Assert.Equal(2, PlayerPrefs.GetInt("SnowMapCustomsPass"));
        Click("VictoryUI/Continue");
        Assert.True(Shown("Drop/Mapimage"));
    }

    [Fact]
    public void ThreeStarFirstClearDropsTheLevelsPictureThatFliesIntoTheBook()
    {
        ToSnowMap();
        PlayLevel(1, 3, true);
        Assert.True(Shown("VictoryUI/Star3"));
        Assert.Equal(3, PlayerPrefs.GetInt("SnowMapCustomsPass1"));
        // A three-star first clear drops level 1's picture; once it is tapped and has flown,
        // TuJian reads 1 and the picture's name is stored under key "0".
        Click("VictoryUI/Continue");

        Assert.Equal("雪屋村庄", Commands.Find("Drop/Mapimage").GetComponent<Image>().sprite.name);
        Assert.Equal("雪屋村庄", TextOf("DropName"));
        Wait(3);
        // Level 2's overlay stays on while the drop is up and clears only after it has gone.
        Assert.True(Shown("CustomsPass2/CustomsPassyin"));
        Click("Mapimage");
        Assert.True(Shown("Drop"));
        Wait(3);
        Assert.False(Shown("Drop"));
        Assert.Equal(1, PlayerPrefs.GetInt("TuJian"));
        Assert.Equal("雪屋村庄", PlayerPrefs.GetString("0"));
        Assert.False(Shown("CustomsPass2/CustomsPassyin"));
    }

    [Fact]
    public void ContinueAfterTheBossLevelLeavesTheMapUncoveredAndLeadsToTheNextRegion()
    {
        // Progress 9 opens level 10; the two long drags move the map before that level is started.
        PlayerPrefs.SetInt("OceanCustomsPass", 9);
        PlayerPrefs.SetInt("OceanSynopsisWai", 1);
        ToChapters();
        Drag(1200, 540, 700, 540);
        Click("Island/Ocean");
        Drag(1500, 100, 300, 100);
        Drag(1500, 100, 300, 100);
        PlayLevel(10, 5, true);
        Assert.Equal("第10关", TextOf("VictoryUI/CustomsPass"));

        // Continue after level 10 leads to JungleMap with its intro up; a drop, if one is shown,
        // is tapped away first.
        Click("VictoryUI/Continue");
        Assert.False(Shown("VictoryUI"));
        Assert.False(Shown("GameUI"));
        if (Shown("Drop"))
        {
            Click("Mapimage");
            Wait(3);
        }
        Assert.True(Shown("SnowfieldMapUI"));
        Assert.Equal(SectionType.JungleMap, EnumManger.intance.sectionType);
        Assert.True(Shown("Synopsiswai"));
    }

    [Fact]
    public void CollectionBookShowsStoredPicturesInColourWithTheirDetails()
    {
        // One stored picture with TuJian 1 gives 1/50 overall and 1/10 for the first theme.
        PlayerPrefs.SetInt("TuJian", 1);
        PlayerPrefs.SetString("0", "冰川裂缝");
        Click("CollectibleBtn");
        Assert.Equal("1/50", TextOf("FinishOne"));
        Assert.Equal("冰雪王国", TextOf("zhutiNameOne"));
        Assert.Equal("1/10", TextOf("ProgressOne"));

        Click("CollectiblePos/3");
        Assert.False(Shown("Collectible_One"));
        Assert.Equal("冰雪王国", TextOf("zhutiNameTwo"));
        Assert.Equal("1/10", TextOf("ProgressSlider1"));
        // The stored picture's tile, x-4, is full white with its mask off, while x-1 stays masked
        // with a red channel of 0.
        Assert.Equal(Color.white, ColorOf("x-4/Mask/Image"));
        Assert.False(Commands.Find("x-4/Mask").GetComponent<Mask>().enabled);
        Assert.Equal(0, ColorOf("x-1/Mask/Image").r);
        Assert.True(Commands.Find("x-1/Mask").GetComponent<Mask>().enabled);

        Click("x-4");
        Assert.Equal("冰川裂缝", TextOf("tujianText"));
        Assert.Equal("巨大的冰川裂开了一道长长的口子。", TextOf("Introduction"));
        Assert.Equal("3星解锁第4关", TextOf("Acquire"));
        Click("tujianInfoUI/CloseBtn");
        Assert.False(Shown("tujianInfoUI"));

        Click("BackBtn");
        Assert.False(Shown("Collectible_Two"));
        // Back returns to the first page with tile 3 centred at screen x 960.
        Assert.Equal(960, EngineHost.ScreenRect(Commands.Find("Collectible_One/CollectiblePos/3").transform).center.x, 0);
        Click("Collectible_One/CloseBtn");
        Assert.False(Shown("Collectible"));
    }

    [Fact]
    public void SettingsPanelShowsTheVolumesAndSlidersSetThem()
    {
        // The voice slider shows source 0's volume, set to 0.3 here, and the sound slider shows
        // source 3's.
        AudioSource[] audio = UI.atlas.GetComponent<AudioPlay>().audioSource;
        audio[0].volume = 0.3f;
        Click("SetBtn");
        Slider voice = Commands.Find("SetUI/VoiceSlider").GetComponent<Slider>();
        Slider sound = Commands.Find("SetUI/SoundSlider").GetComponent<Slider>();
        Assert.Equal(0.3f, voice.value);
        Assert.Equal(1f, sound.value);

        Rect v = EngineHost.ScreenRect(voice.transform);
        // Dragging from the centre to 80% of the voice slider's width sets source 0 to 0.8; a tap
        // at 20% of the sound slider sets source 3 to 0.2 and leaves source 0 alone.
        Drag(v.center.x, v.center.y, v.xMin + 0.8f * v.width, v.center.y);
        Assert.Equal(0.8f, audio[0].volume, 3);
        Rect s = EngineHost.ScreenRect(sound.transform);
        Tap(s.xMin + 0.2f * s.width, s.center.y);
        Assert.Equal(0.2f, audio[3].volume, 3);
        Assert.Equal(0.8f, audio[0].volume, 3);

        Click("SetUI/CloseBtn");
        Assert.False(Shown("SetUI"));
    }

    [Fact]
    public void VideoButtonsShowWhenReadyGiveStaminaOrCoinsAndHideWhenVideosAreOff()
    {
        PlayerPrefs.SetInt("TiLi", 30);
        // The stamina button shows only after a second; its video adds 10 stamina, 30 to 40 of 50,
        // and the coin video adds 50 coins.
        Assert.False(Shown("tiliAddBtn"));
        Wait(1);
        Click("tiliAddBtn");
        Assert.Equal("40/50", TextOf("TiLi"));
        Click("coinAddBtn");
        Assert.Equal("50", TextOf("CoinBar/Coin"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));

        // With VideosOff set, both buttons are hidden within a second.
        ADManager.Instance.VideosOff = true;
        Wait(1);
        Assert.False(Shown("tiliAddBtn"));
        Assert.False(Shown("coinAddBtn"));
    }

    [Fact]
    public void ExitDialogCancelsOrQuitsTheGame()
    {
        ToChapters();
        // Cancel closes the dialog without a quit request; Confirm makes one.
        Click("ExitBtn");
        Click("ExitCtrl/Cancel");
        Assert.False(Shown("ExitCtrl"));
        Assert.False(EngineHost.QuitRequested);

        Click("ExitBtn");
        Click("ExitCtrl/Confirm");
        Assert.True(EngineHost.QuitRequested);
    }
}
