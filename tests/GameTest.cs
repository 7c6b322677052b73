using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }

/// <summary>
/// Each test starts the game from fresh saved state on the screens that the start builds, plays it
/// with taps, drags and waits, and fails on any exception logged during its run.
/// </summary>
[Collection("game")]
public abstract class GameTest : IDisposable
{
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs");

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Environment.SetEnvironmentVariable("GAME_PREFS", Prefs);
        EngineHost.Reset();
        EngineHost.Quiet = true;
        PlayerPrefs.DeleteAll();
        // The game's plain singletons live as long as the process, as in Unity; each test starts anew.
        foreach (Type type in typeof(GameScene).Assembly.GetTypes())
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType == type && !f.IsInitOnly && !f.IsLiteral)
                {
                    f.SetValue(null, null);
                }
            }
        }
        GameScene.Build();
        Wait(0.1f);
    }

    public void Dispose()
    {
        Assert.Empty(EngineHost.Errors);
    }

    protected static UIManger UI => UIManger.instance;

    protected static void Click(string name)
    {
        Assert.Equal("", Commands.Click(name));
    }

    protected static void Tap(float x, float y) => Commands.Run("tap " + x + " " + y);

    protected static void Drag(float x1, float y1, float x2, float y2) => Commands.Run("drag " + x1 + " " + y1 + " " + x2 + " " + y2);

    protected static void Wait(float seconds) => Commands.Wait(seconds);

    protected static bool Shown(string name) => Commands.Find(name) != null;

    protected static string TextOf(string name) => Commands.Find(name).GetComponent<Text>().text;

    /// <summary>Taps a point given in the left or right picture's own space.</summary>
    protected static void TapPicture(bool right, Vector3 local)
    {
        Vector3 p = (right ? UI.RightImage : UI.LeftImage).transform.position + local;
        Tap(p.x, p.y);
    }

    /// <summary>The differences of the round: spots shown on one picture only, as click paths.</summary>
    protected static List<string> Differences()
    {
        Screening s = UI.Screening.GetComponent<Screening>();
        List<string> list = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            if (s.Leftarr[i].activeSelf != s.Rightarr[i].activeSelf)
            {
                list.Add((s.Leftarr[i].activeSelf ? "LeftImage/" : "RightImage/") + s.Leftarr[i].name);
            }
        }
        return list;
    }

    /// <summary>From the start screen to the chapter screen: start a round, pause, back to the map, return.</summary>
    protected static void ToChapters()
    {
        Click("pattrn");
        Click("PauseBtn");
        Click("Home");
        Click("returnBtn");
    }

    /// <summary>From the start screen to Snow's map, past its intro on a first visit.</summary>
    protected static void ToSnowMap()
    {
        ToChapters();
        Click("Island/Island");
        if (Shown("GWCPSynopsis"))
        {
            Click("GWCPSynopsis/CloseBtn");
        }
    }

    /// <summary>On a region's map: opens level n's story and reads it to the level-start dialog.</summary>
    protected static void OpenStartDialog(int n)
    {
        Click("CustomsPass" + n);
        for (int i = 0; i < 10 && !Shown("ColoeForwardInfo"); i++)
        {
            Click("NextBtn");
        }
    }

    /// <summary>On a region's map: reads level n's story and starts the level.</summary>
    protected static void StartLevel(int n)
    {
        OpenStartDialog(n);
        Click("ColoeForwardInfo/StartBtn");
    }
}
