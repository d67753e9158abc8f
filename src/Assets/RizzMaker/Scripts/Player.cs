/*
 * Keeps the launcher's saved state (installed version and pending-update flag) in two fields and
 * moves it to and from disk through SaveSystem. On first start it writes the save file from the
 * current field values, then hands control to RMLauncher.AfterStart.
 */
using System.IO;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.IO.Compression;
using UnityEngine;

public class Player : MonoBehaviour {

    private RMLauncher _launcher;   
    public GameObject Target;
    public string Version_Launcher;
    public bool New_Launcher;

    // Use this for initialization
    void Start () {
        _launcher = Target.GetComponent<RMLauncher>();

         if (!File.Exists("C:/Program Files/RizzMaker/rzz/player.rzz"))
        {            
            Directory.CreateDirectory("C:/Program Files/RizzMaker/rzz");
            SavePlayer();            
        }
        // Reached only once the save file exists, because AfterStart loads it straight away.
        _launcher.AfterStart();
    }

    public void SavePlayer()
    {
        SaveSystem.SavePlayer(this);
    }

    public void LoadPlayer()
    {
        PlayerData data = SaveSystem.LoadPlayer();
        Version_Launcher = data.Version_Launcher;
        New_Launcher = data.New_Launcher;
    }
}
