/*
 * Converts int and float values to and from 4-byte big-endian arrays, reversing BitConverter's
 * bytes on little-endian hosts.
 */
using System;

public class SBUtils
{    
    public static byte[] GetByte(int source)
    {
        byte[] target = BitConverter.GetBytes(source);
        if (BitConverter.IsLittleEndian)
            Array.Reverse(target);
        return target;
    }


    /// <summary>
    /// Reverses the caller's array in place on little-endian hosts, so passing the same array twice
    /// gives different results; only the first four bytes are read.
    /// </summary>
    public static int GetInt(byte[] source)
    {
        if (BitConverter.IsLittleEndian)
            Array.Reverse(source);
        int target = BitConverter.ToInt32(source, 0);
        return target;
    }

    public static byte[] GetByte(float source)
    {
        byte[] target = BitConverter.GetBytes(source);
        if (BitConverter.IsLittleEndian)
            Array.Reverse(target);
        return target;
    }

    public static float GetFloat(byte[] source)
    {
        if (BitConverter.IsLittleEndian)
            Array.Reverse(source);
        float target = BitConverter.ToSingle(source, 0);
        return target;
    }    
}
