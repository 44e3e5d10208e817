// Stand-in for Unity's Texture and Texture2D: sizes, PNG header reading and blank PNG encoding; nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture() { }

        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public sealed class Texture2D : Texture
    {
        static readonly byte[] pngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        static readonly uint[] crcTable = MakeCrcTable();
        readonly TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        /// <summary>
        /// This only checks the PNG signature and reads width and height from the IHDR header,
        /// leaving no pixel data; Unity's LoadImage also decodes JPG and replaces the texture's
        /// pixels.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            for (int i = 0; i < pngSignature.Length; i++)
                if (data[i] != pngSignature[i]) return false;
            if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R') return false;
            width = ReadInt32BigEndian(data, 16);
            height = ReadInt32BigEndian(data, 20);
            return true;
        }

        /// <summary>
        /// Empty here; Unity copies pixels from the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        /// <summary>
        /// Every pixel is written as zero because no pixels are kept; Unity encodes the texture's
        /// real pixel data.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            bool rgb = format == TextureFormat.RGB24;
            int bytesPerPixel = rgb ? 3 : 4;
            var png = new MemoryStream();
            png.Write(pngSignature, 0, pngSignature.Length);

            var header = new byte[13];
            WriteInt32BigEndian(header, 0, width);
            WriteInt32BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(rgb ? 2 : 6);
            WriteChunk(png, "IHDR", header);

            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + Math.Max(0, width) * bytesPerPixel];
                for (int y = 0; y < height; y++) zlib.Write(row, 0, row.Length);
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var head = new byte[8];
            WriteInt32BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            stream.Write(head, 0, 8);
            stream.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++) crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            WriteInt32BigEndian(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
            stream.Write(tail, 0, 4);
        }

        static uint[] MakeCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        static int ReadInt32BigEndian(byte[] data, int offset) =>
            (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];

        static void WriteInt32BigEndian(byte[] data, int offset, int value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }
    }
}
