/*
 * Reads the pixel size of an image file from its header bytes. It tests the first 24 bytes for
 * PNG, JPEG and WebP in that order and, if none matches, reads the viewBox of a file whose path
 * ends in "svg". Each format has a header test and a size reader that seeks the stream to its own
 * offset. A true result carries the width in x and the height in y. A failed read returns false
 * with both set to -1, except for files under 24 bytes, which return false with 0.
 */
using System;
using System.IO;
using System.Xml.Linq;

using Tizen.TV.Service.CoBA.Common;


namespace Tizen.TV.Service.ViewPlugin.Common
{
    class ImageInfo
    {
        #region GetImageSize
        static bool IsJpegHeader(byte[] buf)
        {
            return (
            buf[0] == 0xFF &&
            buf[1] == 0xD8 &&
            buf[2] == 0xFF);
        }

        /// <summary>
        /// Walks JPEG segments from just after the two start bytes, reading 10 bytes at each
        /// marker. Byte 0 is 0xFF, byte 1 is the marker kind and bytes 2-3 are the big-endian
        /// segment length; for frame markers, bytes 5-6 hold the height and bytes 7-8 the width.
        /// The walk stops when a read returns nothing or when the byte where a marker should be is
        /// not 0xFF. A later frame marker overwrites an earlier size.
        /// </summary>
        static bool GetJpegSize(FileStream stream, out int x, out int y)
        {
            // JPEG SOF
            const byte SOF0 = 0xC0;
            const byte SOF1 = 0xC1;
            const byte SOF2 = 0xC2;
            const byte SOF3 = 0xC3;
            const byte SOF5 = 0xC5;
            const byte SOF6 = 0xC6;
            const byte SOF7 = 0xC7;
            const byte SOF9 = 0xC9;
            const byte SOFA = 0xCA;
            const byte SOFB = 0xCB;
            const byte SOFD = 0xCD;
            const byte SOFE = 0xCE;
            const byte SOFF = 0xCF;

            const byte EXIF = 0xE1;
            const byte DHT = 0xC4;

            const byte JPG = 0xC8;
            const byte TEM = 0xCC;

            stream.Seek(2, SeekOrigin.Begin);

            bool found_size = false;
            bool skipExif = false;

            x = y = -1;

            int c = 0;
            byte[] segment_marker = new byte[10];

            c = stream.Read(segment_marker, 0, segment_marker.Length);

            while (c > 0 && segment_marker[0] == 0xFF)
            {
                int skip = (segment_marker[2] << 8) | segment_marker[3];

                switch (segment_marker[1])
                {
                    case SOF0:
                    case SOF1:
                    case SOF2:
                    case SOF3:
                    case SOF5:
                    case SOF6:
                    case SOF7:
                    case SOF9:
                    case SOFA:
                    case SOFB:
                    case SOFD:
                    case SOFE:
                    case SOFF:
                        y = (((int)segment_marker[5]) << 8) | segment_marker[6];
                        x = (((int)segment_marker[7]) << 8) | segment_marker[8];
                        found_size = true;
                        break;
                    case EXIF:
                        break;
                    case DHT:
                        break;
                    case JPG:
                        break;
                    case TEM:
                        break;
                }

                // The stream is c bytes past the marker, and the next marker sits the segment
                // length plus 2 bytes past it. With a length of 17 and c of 10, the seek moves 9
                // bytes ahead, landing 19 bytes after this marker.
                stream.Seek(skip - c + 2, SeekOrigin.Current);
                c = stream.Read(segment_marker, 0, segment_marker.Length);
            }

            if (found_size && skipExif)
            {
                int tmp = x;
                x = y;
                y = tmp;
            }
            return found_size;
        }

        static bool IsPngHeader(byte[] buf)
        {
            return (buf[0] == 0x89 &&
            buf[1] == 0x50 &&
            buf[2] == 0x4E &&
            buf[3] == 0x47 &&
            buf[4] == 0x0D &&
            buf[5] == 0x0A &&
            buf[6] == 0x1A &&
            buf[7] == 0x0A &&
            buf[12] == 0x49 &&
            buf[13] == 0x48 &&
            buf[14] == 0x44 &&
            buf[15] == 0x52);
        }

