/*
 * Translates the string arguments of media voice commands into media enums. It uses one static
 * instance's lookup tables for repeat, zoom and rotate, plus a plain on/off check.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class MediaControlDictionary
    {
        private static MediaControlDictionary instance = new MediaControlDictionary();
        private readonly Dictionary<string, MediaRepeatMode> repeatDictionary;
        private readonly Dictionary<string, MediaZoomMode> zoomDictionary;
        private readonly Dictionary<string, MediaRotateMode> rotateDictionary;
        /// <summary>
        /// Keys compare with the default case-sensitive comparer, so repeat and zoom take lowercase
        /// words while rotate takes capitalized Left and Right.
        /// </summary>
        private MediaControlDictionary()
        {
            repeatDictionary = new Dictionary<string, MediaRepeatMode>
            {
                { "off", MediaRepeatMode.MEDIA_REPEAT_OFF },
                { "one", MediaRepeatMode.MEDIA_REPEAT_ONE },
                { "all", MediaRepeatMode.MEDIA_REPEAT_ALL },
            };
            zoomDictionary = new Dictionary<string, MediaZoomMode>
            {
                { "in", MediaZoomMode.MEDIA_ZOOM_IN },
                { "out", MediaZoomMode.MEDIA_ZOOM_OUT },
            };
            rotateDictionary = new Dictionary<string, MediaRotateMode>
            {
                { "Left", MediaRotateMode.MEDIA_ROTATE_LEFT },
                { "Right", MediaRotateMode.MEDIA_ROTATE_RIGHT },
            };
        }
        /// <summary>
        /// An unknown mode leaves repeatmode at the enum's default (zero) value. The
        /// MEDIA_REPEAT_OFF fallback applies only when TryGetValue throws, as it does for a null
        /// mode. The zoom and rotate lookups below follow the same pattern with their own
        /// fallbacks.
        /// </summary>
        internal static MediaRepeatMode GetRepeatMode(string mode)
        {
            MediaRepeatMode repeatmode;
            try
            {
                instance.repeatDictionary.TryGetValue(mode, out repeatmode);
            }
            catch (Exception)
            {
                repeatmode = MediaRepeatMode.MEDIA_REPEAT_OFF;
            }
            return repeatmode;
        }
        internal static MediaZoomMode GetZoomMode(string mode)
        {
            MediaZoomMode zoomMode;
            try
            {
                instance.zoomDictionary.TryGetValue(mode, out zoomMode);
            }
            catch (Exception)
            {
                zoomMode = MediaZoomMode.MEDIA_ZOOM_IN;
            }
            return zoomMode;
        }
        internal static MediaRotateMode GetRotateMode(string mode)
        {
            MediaRotateMode rotateMode;
            try
            {
                instance.rotateDictionary.TryGetValue(mode, out rotateMode);
            }
            catch (Exception)
            {
                rotateMode = MediaRotateMode.MEDIA_ROTATE_LEFT;
            }
            return rotateMode;
        }
        /// <summary>
        /// Only the exact string on gives MEDIA_FUNCTION_ON. Anything else, including null or On,
        /// gives MEDIA_FUNCTION_OFF.
        /// </summary>
        internal static MediaFunctionMode GetFunctionMode(string toggle)
        {
            if (toggle == "on")
                return MediaFunctionMode.MEDIA_FUNCTION_ON;
            else
                return MediaFunctionMode.MEDIA_FUNCTION_OFF;
        }
    }
}
