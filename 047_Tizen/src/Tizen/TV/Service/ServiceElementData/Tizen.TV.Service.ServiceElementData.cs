using System;
using ServiceEncodingType;
using Tizen.TV.Service.ServiceElementData.Privilege;
/// <summary>
/// ServiceElement class
/// </summary>
namespace Tizen.TV.Service.ServiceElementData
{
    /// <summary>
    /// Audio encoding types.
    /// </summary>
    public enum AudioEncodingType
    {
        /// <summary>
        /// Invaild
        /// </summary>
        ENCODING_NONE = (int)ServiceEncodingType.AudioEncoding.ENCODING_NONE,
        /// <summary>
        /// MPEG type
        /// </summary>
        MPEG = (int)ServiceEncodingType.AudioEncoding.MPEG,
        /// <summary>
        /// AC3 type
        /// </summary>
        AC3 = (int)ServiceEncodingType.AudioEncoding.AC3,
        /// <summary>
        /// AAV type
        /// </summary>
        AAV = (int)ServiceEncodingType.AudioEncoding.AAV,
        /// <summary>
        /// HEAAV type
        /// </summary>
        HEAAV = (int)ServiceEncodingType.AudioEncoding.HEAAV,
        // Named by the Setting package (006).
        AAC = AAV,
        HEAAC = HEAAV
    };

    /// <summary>
    /// Subtitle mode types.
    /// </summary>
    public enum SubtitleMode
    {
        /// <summary>
        /// Normal type
        /// </summary>
        Normal = (int)ServiceEncodingType.SubtitleMode.Normal,
        /// <summary>
        /// HardOfHearing type
        /// </summary>
        HardOfHearing = (int)ServiceEncodingType.SubtitleMode.HardOfHearing,
        /// <summary>
        /// Maximum value of SubtitleMode type.
        /// </summary>
        Max = (int)ServiceEncodingType.SubtitleMode.Max
    };

    /// <summary>
    /// ServiceElementData static class
    /// </summary>
    public static class ServiceElementData
    {
        /// <summary>
        /// Created once by the static initializer; if Cynara setup or reading the label fails here,
        /// the type fails to initialize and every method of this class throws
        /// TypeInitializationException.
        /// </summary>
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// This API returns the count of subtitle language list.
        /// </summary>
        /// <returns>Count of subtitle languagelist.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static int GetSizeOfSubtitleLanguageList()
        {
            // Each call checks the privilege again before touching the native service, so a
            // revoked permission takes effect on the next call.
            try {
                privTest.PrivilegeChecker();
                int ret = Interop.CoreAppServiceAPI.get_size_of_subtitle_list();
                Log.Info("CoreAppServiceAPI", "get_size_of_subtitle_list: " + ret);
                return ret;
            }
            catch (MethodAccessException ex) {
                // A denied check surfaces as a plain Exception with the MethodAccessException kept
                // as inner exception; exceptions other than MethodAccessException pass through
                // unwrapped.
                throw new Exception("Access Denied", ex);
            }
        }

        /// <summary>
        /// This API returns the count of audio language list.
        /// </summary>
        /// <returns>Count of audio language list.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static int GetSizeOfAudioLanguageList()
        {
            // Same shape as the subtitle count: check, native call, log, return.
            try {
                privTest.PrivilegeChecker();
                int ret = Interop.CoreAppServiceAPI.get_size_of_audio_list();
                Log.Info("CoreAppServiceAPI", "get_size_of_audio_list: " + ret);
                return ret;
            }
            catch (MethodAccessException ex) {
                throw new Exception("Access Denied", ex);
            }
        }

        /// <summary>
        /// This API returns language code of subtitle list for particular index.
        /// </summary>
        /// <param name="index">Index of the language list</param>
        /// <returns>The subtitle language code.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static int GetSubtitleLanguageCode(int index)
        {
            // The index is passed through without a range check against
            // GetSizeOfSubtitleLanguageList; whatever the native call returns for an out-of-range
            // index is returned as is.
            try {
                privTest.PrivilegeChecker();
                int ret = Interop.CoreAppServiceAPI.get_subtitle_language_code_for_index(index);
                Log.Info("CoreAppServiceAPI", "get_subtitle_language_code_for_index index="+ index +"ret=" + ret);
                return ret;
            }
            catch (MethodAccessException ex) {
                throw new Exception("Access Denied", ex);
            }
        }

        /// <summary>
        /// This API returns language code fo audio list for particular index.
        /// </summary>
        /// <param name="index">Index of the list language</param>
        /// <returns>The audio language code.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static int GetAudioLanguageCode(int index)
        {
            // The index is not checked against GetSizeOfAudioLanguageList before the native call.
            try {
                privTest.PrivilegeChecker();
                int ret = Interop.CoreAppServiceAPI.get_audio_language_code_for_index(index);
                Log.Info("CoreAppServiceAPI", "get_audio_language_code_for_index index="+ index +"ret=" + ret);
                return ret;
            }
            catch (MethodAccessException ex) {
                throw new Exception("Access Denied", ex);
            }
        }

        /// <summary>
        /// This API returns selected audio encoding type for particular index.
        /// </summary>
        /// <param name="index">Index of the audio Encoding</param>
        /// <returns>The selected audio encoding type.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static AudioEncodingType GetAudioEncodingType(int index)
        {
            // The native enum is cast by value, so any number the service returns becomes an
            // AudioEncodingType even if no named member matches; -1 maps to ENCODING_NONE.
            try {
                privTest.PrivilegeChecker();
                // The cast is valid only while the public enum values stay equal to the interop
                // AudioEncoding values they are defined from.
                AudioEncodingType ret = (AudioEncodingType) Interop.CoreAppServiceAPI.get_audio_encoding_for_index(index);
                Log.Info("CoreAppServiceAPI", "get_audio_encoding_for_index index="+ index +"ret=" + ret);
                return ret;
            }
            catch (MethodAccessException ex) {
                throw new Exception("Access Denied", ex);
            }
        }

        /// <summary>
        /// This API returns subtitle mode type for particular index.
        /// </summary>
        /// <param name="index">index : Index of the subtitle list</param>
        /// <returns>The current subtitle mode.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static SubtitleMode GetSubtitleModeType(int index)
        {
            // As with the audio encoding, an unknown native value is cast through unchanged, so
            // callers may see a value outside Normal and HardOfHearing.
            try {
                privTest.PrivilegeChecker();
                SubtitleMode ret = (SubtitleMode) Interop.CoreAppServiceAPI.get_subtitle_mode_for_index(index);
                Log.Info("CoreAppServiceAPI", "get_subtitle_mode_for_index index="+ index +"ret=" + ret);
                return ret;
            }
            catch (MethodAccessException ex) {
                throw new Exception("Access Denied", ex);
            }
        }
    }
}
