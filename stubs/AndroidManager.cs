// Stand-in for the phone platform bridge (the Android plugin); it only quits the application.
using UnityEngine;

public class AndroidManager
{
    public static void ApplicationExit()
    {
        Application.Quit();
    }
}
