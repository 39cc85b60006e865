// Part of the NUI stand-in: reads an image file's width and height from its header (PNG, JPEG,
// GIF, BMP), as NUI's image loader would report its natural size; 0 x 0 when unreadable.
using System;
using System.IO;

namespace Tizen.NUI
{
    internal static class ImageFileSize
    {
        /// <summary>
        /// Only PNG, GIF, BMP and JPEG headers are recognised and no EXIF orientation is read, so
        /// any other format gives 0 x 0 and a rotated JPEG keeps its stored width and height,
        /// unlike NUI's loader, which decodes more formats and can correct orientation.
        /// </summary>
        internal static Size2D Read(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return new Size2D(0, 0);
                }
                using FileStream stream = File.OpenRead(path);
                using BinaryReader reader = new BinaryReader(stream);
                byte[] head = reader.ReadBytes(26);
                if (head.Length >= 24 && head[0] == 0x89 && head[1] == (byte)'P' && head[2] == (byte)'N' && head[3] == (byte)'G')
                {
                    return new Size2D(BigEndian(head, 16), BigEndian(head, 20));
                }
                if (head.Length >= 10 && head[0] == (byte)'G' && head[1] == (byte)'I' && head[2] == (byte)'F')
                {
                    return new Size2D(head[6] | (head[7] << 8), head[8] | (head[9] << 8));
                }
                if (head.Length >= 26 && head[0] == (byte)'B' && head[1] == (byte)'M')
                {
                    return new Size2D(BitConverter.ToInt32(head, 18), Math.Abs(BitConverter.ToInt32(head, 22)));
                }
                if (head.Length >= 2 && head[0] == 0xFF && head[1] == 0xD8)
                {
                    return ReadJpeg(stream);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return new Size2D(0, 0);
        }

        private static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        private static Size2D ReadJpeg(Stream stream)
        {
            stream.Position = 2;
            while (stream.Position < stream.Length)
            {
                if (stream.ReadByte() != 0xFF)
                {
                    break;
                }
                int marker = stream.ReadByte();
                int length = (stream.ReadByte() << 8) | stream.ReadByte();
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    stream.ReadByte();
                    int height = (stream.ReadByte() << 8) | stream.ReadByte();
                    int width = (stream.ReadByte() << 8) | stream.ReadByte();
                    return new Size2D(width, height);
                }
                stream.Position += length - 2;
            }
            return new Size2D(0, 0);
        }
    }
}
