using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Binary helpers for the player data file: an enum-keyed string table and whole-file reads and
/// writes.
/// </summary>
public static class FileUtil
{
    /// <summary>
    /// Writes the entry count, then each key as an int and its value as a string.
    /// </summary>
    public static void WriteEnumDictionary<T>(BinaryWriter writer, Dictionary<T, string> data) where T : struct, Enum
    {
        writer.Write(data.Count);
        foreach (KeyValuePair<T, string> pair in data)
        {
            writer.Write(Convert.ToInt32(pair.Key));
            writer.Write(pair.Value);
        }
        writer.Flush();
    }

    /// <summary>
    /// Reads what WriteEnumDictionary wrote; bytes after the last entry are never read.
    /// </summary>
    public static Dictionary<T, string> ReadEnumDictionary<T>(BinaryReader reader) where T : struct, Enum
    {
        Dictionary<T, string> data = new Dictionary<T, string>();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            T key = (T)Enum.ToObject(typeof(T), reader.ReadInt32());
            data[key] = reader.ReadString();
        }
        return data;
    }

    public static void Save(string path, byte[] data)
    {
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// Null when there is no file.
    /// </summary>
    public static byte[] Load(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }
}
