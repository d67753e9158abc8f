// The start: does the Unity player's part. It builds the launcher's scene, takes the inspector values
// from environment variables of their names, and calls Start on each script, as Unity does.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class UnityPlayer
{
    public static void Main()
    {
        // Attached before Load, because Load itself may end in a quit, as the tests expect of a
        // newer version.
        Application.quitting += () => Console.WriteLine("The launcher quits.");
        // An unset variable gives null, which is passed on as it is.
        RMLauncher launcher = Load(Environment.GetEnvironmentVariable("Download_Launch_Version"),
            Environment.GetEnvironmentVariable("Download_new_Launcher"),
            Environment.GetEnvironmentVariable("Version_Launcher"));
        Console.WriteLine("Launcher version: " + launcher.Launcher_Version.text);
        Console.WriteLine("Games enabled: " + launcher.Button_Games.enabled);
    }

    public static RMLauncher Load(string download_Launch_Version, string download_new_Launcher, string version_Launcher)
    {
        GameObject scene = new GameObject();
        // One GameObject holds both scripts and the UI, and each script's Target is that object,
        // so either can find the other through GetComponent.
        RMLauncher launcher = scene.AddComponent<RMLauncher>();
        Player player = scene.AddComponent<Player>();
        launcher.Target = scene;
        player.Target = scene;
        launcher.Button_Games = scene.AddComponent<Button>();
        launcher.Button_Games.enabled = false;
        launcher.Launcher_Version = scene.AddComponent<Text>();
        launcher.Download_Launch_Version = download_Launch_Version;
        launcher.Download_new_Launcher = download_new_Launcher;
        player.Version_Launcher = version_Launcher;

        // All fields are set before any Start, as in Unity, and the launcher's Start returns
        // before the player's begins.
        foreach (MonoBehaviour script in new MonoBehaviour[] { launcher, player })
        {
            // Only a non-public instance Start is found; without one, GetMethod gives null and the
            // call throws.
            script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
        }
        return launcher;
    }
}
