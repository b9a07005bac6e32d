/*
 * Wraps PlayerPrefs; each SetString saves to disk at once, and dates are stored as their tick
 * count.
 */
using System;
using UnityEngine;

public class LocalStorageSystem
{
    public string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public DateTime GetDate(string key)
    {
        string ticks = GetString(key);
        // A missing key reads as empty, which gives DateTime.MinValue; any stored text must parse
        // as a long.
        return string.IsNullOrEmpty(ticks) ? DateTime.MinValue : new DateTime(long.Parse(ticks));
    }

    public void SetDate(string key, DateTime value)
    {
        SetString(key, value.Ticks.ToString());
    }
}
