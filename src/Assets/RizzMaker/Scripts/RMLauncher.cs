/*
 * Compares a downloaded version number with the saved one and, when they differ, downloads and
 * starts a replacement launcher, which finishes the install on its own start. AfterStart branches
 * on the saved New_Launcher flag. If it is set, the files extracted into the temp folder are
 * copied into the install folder, the flag is cleared, and the installed executable is started.
 * Otherwise temp is cleared and the chain DownloadLauncherVersion, ReadTextFile,
 * DownloadNewLauncherVersion runs, each step starting the next.
 */
using System.IO;
using System.Collections;
using System.IO.Compression;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Diagnostics;
using UnityEngine;

public class RMLauncher : MonoBehaviour {

    [Header("Extra")]
    public GameObject Target;
    private Player _player;
    public Button Button_Games;

    [Header("Launcher")]
    public string Download_Launch_Version;
    public Text Launcher_Version;
    private string _latestVersion;
    public string Download_new_Launcher;

    private void Start()
    {
        Screen.SetResolution(1920,1080,false);
        _player = Target.GetComponent<Player>();
    }

    public void AfterStart()
    {
        _player.LoadPlayer();

        Launcher_Version.text = _player.Version_Launcher;

        if (_player.New_Launcher)
        {
            // Clearing and saving the flag before copying and relaunching makes the next start
            // take the version-check branch instead of installing again.
            _player.New_Launcher = false;
            _player.SavePlayer();
            
            if (Directory.Exists("C:/Program Files/RizzMaker/RMLauncher"))
            {
                Directory.Delete("C:/Program Files/RizzMaker/RMLauncher", true);
            }
            
            foreach (string file in Directory.GetFiles("C:/Program Files/RizzMaker/temp/RizzMaker-Test/", "*", SearchOption.AllDirectories))
            {
                // Maps each file to the same relative path under RMLauncher, e.g.
                // temp/RizzMaker-Test/Data/a.dll becomes RMLauncher/Data/a.dll.
                string copy = file.Replace("temp/RizzMaker-Test/", "RMLauncher/");
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var n = new Process();
            n.StartInfo.UseShellExecute = true;
            // With shell execution, the runas verb asks Windows to start the process with elevated
            // rights.
            n.StartInfo.Verb = "runas";
            n.StartInfo.FileName = "C:/Program Files/RizzMaker/RMLauncher/RMLauncher.exe";
            n.Start();
            Application.Quit();
        }
        
        else
        {
            if (Directory.Exists("C:/Program Files/RizzMaker/temp"))
            {
                Directory.Delete("C:/Program Files/RizzMaker/temp", true);                
            }            
            StartCoroutine(DownloadLauncherVersion());         
        }                      
    }


    public void Quit()
    {
        Application.Quit();
    }

    private IEnumerator DownloadLauncherVersion()
    {        
        UnityWebRequest request = new UnityWebRequest(Download_Launch_Version, UnityWebRequest.kHttpVerbGET);
        request.downloadHandler = new DownloadHandlerFile(Application.dataPath + "/LauncherVersion.zip");
        yield return request.SendWebRequest();

        if(request.result == UnityWebRequest.Result.Success)
        {
            // The archive must contain RizzMaker-main/LauncherVersion.txt, which is read next.
            ZipFile.ExtractToDirectory(Application.dataPath+"/LauncherVersion.zip", Application.dataPath);
            string inputFilePath = Application.dataPath +"/RizzMaker-main/LauncherVersion.txt";
            ReadTextFile(inputFilePath);
        }        
    }

    private void ReadTextFile(string _path)
    {
        StreamReader n = new StreamReader(_path);

        // Each line overwrites the last, so only the final line becomes _latestVersion; an empty
        // file leaves the previous value.
        while(!n.EndOfStream)
        {
            _latestVersion = n.ReadLine();
        }

        n.Close();

        // The coroutine deletes the version file and archive 0.1 seconds later, after the reader
        // above has been closed.
        StartCoroutine(DeleteCheckVersion());

        Button_Games.enabled = true;

        // Plain string equality, so any difference, including an older remote value, starts a
        // download.
        if (_player.Version_Launcher != _latestVersion)
        {
            StartCoroutine(DownloadNewLauncherVersion());
        }
        
        else
        {
            _player.Version_Launcher = _latestVersion;
            Launcher_Version.text = _player.Version_Launcher;
        }                
    }

    private IEnumerator DeleteCheckVersion()
    {
        yield return new WaitForSeconds(0.1f);        
        File.Delete(Application.dataPath + "/RizzMaker-main/LauncherVersion.txt");
        File.Delete(Application.dataPath + "/LauncherVersion.zip");
    }

    private IEnumerator DownloadNewLauncherVersion()
    {
        if(!File.Exists("C:/Program Files/RizzMaker/temp"))
        {
           Directory.CreateDirectory("C:/Program Files/RizzMaker/temp");            
        }

        UnityWebRequest request = new UnityWebRequest(Download_new_Launcher, UnityWebRequest.kHttpVerbGET);
        request.downloadHandler = new DownloadHandlerFile("C:/Program Files/RizzMaker/temp/Launcher.zip");
        yield return request.SendWebRequest();        

        if(request.result == UnityWebRequest.Result.Success)
        {
            ZipFile.ExtractToDirectory("C:/Program Files/RizzMaker/temp/Launcher.zip", "C:/Program Files/RizzMaker/temp");
            // These are saved before quitting so that the launcher started from temp finds
            // New_Launcher set and copies itself into place in AfterStart.
            _player.New_Launcher = true;
            _player.Version_Launcher = _latestVersion;
            _player.SavePlayer();
            var n = new Process();
            n.StartInfo.UseShellExecute = true;
            n.StartInfo.Verb = "runas";
            n.StartInfo.FileName = "C:/Program Files/RizzMaker/temp/RizzMaker-Test/RMLauncher.exe";
            n.Start();
            Application.Quit();
        }                      
    }

}
