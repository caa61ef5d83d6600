/*
 * Loads key=value text tables from the assigned TextAssets into a dictionary and serves lookups by
 * key. On Awake it picks the table from the device's system language. SetLanguage clears and
 * refills the dictionary only when a TextAsset with exactly the requested name exists; otherwise
 * the previously loaded language stays in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization : Singleton<Localization>
{
    public TextAsset[] languages;

    //当前语种保存
    private Dictionary<string, string> curLanguageDic = new Dictionary<string, string>();

    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            // Simplified and generic Chinese map to "Chinese-S", Traditional Chinese to
            // "Chinese-T", and any other language to "English". These strings must match the
            // TextAsset names exactly.
            SetLanguage("Chinese-S");
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            SetLanguage("Chinese-T");
        }
        else
        {
            SetLanguage("English");
        }
        Debug.Log("language :" + Application.systemLanguage.ToString());
    }

    /// <summary>
    /// 设置语言
    /// </summary>
    public void SetLanguage(string language)
    {
        TextAsset asset = null;
        for (int i = 0; i < languages.Length; i++)
        {
            if (languages[i].name.Equals(language))
            {
                asset = languages[i];
                break;
            }
        }
        if (null == asset)
        {
            return;
        }
        curLanguageDic.Clear();

        // Splits on '\n' only; the Trim calls below remove a trailing '\r' from Windows line
        // endings.
        string[] info = asset.text.Split('\n');
        foreach (var line in info)
        {
            // Only the first '=' separates key from value, so values may contain '='. Lines
            // without '=' are skipped.
            int n = line.IndexOf('=');

            if (n != -1)
            {
                string key = line.Substring(0, n).Trim();
                string value = line.Substring(n + 1, line.Length - n - 1).Trim();
                // Turns each literal backslash-n pair into a real newline, so a value written as
                // a\nb becomes two lines.
                while (value.IndexOf("\\n") >= 0)
                {
                    int l = value.IndexOf("\\n");
                    value = value.Substring(0, l) + "\n" + value.Substring(l + 2, value.Length - l - 2);
                }
                // Add throws if the same key appears twice in one file.
                curLanguageDic.Add(key, value);
            }
        }
    }

    /// <summary>
    /// 根据key获取value
    /// </summary>
    public string GetString(string key)
    {
        string szTmp = string.Empty;
        // For a missing key TryGetValue sets szTmp to null, so callers get null rather than an
        // empty string.
        curLanguageDic.TryGetValue(key, out szTmp);
        return szTmp;
    }

    /// <summary>
    /// 根据key获取value，支持格式化
    /// </summary>
    public string GetFormatString(string key, params object[] p)
    {
        // The lookup writes the text back into key, so key now holds the format string, or null
        // for a key the language file lacks.
        curLanguageDic.TryGetValue(key, out key);
        return string.Format(key ?? string.Empty, p);
    }
}
