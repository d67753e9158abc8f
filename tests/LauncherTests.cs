using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

// One class: the tests share the working folder and C:/Program Files/RizzMaker, so they don't run in parallel.
public class LauncherTests : IDisposable
{
    private const string RizzMaker = "C:/Program Files/RizzMaker";
    private bool quit;

    public LauncherTests()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        // The link named C: points at the root, so the relative path C:/Program Files/RizzMaker
        // resolves to /Program Files/RizzMaker on a system with ln.
        Process.Start("ln", "-s / C:").WaitForExit();
        if (Directory.Exists(RizzMaker))
        {
            Directory.Delete(RizzMaker, true);
        }
        Application.quitting += OnQuit;
    }

    public void Dispose()
    {
        // quitting is static and xUnit disposes each test's instance, so each instance unhooks its
        // own handler.
        Application.quitting -= OnQuit;
    }

    private void OnQuit()
    {
        quit = true;
    }

    private static string Zip(string entry, byte[] content)
    {
        // Made absolute because a Uri needs a rooted path; the zip lands in the working folder.
        string path = Path.GetFullPath(Path.GetRandomFileName() + ".zip");
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        using (Stream stream = zip.CreateEntry(entry).Open())
        {
            stream.Write(content, 0, content.Length);
        }
        return new Uri(path).AbsoluteUri;
    }

    private static string VersionZip(string version)
    {
        // VersionZip("2.0") gives one entry, RizzMaker-main/LauncherVersion.txt, whose text is
        // RizzMaker, a newline, then 2.0.
        return Zip("RizzMaker-main/LauncherVersion.txt", System.Text.Encoding.UTF8.GetBytes("RizzMaker\n" + version));
    }

    private const string Missing = "file:///missing.zip";
    private static readonly string NewLauncher = typeof(LauncherTests).Assembly.Location;

    private static void Save(string version, bool newLauncher)
    {
        Directory.CreateDirectory(RizzMaker + "/rzz");
        new Player { Version_Launcher = version, New_Launcher = newLauncher }.SavePlayer();
    }

    [Fact]
    public void FirstStartSavesTheSceneVersion()
    {
        // With no save and failed downloads, the scene's 1.0 is saved and shown, and games stay
        // off.
        RMLauncher launcher = UnityPlayer.Load(Missing, Missing, "1.0");

        Assert.Equal("1.0", SaveSystem.LoadPlayer().Version_Launcher);
        Assert.Equal("1.0", launcher.Launcher_Version.text);
        Assert.False(launcher.Button_Games.enabled);
    }

    [Fact]
    public void SaveFileKeepsVersionAndUpdateFlag()
    {
        // A null scene version leaves no version after loading; then a save and a load must
        // round-trip both fields.
        Player player = UnityPlayer.Load(Missing, Missing, null).Target.GetComponent<Player>();
        player.LoadPlayer();
        Assert.Null(player.Version_Launcher);

        player.Version_Launcher = "2.0";
        player.New_Launcher = true;
        player.SavePlayer();
        player.Version_Launcher = null;
        player.New_Launcher = false;
        player.LoadPlayer();

        Assert.Equal("2.0", player.Version_Launcher);
        Assert.True(player.New_Launcher);
    }

    [Fact]
    public void UpToDateEnablesGames()
    {
        Save("1.0", false);
        Directory.CreateDirectory(RizzMaker + "/temp");

        // The versions match at 1.0, so games open, the scene's 0.1 is not shown, and the
        // download, its text and temp are all cleaned up.
        RMLauncher launcher = UnityPlayer.Load(VersionZip("1.0"), Missing, "0.1");

        Assert.True(launcher.Button_Games.enabled);
        Assert.Equal("1.0", launcher.Launcher_Version.text);
        Assert.False(File.Exists(Application.dataPath + "/LauncherVersion.zip"));
        Assert.False(File.Exists(Application.dataPath + "/RizzMaker-main/LauncherVersion.txt"));
        Assert.False(Directory.Exists(RizzMaker + "/temp"));
        Assert.False(quit);
    }

    [Fact]
    public void NewerVersionDownloadsAndStartsTheNewLauncher()
    {
        Save("1.0", false);

        // A download saying 2.0 beats the saved 1.0: the new launcher lands under temp, the save
        // records 2.0 with the flag set, and it quits.
        UnityPlayer.Load(VersionZip("2.0"), Zip("RizzMaker-Test/RMLauncher.exe", File.ReadAllBytes(NewLauncher)), "1.0");

        Assert.True(File.Exists(RizzMaker + "/temp/RizzMaker-Test/RMLauncher.exe"));
        Assert.Equal("2.0", SaveSystem.LoadPlayer().Version_Launcher);
        Assert.True(SaveSystem.LoadPlayer().New_Launcher);
        Assert.True(quit);
    }

    [Fact]
    public void QuitEndsTheLauncher()
    {
        UnityPlayer.Load(Missing, Missing, "1.0").Quit();

        Assert.True(quit);
    }

    [Fact]
    public void FailedVersionDownloadKeepsTheSavedVersion()
    {
        Save("1.0", false);

        // The version download fails, so the saved 1.0 wins over the scene's 2.0.
        RMLauncher launcher = UnityPlayer.Load(Missing, Missing, "2.0");

        Assert.Equal("1.0", launcher.Launcher_Version.text);
        Assert.False(launcher.Button_Games.enabled);
    }

    [Fact]
    public void NewLauncherInstallsItself()
    {
        // With the flag set and a launcher in temp, the install replaces RMLauncher, dropping
        // old.txt, clears the flag and quits.
        Save("2.0", true);
        Directory.CreateDirectory(RizzMaker + "/RMLauncher");
        File.WriteAllText(RizzMaker + "/RMLauncher/old.txt", "old");
        Directory.CreateDirectory(RizzMaker + "/temp/RizzMaker-Test/RMLauncher_Data");
        File.Copy(NewLauncher, RizzMaker + "/temp/RizzMaker-Test/RMLauncher.exe");
        File.WriteAllText(RizzMaker + "/temp/RizzMaker-Test/RMLauncher_Data/data.txt", "new");

        UnityPlayer.Load(Missing, Missing, "1.0");

        Assert.False(SaveSystem.LoadPlayer().New_Launcher);
        Assert.True(File.Exists(RizzMaker + "/RMLauncher/RMLauncher.exe"));
        Assert.Equal("new", File.ReadAllText(RizzMaker + "/RMLauncher/RMLauncher_Data/data.txt"));
        Assert.False(File.Exists(RizzMaker + "/RMLauncher/old.txt"));
        Assert.True(quit);
    }
}
