/*
 * Plays single rounds of the spot-the-difference game: each level's pictures and spot positions,
 * hits and misses, the clock, the magnifier and clock boosters, the collectible meter, pause and
 * sound, and the revive and failure panels. The clock is read from the ceshui text and progress
 * from TargetNum as found/5. A round starts either from the start screen's pattrn button or
 * through Snow's map at a given level. The helpers clear a stage by clicking the difference paths
 * taken from the Screening component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void StartScreenButtonStartsARoundOnTheLevelScreen()
    {
        Click("pattrn");
        Assert.False(Shown("StartUI"));
        Assert.Equal("0/5", TextOf("GameUI/TargetNum"));
        string before = TextOf("ceshui");
        Wait(2);
        Assert.NotEqual(before, TextOf("ceshui"));
    }

    /// <summary>
    /// Seconds left, parsed from the ceshui text; after Restart or Retry it reads 57 to 59 within
    /// two seconds.
    /// </summary>
    static int Clock => int.Parse(TextOf("ceshui"));

    static string Target => TextOf("GameUI/TargetNum");

    /// <summary>
    /// Local position of Spot1, which the tests compare per level and per stage.
    /// </summary>
    static Vector3 Spot1 => Commands.Find("Spot1").transform.localPosition;

    static void PlaySnow(int level)
    {
        ToSnowMap();
        StartLevel(level);
    }

    /// <summary>Collects the drifting collectibles, which would catch taps, then taps all five differences.</summary>
    static void FindFive()
    {
        // Checks SnowItem1 to 5 three times over, 15 checks, clicking each one shown and waiting a
        // second for it to leave.
        for (int i = 0; i < 15; i++)
        {
            if (Shown("SnowItem" + (i % 5 + 1)))
            {
                Click("SnowItem" + (i % 5 + 1));
                Wait(1);
            }
        }
        foreach (string d in Differences())
        {
            Click(d);
        }
    }

    static void FindAll()
    {
        FindFive();
        Wait(2);
    }

    /// <summary>Taps a difference on the picture where it lies beside a centred panel.</summary>
    static void TapDifferenceBesidePanel()
    {
        // Taps the first difference whose local x is below -80 or above 170, on its own picture;
        // if every difference lies between those bounds, nothing is tapped.
        foreach (string d in Differences())
        {
            Vector3 at = Commands.Find(d).transform.localPosition;
            if (at.x < -80 || at.x > 170)
            {
                TapPicture(at.x > 0, at);
                return;
            }
        }
    }

    /// <summary>
    /// Turns "LeftImage/x" into "RightImage/x" and the other way round: the same spot on the other
    /// picture.
    /// </summary>
    static string Other(string d) => (d.StartsWith("Left") ? "RightImage/" : "LeftImage/") + d.Split('/')[1];

    [Fact]
    public void ARoundLoadsTheLevelsPicturesCountsHitsAndMissesAndEndsInVictory()
    {
        PlaySnow(1);
        // Level 1 loads picture "1(Clone)" with Spot1 at (210, -55, 0).
        Assert.Equal("1(Clone)", UI.LeftImage.sprite.name);
        Assert.Equal(new Vector3(210, -55, 0), Spot1);
        int before = Clock;
        // A miss costs 3 seconds, seen as a fall of 3 to 4 once the clock's own tick is counted,
        // and shows "-3秒".
        TapPicture(false, new Vector3(0, -250, 0));
        Assert.InRange(before - Clock, 3, 4);
        Assert.Equal("-3秒", TextOf("tt"));
        List<string> diffs = Differences();
        // A found difference also appears on the other picture.
        Assert.False(Shown(Other(diffs[0])));
        Click(diffs[0]);
        Assert.Equal("1/5", Target);
        Assert.True(Shown(Other(diffs[0])));
        FindAll();
        // After the first stage comes 1-2, with the counter back to 0/5 and Spot1 at (-220, 51,
        // 0); the third cleared stage ends in victory.
        Assert.Equal("1-2关", TextOf("CombatUI/Text"));
        Assert.Equal("0/5", Target);
        Assert.Equal(new Vector3(-220, 51, 0), Spot1);
        FindAll();
        Assert.False(Shown("VictoryUI"));
        FindAll();
        Assert.True(Shown("VictoryUI"));
    }

    [Fact]
    public void ADifferenceCountsOnEitherPictureButOnlyOnceAndASharedSpotIsAMiss()
    {
        Click("pattrn");
        string d = Differences()[0];
        Vector3 at = Commands.Find(d).transform.localPosition;
        int before = Clock;
        // Tapping either picture at the difference counts it; a second click and a second tap add
        // nothing and cost no time, at most a second's tick.
        TapPicture(d.StartsWith("Left"), at);
        Assert.Equal("1/5", Target);
        Click(d);
        TapPicture(d.StartsWith("Left"), at);
        Assert.Equal("1/5", Target);
        Assert.InRange(before - Clock, 0, 1);
        Screening s = UI.Screening.GetComponent<Screening>();
        int shared = 0;
        while (!s.Leftarr[shared].activeSelf || !s.Rightarr[shared].activeSelf) shared++;
        Click("RightImage/" + s.Rightarr[shared].name);
        Assert.Equal("1/5", Target);
        Assert.InRange(before - Clock, 3, 4);
    }

    [Fact]
    public void LaterLevelsTakeTheirPicturesFurtherOnInTheRegionsData()
    {
        PlayerPrefs.SetInt("SnowMapCustomsPass", 4);
        PlaySnow(4);
        // Level 4 loads "_10(Clone)" with Spot1 at (-111, -145, 0).
        Assert.Equal("_10(Clone)", UI.LeftImage.sprite.name);
        Assert.Equal(new Vector3(-111, -145, 0), Spot1);
    }

    [Fact]
    public void MagnifierFindsADifferenceAndClockAddsTenSecondsUntilNoneIsLeft()
    {
        PlayerPrefs.SetInt("max", 1);
        PlayerPrefs.SetInt("time", 1);
        PlaySnow(1);
        Assert.Equal("1", TextOf("maxProp/maxtext"));
        // The one magnifier finds a difference and its label turns to "不足"; a second click finds
        // nothing and the saved count is 0.
        Click("prop/maxProp");
        Assert.Equal("1/5", Target);
        Assert.Equal("不足", TextOf("maxProp/maxtext"));
        Click("prop/maxProp");
        Assert.Equal("1/5", Target);
        Assert.Equal(0, PlayerPrefs.GetInt("max"));
        // After 12 seconds, the clock booster adds 10, seen as 9 to 10 after a tick; with none
        // left its label shows "不足" and the clock only ticks.
        Wait(12);
        int before = Clock;
        Click("prop/TimeProp");
        Wait(0.1f);
        Assert.InRange(Clock, before + 9, before + 10);
        Assert.Equal("0", TextOf("TimeProp/timetext"));
        before = Clock;
        Click("prop/TimeProp");
        Assert.Equal("不足", TextOf("TimeProp/timetext"));
        Assert.InRange(Clock, before - 1, before);
    }

    [Fact]
    public void MagnifierStopsAtFiveASubStageAndClockTopsUpToSixtyAtMost()
    {
        PlayerPrefs.SetInt("max", 6);
        PlayerPrefs.SetInt("time", 2);
        PlaySnow(1);
        // After 5 seconds a clock booster would lift about 55 past 60, so it tops up only to
        // sixty, and the text reads 59 right after.
        Wait(5);
        Click("prop/TimeProp");
        Wait(0.1f);
        Assert.Equal(59, Clock);
        // Six magnifier clicks find the stage's five and spend five, leaving 1 of the 6.
        for (int i = 0; i < 6; i++) Click("prop/maxProp");
        Assert.Equal("5/5", Target);
        Assert.Equal(1, PlayerPrefs.GetInt("max"));
    }

    [Fact]
    public void ACollectibleAppearsAfterAHitDriftsAndATapCountsItOnTheMeter()
    {
        // With the meter at 10, a hit spawns SnowItem1 within 0.4 s, and it moves in y over the
        // next second.
        PlayerPrefs.SetInt("PropSlider", 10);
        PlaySnow(1);
        Click(Differences()[0]);
        Wait(0.4f);
        Vector3 p = Commands.Find("SnowProps/SnowItem1").transform.position;
        Wait(1);
        Assert.NotEqual(p.y, Commands.Find("SnowProps/SnowItem1").transform.position.y);
        // Catching it lifts the meter to 11 and the fill to 11 / 50 = 0.22.
        Click("SnowProps/SnowItem1");
        Wait(1);
        Assert.False(Shown("SnowProps/SnowItem1"));
        Assert.Equal("11", TextOf("Snownumtext"));
        Assert.Equal(11, PlayerPrefs.GetInt("PropSlider"));
        Assert.Equal(0.22f, UI.GameUI.GetComponent<GameUI>().SnowSlid.fillAmount, 3);
    }

    [Fact]
    public void TheFiftiethCollectibleGivesAMagnifierAndAWallRemovesADriftingOne()
    {
        // At 49, the fiftieth catch resets the meter to 0 and shows Snowpos; two seconds later the
        // magnifier count goes from 0 to 1.
        PlayerPrefs.SetInt("PropSlider", 49);
        PlaySnow(1);
        List<string> diffs = Differences();
        Click(diffs[0]);
        Wait(0.4f);
        Click("SnowProps/SnowItem1");
        Wait(1);
        Assert.Equal(0, PlayerPrefs.GetInt("PropSlider"));
        Assert.True(Shown("GameUI/Snowpos"));
        Assert.Equal(0, PlayerPrefs.GetInt("max"));
        Wait(2);
        Assert.False(Shown("GameUI/Snowpos"));
        Assert.Equal(1, PlayerPrefs.GetInt("max"));
        Assert.Equal("1", TextOf("maxProp/maxtext"));
        // An item left alone is gone after 16 seconds and adds nothing to the meter.
        Click(diffs[1]);
        Wait(0.4f);
        Assert.True(Shown("SnowProps/SnowItem1"));
        Wait(16);
        Assert.False(Shown("SnowProps/SnowItem1"));
        Assert.Equal(0, PlayerPrefs.GetInt("PropSlider"));
    }

    [Fact]
    public void PauseStopsTheRoundResumeGoesOnRestartBeginsAgainAndHomeGoesToTheMap()
    {
        PlaySnow(1);
        // While paused, the clock holds and a tap on a difference beside the panel does not count;
        // Resume starts the clock again.
        Click("PauseBtn");
        int paused = Clock;
        TapDifferenceBesidePanel();
        Wait(3);
        Assert.Equal(paused, Clock);
        Click("SuspendBtn/Resume");
        Assert.Equal("0/5", Target);
        Wait(2);
        Assert.True(Clock < paused);
        FindAll();
        Click("PauseBtn");
        // Restart returns to stage 1-1 with level 1's Spot1 and a fresh clock; Home goes back to
        // Snow's map with the token.
        Click("SuspendBtn/Restart");
        Assert.False(Shown("SuspendBtn"));
        Assert.Equal("1-1关", TextOf("CombatUI/Text"));
        Assert.Equal(new Vector3(210, -55, 0), Spot1);
        Wait(2);
        Assert.InRange(Clock, 57, 58);
        Click("PauseBtn");
        Click("SuspendBtn/Home");
        Assert.False(Shown("GameUI"));
        Assert.True(Shown("SnowfieldMapUI"));
        Assert.True(Shown("MapBg/player"));
    }

    [Fact]
    public void PauseMenuMutesAndUnmutesEffectsAndMusic()
    {
        Click("pattrn");
        AudioSource[] a = UI.atlas.GetComponent<AudioPlay>().audioSource;
        Click("PauseBtn");
        // SoundOff mutes sources 1 to 3 and MusicOff mutes source 0; each On button undoes its
        // own.
        Click("SoundOff");
        Assert.Equal(new[] { false, true, true, true }, System.Array.ConvertAll(a, s => s.mute));
        Click("MusicOff");
        Click("SoundOn");
        Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(a, s => s.mute));
        Click("MusicOn");
        Assert.False(a[0].mute);
    }

    [Fact]
    public void ResumingDuringTheClearEffectLeavesTheClockStoppedAndHomeCancelsTheNextStage()
    {
        PlaySnow(1);
        // Resuming during the clear effect after the fifth find keeps the clock stopped until
        // stage 1-2 comes up.
        FindFive();
        Click("PauseBtn");
        Click("SuspendBtn/Resume");
        int stopped = Clock;
        Wait(1);
        Assert.Equal(stopped, Clock);
        Wait(1);
        Assert.Equal("1-2关", TextOf("CombatUI/Text"));
        FindAll();
        // Home during the last stage's clear effect goes to the map, and no victory screen
        // follows.
        FindFive();
        Click("PauseBtn");
        Click("SuspendBtn/Home");
        Wait(2);
        Assert.False(Shown("VictoryUI"));
        Assert.True(Shown("SnowfieldMapUI"));
    }

    [Fact]
    public void WhenTimeRunsOutAVideoRevivesTheRoundAndOtherwiseTheFailurePanelRetriesFromSubStageOne()
    {
        PlaySnow(1);
        FindAll();
        // When the clock runs out, the revive offer shows; its red fill reads 0.6 to 0.8 after 3
        // s, as 1 - 3 / 10 = 0.7 would give over the ten seconds the offer lasts.
        Wait(60);
        Assert.True(Shown("OverUI/Revive"));
        Image red = Commands.Find("Revive/RedBg/Red").GetComponent<Image>();
        Wait(3);
        Assert.InRange(red.fillAmount, 0.6f, 0.8f);
        // Taps on the picture under the offer do not count; reviving restarts the clock at 60.
        TapDifferenceBesidePanel();
        Assert.Equal("0/5", Target);
        Click("ReviveBtn");
        Assert.False(Shown("OverUI"));
        Wait(1);
        Assert.InRange(Clock, 58, 59);
        Click(Differences()[0]);
        Assert.Equal("1/5", Target);
        // When the clock runs out a second time and the offer lapses, the failure panel shows, and
        // Retry starts again at 1-1 with the counter and the clock reset.
        Wait(60);
        Wait(10.1f);
        Assert.False(Shown("OverUI/Revive"));
        Click("Overbg/Retry");
        Assert.False(Shown("OverUI"));
        Assert.Equal("1-1关", TextOf("CombatUI/Text"));
        Assert.Equal("0/5", Target);
        Wait(1);
        Assert.InRange(Clock, 58, 59);
    }

    [Fact]
    public void WithoutVideosTheFailurePanelShowsAtOnceAndHomeReturnsToTheMap()
    {
        // With videos off, running out of time goes straight to the failure panel with no revive
        // offer, and its Home returns to the map.
        ADManager.Instance.VideosOff = true;
        PlaySnow(1);
        Wait(60);
        Assert.False(Shown("OverUI/Revive"));
        Click("Overbg/Home");
        Assert.False(Shown("OverUI"));
        Assert.False(Shown("GameUI"));
        Assert.True(Shown("MapBg/player"));
    }
}
