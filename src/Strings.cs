using System;
using UnityEngine;

public class Strings : MonoBehaviour
{
    private static string language = null;
    private static string[] values;

    /// <summary>
    /// Setting the property reloads the table; reading it never loads anything.
    /// </summary>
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

    public static string Get(StringID key)
    {
        // First access with no language set loads English.
        if (Language == null)
        {
            Language = "en";
        }
        // Returns null for keys missing from the loaded file.
        return Strings.values[(int)key];
    }

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key))
            return null;

        // Throws if key is not a StringID name; matching ignores case.
        return Get((StringID)Enum.Parse(typeof(StringID), key, true));
    }

    public static void Load(string language)
    {
        // Same language twice skips reloading.
        if (Strings.language == language)
        {
            return;
        }
        Strings.language = language;
        if (Strings.values == null)
        {
            int[] array = (int[])Enum.GetValues(typeof(StringID));
            Strings.values = new string[array.Length];
        }
        else
        {
            // Clears old entries so keys missing in the new file do not keep the previous
            // language's text.
            for (int i = 0; i < Strings.values.Length; i++)
            {
                Strings.values[i] = null;
            }
        }
        string name = string.Format("language/{0}", language);
        TextAsset textAsset = (TextAsset)Resources.Load(name, typeof(TextAsset));
        // Missing language file falls back to English; if that is missing too, all values stay
        // null.
        if (textAsset == null)
        {
            textAsset = (TextAsset)Resources.Load("language/en", typeof(TextAsset));
        }
        if (textAsset == null)
        {
            return;
        }
        string text = textAsset.text;
        int num = 0;
        while ((num = getNextKeyValue(text, num, out string key, out string value)) >= 0)
        {
            // Throws on any key in the file that is not a StringID name.
            int num2 = (int)Enum.Parse(typeof(StringID), key, true);
            Strings.values[num2] = value;
            if (num == text.Length)
            {
                break;
            }
        }
    }

    /// <summary>
    /// File format is "[key] value"; the value runs to the next unescaped '[' or end of text.
    /// Returns that index, or -1 when no pair is left.
    /// </summary>
    private static int getNextKeyValue(string text, int startIndex, out string key, out string value)
    {
        int num = NonEscapedIndexOf(text, startIndex, '[');
        if (num >= 0)
        {
            int num2 = NonEscapedIndexOf(text, num, ']');
            if (num2 >= 0)
            {
                key = text.Substring(num + 1, num2 - num - 1).Trim();
                int num3 = NonEscapedIndexOf(text, num2, '[');
                if (num3 < 0)
                {
                    num3 = text.Length;
                }
                value = text.Substring(num2 + 1, num3 - num2 - 1).Trim();
                return num3;
            }
        }
        key = null;
        value = null;
        return -1;
    }

    private static int NonEscapedIndexOf(string text, int startIndex, char separator)
    {
        // An escaped match is not skipped: it logs an error and returns -1, which ends parsing
        // there.
        int num = text.IndexOf(separator, startIndex);
        if (num == 0)
        {
            return num;
        }
        if (num > 0)
        {
            if (text[num - 1] != '\\')
            {
                return num;
            }
            Debug.LogError("escaped!");
        }
        return -1;
    }
}
