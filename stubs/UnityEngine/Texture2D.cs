// Plain stand-in for Unity's Texture2D: a blank image of the given size.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
    public class Texture2D
    {
        private readonly int width;
        private readonly int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// A PNG file of the image: 8-bit RGBA, every pixel transparent black
        /// </summary>
        public byte[] EncodeToPNG()
        {
            // Each row is a filter byte (0, none) and four zero bytes a pixel.
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
            {
                zlib.Write(new byte[(1 + 4 * width) * height]);
            }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(chunk, 0);
            data.CopyTo(chunk, 4);
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(chunk);
            BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(chunk));
            png.Write(number);
        }
    }
}
