// Replacement for the PlayerPrefsX helper: bools and bool arrays kept over PlayerPrefs. A bool is
// the int 1 or 0; an array is a string of 1s and 0s, one a flag, so it reads back with its length.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static void SetBoolArray(string key, bool[] boolArray)
    {
        PlayerPrefs.SetString(key, new string(boolArray.Select(flag => flag ? '1' : '0').ToArray()));
    }

    public static bool[] GetBoolArray(string key)
    {
        return PlayerPrefs.GetString(key).Select(flag => flag == '1').ToArray();
    }
}
