using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PlayerPrefsで配列を保存・読み込み(保存がなければ元の値のまま)
/// </summary>
public class UtilPrefs
{
    public static void GetIntArray(string key, List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = PlayerPrefs.GetInt(key + "_" + i, list[i]);
        }
    }

    public static void SetIntArray(string key, List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PlayerPrefs.SetInt(key + "_" + i, list[i]);
        }
    }

    public static void GetFloatArray(string key, List<float> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = PlayerPrefs.GetFloat(key + "_" + i, list[i]);
        }
    }

    public static void SetFloatArray(string key, List<float> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PlayerPrefs.SetFloat(key + "_" + i, list[i]);
        }
    }
}
