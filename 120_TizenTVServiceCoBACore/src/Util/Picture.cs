/*
 * Reads the TV's current picture mode from the Avoc service and turns it into a localized label.
 * The enum overload of GetCurrentPictureMode performs the read and reports success as a bool. The
 * string overload calls it and then GetPictureMode, which folds many mode codes into one label
 * each. Each public entry point runs the privilege check first. On the string path, a failed read
 * or an unrecognised code yields the Unknown label and false.
 */
using System;
using Tizen.TV.System.Avoc;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    public sealed class Picture
    {
        /// <summary>
        /// Returns true only when AvocGetPictureMode returns 0 for the normal save type. The
        /// CheckDeadlock object wraps the whole read and is disposed on every return path,
        /// including the exception path.
        /// </summary>
        public static bool GetCurrentPictureMode(out LibavocEnum.AvocPictureModee pictureModeType) {
            FSPrivilegeUtil.PrivilegeChecker();
            using(new CheckDeadlock("GetCurrentPictureMode"))
            {
                // Assigned before the try because C# requires the out parameter to be definitely
                // assigned on the catch path, which returns without the call having completed.
                pictureModeType = LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID;

                try{
                    int ret = Avocd.AvocGetPictureMode(out pictureModeType, LibavocEnum.AvocSaveTypee.AVOC_SAVETYPE_NORMAL);
                    FSLogger.DebugC("AvocGetPictureMode return: %d1 /pictureMode: %s1", ret, FSLogger.GetEnumName(pictureModeType));
                    if( ret != 0) {
                        return false;
                    }
                }catch(Exception e){
                    // Exceptions from the Avoc call are logged and reported as false rather than
                    // propagated.
                    FSLogger.Exception(e);
                    return false;
                }

                return true;
            }
        }

        public static bool GetCurrentPictureMode(out string pictureModeText) {
            FSPrivilegeUtil.PrivilegeChecker();
            LibavocEnum.AvocPictureModee pictureModeType;
            // Example: a read of AVOC_PIC_MODE_MOVIE_4K_FHD gives the Movie text and true, while a
            // failed read gives the Unknown text and false without reaching GetPictureMode.
            if(GetCurrentPictureMode(out pictureModeType) == false) {
                pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Unknown);
                return false;
            }

            return GetPictureMode(pictureModeType, out pictureModeText);
        }

        /// <summary>
        /// Maps a mode code to its label text only, with no device access; several codes share each
        /// label, and true means the code was recognised.
        /// </summary>
        public static bool GetPictureMode(LibavocEnum.AvocPictureModee pictureModeType, out string pictureModeText) {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("pictureModeType: %s1", FSLogger.GetEnumName(pictureModeType));
            // Only the label is produced, so codes in the same group cannot be told apart from the
            // result; callers needing that must use the enum overload.
            switch(pictureModeType) {
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_DYNAMIC_MOVIE:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_DYNAMIC_EXTERNAL_INPUT:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_DYNAMIC_CLOUD_LIFE:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_FHD_DYNAMIC:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Dynamic);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_STANDARD_MOVIE:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_STANDARD_CLOUD_LIFE:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_STANDARD_HEVC:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_STANDARD_4K_FHD:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_UHD_STANDARD:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_FHD_STANDARD:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_UHD_STANDARD_SDRINHDR:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Standard);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_NATURAL_EXTERNAL_INPUT:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_NATURAL_4K_FHD:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Natural);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_MOVIE_EXTERNAL_INPUT:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_MOVIE_4K_FHD:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_HDR_MOVIE:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Movie);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_GAME_EXTERNAL_INPUT:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_HDR_GAME:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_GAME_4K_FHD:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_INVALID_FHD_GAME:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_STANDARD_HEVC_HTC:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_STANDARD_HEVC_HTC_OFF:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Game);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_HDR_PLUS_GAME:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_HDR_PLUS_GAME_ON:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.HdrPlus);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_FILM_MAKER_MODE:
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_FILM_MAKER_MODE_CROP:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.FilmMaker);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_AI_PICTURE_MOVIE_2018://589824
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_AI_PICTURE_MOVIE_2018_EASY:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Intelligent);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_RETAIL_BRIGHT: //327689
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.RetailBright);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PIC_MODE_RETAIL_BRIGHT_2017_1: //327690
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.RetailDark);
                    return true;
                case LibavocEnum.AvocPictureModee.AVOC_PICTURE_MODE_INVALID_STANDARD_ECO:
                case LibavocEnum.AvocPictureModee.AVOC_PICTURE_MODE_INVALID_UHD_STANDARD_ECO:
                case LibavocEnum.AvocPictureModee.AVOC_PICTURE_MODE_INVALID_UHD_DYNAMIC_ECO:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Eco);
                    return true;
                // Unlisted codes fall through to Unknown and false, including plain
                // AVOC_PIC_MODE_INVALID as left by a failed read.
                default:
                    pictureModeText = ResourceCommon.Text(ResourceCommon.TextType.Unknown);
                    return false;
            }
        }
    }
}
