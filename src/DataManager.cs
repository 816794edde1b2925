using UnityEngine;

// Saved settings: one flag for music and sound effects, on by default.
public static class DataManager
{
    public static bool GetMusic()
    {
        return PlayerPrefs.GetInt("music", 1) == 1;
    }

    public static void SetMusic(bool isOn)
    {
        PlayerPrefs.SetInt("music", isOn ? 1 : 0);
    }
}
