/*
 * Decides whether a file holds a usable image by inspecting its first 24 bytes. It accepts a PNG
 * signature followed by a readable 24-byte header, or a JPEG signature followed by a
 * start-of-frame segment. Otherwise it accepts an XML document whose root element has a non-empty
 * viewBox. The PNG and JPEG checks share the caller's open stream and each starts with an absolute
 * seek, so neither depends on where the previous check left the position. Any exception from the
 * helpers, including malformed XML, is caught in CheckImageValidation, logged, and turned into
 * false.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Tizen.TV.Service.CoBA.Common {
    public class ImageChecker {
        // Returns true if the image file at the given path is a valid PNG, JPEG, or SVG.
        public static bool CheckImageValidation(string path) {
            FSPrivilegeUtil.PrivilegeChecker();
            if (File.Exists(path)) {
                byte[] buf = new byte[24];
                try {
                    using (FileStream stream = File.OpenRead(path)) {
                        long length = stream.Length;
                        // Files under 24 bytes are rejected before any signature test, so the
                        // 24-byte header read below has data to fill it.
                        if (length < 24) {
                            FSLogger.Debug("GetImageSize strange file size, len = {0}, {1}", length, path);
                            return false;
                        }
                        stream.Read(buf, 0, 24);
                        if (IsPngHeader(buf) && CheckPngSize(stream))
                            return true;
                        if (IsJpegHeader(buf) && CheckJpegSize(stream))
                            return true;
                        // Anything not accepted as PNG or JPEG falls through to the XML test,
                        // which reopens the file by path. This includes a file with a PNG or JPEG
                        // signature that fails its size check.
                        return IsSvgHeader(path);
                    }
                } catch (Exception ex) {
                    FSLogger.Debug(ex.Message);
                }
            }
            FSLogger.Error("{0} is invalid", path);
            return false;
        }

        // Check PNG signature: 89 50 4E 47 0D 0A 1A 0A and "IHDR" at offset 12
        private static bool IsPngHeader(byte[] buf) {
            return buf[0] == 0x89 && buf[1] == 0x50 && buf[2] == 0x4E && buf[3] == 0x47 &&
                   buf[4] == 0x0D && buf[5] == 0x0A && buf[6] == 0x1A && buf[7] == 0x0A &&
                   buf[12] == 'I' && buf[13] == 'H' && buf[14] == 'D' && buf[15] == 'R';
        }

        // Checks that the whole PNG header, including width and height, can be read.
        private static bool CheckPngSize(FileStream stream) {
            // Reads again from offset 0; in a PNG, bytes 16 to 23 are the IHDR width and height,
            // so a full 24-byte read means both are present.
            stream.Seek(0, SeekOrigin.Begin);
            byte[] header = new byte[24];
            int len = stream.Read(header, 0, header.Length);
            if (len < 24) {
                FSLogger.Debug("GetImageSize, len = {0}", len);
                return false;
            }
            return true;
        }

        // Check JPEG signature: ff d8 ff
        private static bool IsJpegHeader(byte[] buf) {
            return buf[0] == 0xff && buf[1] == 0xd8 && buf[2] == 0xff;
        }

        // Walks the JPEG segments looking for a start-of-frame marker.
        private static bool CheckJpegSize(FileStream stream) {
            // Starts just past the two-byte start-of-image marker and reads 10 bytes at each
            // segment boundary: tmp[0..1] is the marker and tmp[2..3] is the big-endian segment
            // length.
            stream.Seek(2, SeekOrigin.Begin);
            bool found = false;
            int len = 0;
            byte[] tmp = new byte[10];
            len = stream.Read(tmp, 0, tmp.Length);
            // Walking continues after a frame marker is found; it stops only when a read returns
            // nothing or the byte at a boundary is not 0xff.
            while (len > 0 && tmp[0] == 0xff) {
                int segment_len = (tmp[2] << 8) | tmp[3];
                switch (tmp[1]) {
                    // Start-of-frame markers; C4, C8 and CC are not in this list.
                    case 0xc0:
                    case 0xc1:
                    case 0xc2:
                    case 0xc3:
                    case 0xc5:
                    case 0xc6:
                    case 0xc7:
                    case 0xc9:
                    case 0xca:
                    case 0xcb:
                    case 0xcd:
                    case 0xce:
                    case 0xcf:
                        found = true;
                        break;
                    case 0xDB:  // DQT : Define quantization table definition
                        break;
                    case 0xC4:     // DHT : Define Huffman table definition
                        break;
                    case 0xFE:     /* COM : comment */
                        break;
                    case 0xE1:     /* APP1 : Exif info */
                        break;
                }
                // The segment length counts from just after the two marker bytes, so the next
                // marker is 2 + segment_len past the current one, and after reading len bytes the
                // seek is segment_len - len + 2. Example: segment_len 16 with len 10 seeks forward
                // 8, landing 18 bytes after the marker.
                stream.Seek(segment_len - len + 2, SeekOrigin.Current);
                len = stream.Read(tmp, 0, tmp.Length);
            }
            return found;
        }

        private static bool IsSvgHeader(string path) {
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            XDocument doc;
            using (XmlReader reader = XmlReader.Create(path, settings)) {
                doc = XDocument.Load(reader);
            }
            var docElements = doc.Elements();
            string viewBox = null;
            // XDocument.Elements yields the root element; if it has no viewBox attribute,
            // Attribute returns null and .Value throws, which the caller's catch turns into false.
            foreach (XElement element in docElements) {
                viewBox = element.Attribute("viewBox").Value;
            }
            return string.IsNullOrEmpty(viewBox) ? false : true;
        }
    }
}
