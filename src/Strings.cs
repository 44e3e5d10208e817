/*
 * Holds the localized text table as static state. Setting Language reloads the table from a
 * Resources text file, and Get looks strings up by StringID. Files list entries as "[KEY] text",
 * with keys matched case-insensitively against StringID names.
 */
using System;
using UnityEngine;

public class Strings : MonoBehaviour
{
    private static string language = null;
    private static string[] values;

    public static string Language
    {
        get
        {
            return Strings.language;
        }
        set
        {
            Strings.Load(value);
        }
    }

    /// <summary>
    /// Loads English on first use if nothing has set Language yet. The table is sized by the count
    /// of StringID values and indexed by each value, so the values must run from 0 without gaps.
    /// </summary>
    public static string Get(StringID key)
    {
        if (Language == null)
        {
            Language = "en";
        }
        return Strings.values[(int)key];
    }

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key))
            return null;

        // An unknown key makes Enum.Parse throw rather than return null.
        return Get((StringID)Enum.Parse(typeof(StringID), key, true));
    }

    public static void Load(string language)
    {
        // Reloading the current language is skipped; a new language clears every entry first, so
        // missing keys read as null.
        if (Strings.language == language)
        {
            return;
        }
        Strings.language = language;
        if (Strings.values == null)
        {
            int[] ids = (int[])Enum.GetValues(typeof(StringID));
            Strings.values = new string[ids.Length];
        }
        else
        {
            for (int i = 0; i < Strings.values.Length; i++)
            {
                Strings.values[i] = null;
            }
        }
        string name = string.Format("language/{0}", language);
        TextAsset textAsset = (TextAsset)Resources.Load(name, typeof(TextAsset));
        if (textAsset == null)
        {
            // Falls back to English when the requested file is absent; if both are absent, the
            // table stays empty while language still records the request.
            textAsset = (TextAsset)Resources.Load("language/en", typeof(TextAsset));
        }
        if (textAsset == null)
        {
            return;
        }
        string text = textAsset.text;
        int index = 0;
        while ((index = getNextKeyValue(text, index, out string key, out string value)) >= 0)
        {
            int id = (int)Enum.Parse(typeof(StringID), key, true);
            Strings.values[id] = value;
            if (index == text.Length)
            {
                break;
            }
        }
    }

    /// <summary>
    /// For "[A] one [B] two", the first call yields A="one" and returns the position of the second
    /// '['. The next call yields B="two" and returns the text length, which ends Load's loop.
    /// </summary>
    private static int getNextKeyValue(string text, int startIndex, out string key, out string value)
    {
        int keyStart = NonEscapedIndexOf(text, startIndex, '[');
        if (keyStart >= 0)
        {
            int keyEnd = NonEscapedIndexOf(text, keyStart, ']');
            if (keyEnd >= 0)
            {
                key = text.Substring(keyStart + 1, keyEnd - keyStart - 1).Trim();
                int valueEnd = NonEscapedIndexOf(text, keyEnd, '[');
                if (valueEnd < 0)
                {
                    valueEnd = text.Length;
                }
                value = text.Substring(keyEnd + 1, valueEnd - keyEnd - 1).Trim();
                return valueEnd;
            }
        }
        key = null;
        value = null;
        return -1;
    }

    private static int NonEscapedIndexOf(string text, int startIndex, char separator)
    {
        int index = text.IndexOf(separator, startIndex);
        if (index == 0)
        {
            return index;
        }
        if (index > 0)
        {
            // A bracket preceded by a backslash is logged and returns -1, which ends parsing
            // rather than skipping it.
            if (text[index - 1] != '\\')
            {
                return index;
            }
            Debug.LogError("escaped!");
        }
        return -1;
    }
}
