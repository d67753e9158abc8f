/*
 * Serializable copy of Player's two saved fields: built from a Player when saving, or from values
 * read back when loading.
 */
using System;

[Serializable]
public class PlayerData
{
    public string Version_Launcher;
    public bool New_Launcher;

    public PlayerData(Player player)
    {
        Version_Launcher = player.Version_Launcher;
        New_Launcher = player.New_Launcher;
    }

    internal PlayerData(string version_Launcher, bool new_Launcher)
    {
        Version_Launcher = version_Launcher;
        New_Launcher = new_Launcher;
    }
}
