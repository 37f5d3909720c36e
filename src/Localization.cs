/*
 * On Awake, loads key=value lines from the Localization text asset. Lookups fall back to the key
 * itself, and formatted lookups pass the result through string.Format.
 */
using System.Collections.Generic;
using UnityEngine;

// 本地化: key=value lines from Resources/Localization
public class Localization : Singleton<Localization>
{
    private Dictionary<string, string> strings = new Dictionary<string, string>();

    void Awake()
    {
        TextAsset data = Resources.Load<TextAsset>("Localization");
        string[] lines = data.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            int split = lines[i].IndexOf('=');
            // split > 0 skips lines with no '=' or a leading '='. Only the first '=' splits, so
            // "a=b=c" maps a to "b=c". A repeated key keeps its last value.
            if (split > 0)
            {
                strings[lines[i].Substring(0, split).Trim()] = lines[i].Substring(split + 1).Trim();
            }
        }
    }

    // 没有的key返回key本身
    public string GetString(string key)
    {
        string value;
        if (key != null && strings.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    public string GetFormatString(string key, params object[] args)
    {
        // A missing key is itself used as the format string.
        return string.Format(GetString(key), args);
    }
}
