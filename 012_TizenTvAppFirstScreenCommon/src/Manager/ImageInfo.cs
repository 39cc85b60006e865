/*
 * Reads an image file's pixel width and height from its header bytes, for PNG and JPEG only.
 * GetImageSize opens the file, reads the first 24 bytes, and tries the PNG check and parser first,
 * then the JPEG ones; each parser repositions the same stream itself. Missing-file and
 * missing-directory errors are logged and rethrown. Files under 24 bytes give false with 0 by 0,
 * while other errors and unknown formats give false with -1 by -1.
 */
using System;
using System.IO;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    class ImageInfo
    {
        /// <summary>
        /// Checks for the JPEG start-of-image marker followed by the first segment's 0xFF byte.
        /// </summary>
        private static bool IsJpegHeader(byte[] buf)
        {
            return (buf[0] == 0xff && buf[1] == 0xd8 && buf[2] == 0xff);
        }

        /// <summary>
        /// Walks the JPEG segments from offset 2, just past the start-of-image marker, reading 10
        /// bytes at each segment start: 0xFF, marker type, two-byte big-endian length, then for
        /// frame markers the precision, height and width.
        /// </summary>
        private static bool GetJpegSize(FileStream stream, out int x, out int y)
        {
            stream.Seek(2, SeekOrigin.Begin);
            bool swap = false; //is true for little-endian, false for big-endian
            bool found = false;
            x = y = -1;

            int read = 0;
            byte[] header = new byte[10];
            read = stream.Read(header, 0, header.Length);
            // Stops at end of file or when a segment does not start with 0xFF; the loop does not
            // break on a frame marker, so a later frame marker overwrites the size.
            while (read > 0 && header[0] == 0xff)
            {
                int len = (header[2] << 8) | header[3];

                switch (header[1])  
                {
                    case 0xc0: // - baseline
                    case 0xc1: // - extended sequential
                    case 0xc2: // - progressive
                    case 0xc3: // - lossless
                    case 0xc5: // - extended sequential
                    case 0xc6: // - progressive
                    case 0xc7: // - lossless
                    case 0xc9: // - extended sequential, arithmetic coding
                    case 0xca: // - progressive, arithmetic coding
                    case 0xcb: // - lossless, arithmetic coding
                    case 0xcd: // - extended sequential, arithmetic coding
                    case 0xce: // - progressive, arithmetic coding
                    case 0xcf: // - lossless, arithmetic coding

                        y = (header[5] << 8) | header[6];
                        x = (header[7] << 8) | header[8];
                        found = true;
                        break;

                    case 0xe1:
                        break;

                    case 0xc4: // - define Huffman table(s)
                        break;

                    case 0xc8:
                        break;

                    //Don't support arithmetic yet
                    case 0xcc: // - define arithmetic coding conditioning
                        break;

                    default:
                        //Unknown marker
                        break;
                }

                // A segment spans 2 marker bytes plus len, and read bytes of it were already
                // consumed, so this skips the rest: for len 17 and read 10 it moves 9 bytes ahead
                // to the next marker.
                stream.Seek(len - read + 2, SeekOrigin.Current);
                read = stream.Read(header, 0, header.Length);
            }

            if (found && swap) {
                var tmp = x;
                x = y;
                y =  tmp;
            }

            return found;
        }

        /// <summary>
        /// Compares bytes 0-7 with the PNG signature and bytes 12-15 with the IHDR chunk type,
        /// which the PNG standard requires to come first.
        /// </summary>
        private static bool IsPngHeader(byte[] buf)
        {
            return
                (buf[0] == 0x89 && buf[1] == 0x50 && buf[2] == 0x4e && buf[3] == 0x47 && buf[4] == 0x0d && buf[5] == 0x0a && buf[6] == 0x1a && buf[7] == 0x0a && buf[12] == 0x49 && buf[13] == 0x48 && buf[14] == 0x44 && buf[15] == 0x52);
        }

        private static bool GetPngSize(FileStream stream, out int x, out int y)
        {
            stream.Seek(0, SeekOrigin.Begin);
            int n;
            byte[] buf = new byte[24];
            n = stream.Read(buf, 0, buf.Length);
            if (n < 24)
            {
                x = y = -1;
                return false;
            }

            // IHDR stores width and then height as 4-byte big-endian integers at offsets 16 and
            // 20; for example, bytes 00 00 07 80 give width 1920.
            x = ((buf[16]) << 24) | ((buf[17]) << 16) |
                ((buf[18]) << 8) | (buf[19]);
            y = ((buf[20]) << 24) | ((buf[21]) << 16) |
                ((buf[22]) << 8) | (buf[23]);
            return true;
        }

        public static bool GetImageSize(string path, out int x, out int y)
        {
            x = y = 0;
            var jpegHeader = new byte[24];

            try
            {
                using (var file = File.OpenRead(path))
                {
                    var filelen = file.Length;
                    // x and y are still 0 here, so a short file returns false with 0 by 0 rather
                    // than -1 by -1.
                    if (filelen < 24)
                    {
                        Logger.Error($"GetImageSize strange file size, len = {filelen}");
                        return false;
                    }

                    file.Read(jpegHeader, 0, 24);

                    // PNG is tested first, and a failed PNG parse falls through to the JPEG test.
                    if (IsPngHeader(jpegHeader) && GetPngSize(file, out x, out y))
                    {
                        Logger.Debug($"GetImageSize is {x}x{y} for PNG {path}");
                        return true;
                    }
                    else if (IsJpegHeader(jpegHeader) && GetJpegSize(file, out x, out y))
                    {
                        Logger.Debug($"GetImageSize is {x}x{y} for JPEG {path}");
                        return true;
                    }
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // Rethrown after logging; SizeManager.AnalyzeImageSize catches these and records
                // -1 by -1.
                Logger.Error("MESSAGE:" + e.Message);
                throw;
            }
            catch (FileNotFoundException e)
            {
                Logger.Error("MESSAGE:" + e.Message);
                throw;
            }
            catch (Exception e)
            {
                // Any other error is treated like an unsupported format below.
                Logger.Error(e);
            }

            Logger.Error("Unsupported file format for " + path);
            x = y = -1;
            return false;
        }
    }
}
