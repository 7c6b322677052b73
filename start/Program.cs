// The start: builds the game's scene and plays it by typed commands, one a line on standard input.
//   click NAME             taps the centre of the visible object NAME ("A/B" where names repeat)
//   tap X Y                taps at screen pixels (origin bottom-left, 1920x1080)
//   drag X1 Y1 X2 Y2       drags between screen pixels
//   wait SECONDS           runs the frames of that time
//   look [NAME]            prints what is visible, under NAME where given
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // Invariant culture makes Look print fill amounts with a dot as the decimal separator,
        // whatever the machine's locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        GameScene.Build();
        // Runs a few frames before reading input so Awake, OnEnable and Start have run; at 1/60 s
        // a frame, 0.1 s gives six frames, at t = 0 to 5/60.
        Commands.Wait(0.1f);
        string line;
        // Ends when input runs out, or when a command leads the game to ask to quit.
        while ((line = Console.ReadLine()) != null)
        {
            Console.Out.Write(Commands.Run(line));
            if (EngineHost.QuitRequested)
            {
                break;
            }
        }
        return 0;
    }
}

public static class Commands
{
    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Splits on spaces and drops empty pieces, so a run of spaces counts as one; a blank line,
        // or one starting with #, prints nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return "";
        }
        try
        {
            switch (w[0])
            {
                case "click":
                    // The name's words are joined back with single spaces, so a name holding a
                    // space can still be clicked.
                    return Click(string.Join(" ", w, 1, w.Length - 1));
                case "tap":
                    EngineHost.Tap(F(w[1]), F(w[2]));
                    Settle();
                    return "";
                case "drag":
                    EngineHost.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
                    Settle();
                    return "";
                case "wait":
                    Wait(F(w[1]));
                    return "";
                case "look":
                    return Look(w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : null);
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
        }
        // Unknown commands end here with the usage line. So do missing arguments
        // (IndexOutOfRangeException) and numbers that don't parse (FormatException).
        return "? " + line.Trim() + " (click NAME | tap X Y | drag X1 Y1 X2 Y2 | wait SECONDS | look [NAME])\n";
    }

    public static string Click(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return "no visible " + name + "\n";
        }
        // Taps the centre of the object's screen rect even if another object covers that point,
        // because the event system decides what the tap hits.
        Rect r = EngineHost.ScreenRect(go.transform);
        EngineHost.Tap(r.center.x, r.center.y);
        Settle();
        return "";
    }

    public static void Wait(float seconds)
    {
        // Runs one frame per FrameTime step until the time is reached: wait 1 runs 60 frames and
        // wait 0 runs none. The small margin keeps float rounding in the summed steps from adding
        // an extra frame.
        for (float t = 0; t < seconds - 0.0001f; t += EngineHost.FrameTime)
        {
            EngineHost.Frame();
        }
    }

    /// <summary>The visible object whose path ends with NAME, the topmost where several do.</summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject go in Visible(null))
        {
            // The leading slash lets NAME match a path from its first part, and the slash before
            // NAME keeps "B" from matching "AB". Where several objects match, the one latest in
            // Visible's pre-order list is kept.
            string path = "/" + Path(go);
            if (path.EndsWith("/" + name))
            {
                found = go;
            }
        }
        return found;
    }

    public static string Look(string under)
    {
        GameObject top = under == null ? null : Find(under);
        if (under != null && top == null)
        {
            return "no visible " + under + "\n";
        }
        StringWriter o = new StringWriter();
        foreach (GameObject go in Visible(top))
        {
            Graphic g = go.GetComponent<Graphic>();
            // Only objects with an enabled Graphic and a rect of at least half a pixel each way
            // are listed, and Text objects only when their text isn't empty.
            if (g == null || !g.enabled)
            {
                continue;
            }
            Rect r = EngineHost.ScreenRect(go.transform);
            if (r.width < 0.5f || r.height < 0.5f)
            {
                continue;
            }
            string what;
            if (g is Text)
            {
                if (((Text)g).text == "")
                {
                    continue;
                }
                what = "\"" + ((Text)g).text.Replace("\n", "\\n") + "\"";
            }
            else
            {
                Image image = (Image)g;
                what = image.sprite == null ? "-" : image.sprite.name;
                // A partial fill is appended, so a fill of 0.25 adds " fill 0.25" after the sprite
                // name.
                if (image.fillAmount < 1)
                {
                    what += " fill " + image.fillAmount.ToString("0.00");
                }
            }
            // Position and size are truncated to whole pixels, giving lines like Panel/Title
            // [860,500 200x80] "Hi".
            o.WriteLine(Path(go) + " [" + (int)r.x + "," + (int)r.y + " " + (int)r.width + "x" + (int)r.height + "] " + what);
        }
        return o.ToString();
    }

    static IEnumerable<GameObject> Visible(GameObject top)
    {
        List<GameObject> list = new List<GameObject>();
        if (top != null)
        {
            Walk(top.transform, list);
        }
        else
        {
            // Only active roots are walked, and Walk skips inactive children, so every listed
            // object is active in the hierarchy.
            foreach (GameObject root in EngineHost.Roots)
            {
                if (root.activeSelf)
                {
                    Walk(root.transform, list);
                }
            }
        }
        return list;
    }

    static void Walk(Transform t, List<GameObject> list)
    {
        // Each object is added before its children, which gives pre-order.
        list.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                Walk(t.GetChild(i), list);
            }
        }
    }

    static string Path(GameObject go)
    {
        string path = go.name;
        // Stops before reaching the root, so the root's name is left out. Button under
        // Canvas/Panel gives Panel/Button, while a root on its own gives its own name.
        for (Transform t = go.transform.parent; t != null && t.parent != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    /// <summary>Runs the frames that the queued input takes, and one more.</summary>
    static void Settle()
    {
        // Each frame takes one queued step. A tap queues two steps, so it runs two frames plus
        // one; a drag queues twelve, so it runs twelve plus one.
        while (EngineHost.InputPending)
        {
            EngineHost.Frame();
        }
        EngineHost.Frame();
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