        /// <summary>
        /// Width and height are big-endian 32-bit values at bytes 16-19 and 20-23; bytes 00 00 01
        /// E0 give 480.
        /// </summary>
        static bool GetPngSize(FileStream stream, out int x, out int y)
        {
            stream.Seek(0, SeekOrigin.Begin);
            byte[] buf = new byte[24];
            int n = stream.Read(buf, 0, buf.Length);
            if (n >= 24)
            {
                x = (buf[16] << 24) + (buf[17] << 16) + (buf[18] << 8) + buf[19];
                y = (buf[20] << 24) + (buf[21] << 16) + (buf[22] << 8) + buf[23];
                return true;
            }
            x = y = -1;
            return false;
        }

        static bool IsWebPHeader(byte[] buf)
        {
            return (
            buf[0] == 0x52 &&
            buf[1] == 0x49 &&
            buf[2] == 0x46 &&
            buf[3] == 0x46 &&
            buf[12] == 0x56 &&
            buf[13] == 0x50 &&
            buf[14] == 0x38 &&
            buf[15] == 0x4C);
            //'V' 'P' '8' 'L' 
        }

        /// <summary>
        /// Reads the four bytes from offset 21, which hold a 14-bit width and a 14-bit height, each
        /// stored minus one. A low byte of 0xFF and a next byte of 0x03 give (255 | 3 &lt;&lt; 8) +
        /// 1 = 1024 for the width. The height takes the top two bits of byte 1, all of byte 2 and
        /// the low two bits of byte 3.
        /// </summary>
        static bool GetWebpSize(FileStream stream, out int x, out int y)
        {
            stream.Seek(21, SeekOrigin.Begin);
            byte[] buf = new byte[4];
            int n = stream.Read(buf, 0, buf.Length);
            if (n >= 4)
            {
                int index = 0;
                x = (buf[index + 0] | ((buf[index + 1] & 0x3F) << 8)) + 1;
                y = (((buf[index + 1] & 0xC0) >> 6) | (buf[index + 2] << 2) | ((buf[index + 3] & 0x03) << (2 + 8))) + 1;
                return true;
            }
            x = y = -1;
            return false;
        }

        internal static bool GetImageSize(string path, out int x, out int y)
        {
            y = x = 0;
            byte[] buf = new byte[24];

            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    long len = stream.Length;

                    // Shorter files cannot hold the 24 bytes the header tests index into, so they
                    // fail here with x and y still 0.
                    if (len < 24)
                    {
                        FSLogger.ErrorC("GetImageSize strange file size, len = %d1", len);
                        return false;
                    }

                    stream.Read(buf, 0, 24);

                    if (IsPngHeader(buf) && GetPngSize(stream, out x, out y))
                    {
                        FSLogger.DebugC("GetImageSize is %d1x%d2 for PNG %s1", x, y, path);
                        return true;
                    }

                    if (IsJpegHeader(buf) && GetJpegSize(stream, out x, out y))
                    {
                        FSLogger.DebugC("GetImageSize is %d1x%d2 for JPEG %s1", x, y, path);
                        return true;
                    }

                    if (IsWebPHeader(buf) && GetWebpSize(stream, out x, out y))
                    {
                        FSLogger.DebugC("GetImageSize is %d1x%d2 for webp %s1", x, y, path);
                        return true;
                    }
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing directory or file is logged and passed on to the caller rather than
                // treated as an unsupported format.
                FSLogger.Error(e);
                throw;
            }
            catch (FileNotFoundException e)
            {
                FSLogger.Error(e);
                throw;
            }
            catch (Exception e)
            {
                // Other read errors fall through to the SVG attempt below.
                FSLogger.Error(e);
            }

            try
            {
                if (path.EndsWith("svg"))
                {
                    XDocument doc = XDocument.Load(path);
                    var list = doc.Elements();
                    string viewBox = null;
                    foreach (var element in list)
                    {
                        // Reads the viewBox of the root element. A root without that attribute
                        // makes Attribute return null, and the resulting exception is logged by
                        // the catch below, ending in the unsupported-format result.
                        viewBox = element.Attribute("viewBox").Value;
                    }

                    if (viewBox != null)
                    {
                        FSLogger.DebugC(viewBox);
                        // The bounds are split on single spaces, and the third and fourth parts
                        // are taken as width and height: "0 0 48 32" gives 48x32.
                        string[] bounds = viewBox.Split(' ');
                        x = int.Parse(bounds[2], global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture);
                        y = int.Parse(bounds[3], global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture);
                        FSLogger.InfoC("GetImageSize is %d1x%d2 for SVG %s1", x, y, path);
                        return true;
                    }
                    else
                    {
                        FSLogger.DebugC("viewBox is null path: %s1", path);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            FSLogger.ErrorC("Unsupported file format for %s1", path);
            y = x = -1;
            return false;
        }
        #endregion
    }
}
