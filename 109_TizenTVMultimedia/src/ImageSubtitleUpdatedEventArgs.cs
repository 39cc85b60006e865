/*
 * Builds the image-subtitle event data on top of the base class, which has already unmarshalled
 * the native attribute array into _attributes. The constructor scans those attributes for the four
 * region values, turns them into Region, and copies the ARGB pixel buffer at sub into Subtitle.
 */
using System;
using System.Runtime.InteropServices;
using static Interop.NativePlayer;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// Provides data for image type subtitle update event.
    /// </summary>
    public class ImageSubtitleUpdatedEventArgs : SubtitleExtentionUpdatedEventArgs
    {
        internal ImageSubtitleUpdatedEventArgs(ulong duration, IntPtr sub, uint attributeCount, IntPtr attributes) : base(duration, attributeCount, attributes)
        {
            Log.Info(LogTag, "Image");
            int x = 0;
            int y = 0;
            int width = 0;
            int height = 0;
            for (uint i = 0; i < attributeCount; i++)
            {
                // Region entries are still present here even though the base constructor logs them
                // as undefined, because each element is stored before its switch. A repeated type
                // keeps the last value.
                switch (_attributes[i].Type)
                {
                    case PlayerSubtitleAttributeType.REGION_HEIGHT:
                        // Float values are truncated toward zero, so 12.7 becomes 12.
                        height = (int)_attributes[i].UnionData._float;
                        break;
                    case PlayerSubtitleAttributeType.REGION_WIDTH:
                        width = (int)_attributes[i].UnionData._float;
                        break;
                    case PlayerSubtitleAttributeType.REGION_X_POS:
                        x = (int)_attributes[i].UnionData._float;
                        break;
                    case PlayerSubtitleAttributeType.REGION_Y_POS:
                        y = (int)_attributes[i].UnionData._float;
                        break;
                }
            }
            // A region attribute that is missing leaves its value at zero. If all four are
            // missing, Region is 0,0,0,0.
            Region = new Tizen.Multimedia.Rectangle(x, y, width, height);
            // A 100 by 50 region needs 100 * 50 * 4 = 20000 bytes. A zero width or height gives
            // zero, so nothing is copied and Subtitle stays null.
            int bufferSize = width * height * 4;//size of ARGB: per pixel-4.
            if (bufferSize > 0)
            {
                Subtitle = new byte[bufferSize];
                Marshal.Copy(sub, Subtitle, 0, bufferSize);
            }
        }

        /// <summary>
        /// Image, in byte array
        /// </summary>
        public byte[] Subtitle { get; }
        /// <summary>
        /// Rectangle contains information of area of image subtitle
        /// </summary>
        public Tizen.Multimedia.Rectangle Region { get; }
    }
}
