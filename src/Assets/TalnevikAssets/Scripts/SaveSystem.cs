/*
 * Stores Player state in one file as a fixed binary record: a bool for whether a version exists,
 * the version string, then New_Launcher. LoadPlayer reads the fields in the same order, and
 * returns null if the file is absent.
 */
using System.IO;
using UnityEngine;

public class SaveSystem
{
    public static void SavePlayer(Player player)
    {
        string path = "C:/Program Files/RizzMaker/rzz/player.rzz";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(stream);

        PlayerData data = new PlayerData(player);

         // A null version is written as false plus an empty string, so loading restores null
         // rather than "".
         writer.Write(data.Version_Launcher != null);
         writer.Write(data.Version_Launcher ?? string.Empty);
         writer.Write(data.New_Launcher);
         writer.Close();

    }

    public static PlayerData LoadPlayer()
    {
        string path = "C:/Program Files/RizzMaker/rzz/player.rzz";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader reader = new BinaryReader(stream);

            bool hasVersion = reader.ReadBoolean();
            string version = reader.ReadString();
            PlayerData data = new PlayerData(hasVersion ? version : null, reader.ReadBoolean());
            reader.Close();

            return data;           
        }  

        else
        {            
            return null;
        }    
    }
}
