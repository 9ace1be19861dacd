using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs for arrays: the whole numbers are saved under one key as a comma-separated string.
/// </summary>
public static class MyPlayerPrefs
{
    public static int[] GetIntArray(string key, int[] defaultValue)
    {
        string saved = PlayerPrefs.GetString(key, "");
        if (saved == "")
        {
            return defaultValue;
        }
        return Array.ConvertAll(saved.Split(','), int.Parse);
    }
}
