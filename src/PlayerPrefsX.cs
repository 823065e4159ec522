using UnityEngine;

/// <summary>
/// Booleans kept in PlayerPrefs as the ints 1 and 0 under the same key.
/// </summary>
public static class PlayerPrefsX
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
