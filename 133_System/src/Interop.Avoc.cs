/*
 * Declares the managed entry points into the native AVOC library (Libraries.libavoc) for picture,
 * sound, game, color tone, backlight, energy saving and related TV settings. Many settings come as
 * a check, a get and a set function. Getters hand the value back through an out parameter, and
 * many calls also take a desktop_id and a save type. Enums cross the boundary as their underlying
 * integers, so their member values must equal the native numbers. Change notifications go through
 * the register functions, which take a signal name, a managed callback and a user-data pointer.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.System.Avoc;

internal static partial class Interop
{
    /// <summary>
    /// Holds no state; every member is a static Cdecl extern. Some functions return a raw int and
    /// others LibavocOriginEnum.avoc_error_e, so check each result in its own form. Setters often
    /// take LibavocOriginEnum types while the matching getters fill LibavocEnum types:
    /// avoc_set_game_mode takes avoc_game_mode_e, but avoc_get_game_mode yields AvocGameModee.
    /// Argument order differs as well. avoc_get_picture_mode puts out mode before save_type and
    /// avoc_get_game_mode puts it after, and each must match its native prototype. The group
    /// queries take blittable int arrays, which are pinned, so native writes land in them. The
    /// count must not exceed either array's length.
    /// </summary>
    internal static class Avocd
    {
        // avoc_set_welcome_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_welcome_mode(LibavocOriginEnum.avoc_setting_on_off_e on_off);

        // avoc_get_picture_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_picture_mode(int desktop_id, out Tizen.TV.System.Avoc.LibavocEnum.AvocPictureModee mode, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_set_picture_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_picture_mode(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocPictureModee mode, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_get_game_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_game_mode(int desktop_id, LibavocOriginEnum.avoc_save_type_e save_type, out Tizen.TV.System.Avoc.LibavocEnum.AvocGameModee mode);

        // avoc_set_game_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_game_mode(int desktop_id, LibavocOriginEnum.avoc_save_type_e save_type, LibavocOriginEnum.avoc_game_mode_e mode);

        // avoc_set_game_boost
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_game_boost(LibavocOriginEnum.avoc_setting_on_off_e on_off, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_get_game_boost
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_game_boost(out Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe on_off);

        // avoc_set_game_surround_sound
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_game_surround_sound(LibavocOriginEnum.avoc_setting_on_off_e on_off, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_get_game_surround_sound
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_game_surround_sound(out Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe on_off, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_set_sound_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_sound_mode(LibavocOriginEnum.avoc_audio_sound_mode_e mode, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_get_sound_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_sound_mode(out Tizen.TV.System.Avoc.LibavocEnum.AvocAudioSoundModee mode, LibavocOriginEnum.avoc_save_type_e save_type);

        // avoc_set_senior_mode 
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_senior_mode(LibavocOriginEnum.avoc_setting_on_off_e on_off);

        // avoc_get_senior_mode 
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_senior_mode(out Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe on_off);

        // avoc_get_hdr_status
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_hdr_status(out Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe on_off);

        //avoc_check_senior_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_senior_mode();

        //avoc_check_picture_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_picture_mode(int desktop_id);

        //avoc_check_picture_mode_by_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_picture_mode_by_mode(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocPictureModee mode);

        //avoc_check_game_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_game_mode(int desktop_id);

        //avoc_check_game_boost
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_game_boost();

        //avoc_check_game_surround_sound
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_game_surround_sound();

        //avoc_check_sound_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_sound_mode();

        //avoc_check_sound_mode_by_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_sound_mode_by_mode(LibavocOriginEnum.avoc_audio_sound_mode_e mode);

        //avoc_register_callback_id
        // avoc_register_callback
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long avoc_register_callback_id(string signalName, Tizen.TV.System.Avoc.Avocd.AvocCallback callback, IntPtr data);
        /// <summary>
        /// Same signature as avoc_register_callback_id, also returning a long. The delegate becomes
        /// a native function pointer that stays valid only while the managed delegate is reachable,
        /// so the caller must hold a reference until unregistering. The two unregister overloads
        /// share one C# name. Passing a long selects the one bound to avoc_unregister_callback_id,
        /// and passing an IntPtr selects the one whose EntryPoint is avoc_unregister_callback.
        /// </summary>
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long avoc_register_callback(string signalName, Tizen.TV.System.Avoc.Avocd.AvocCallback callback, IntPtr data);

        //avoc_unregister_callback_id
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void avoc_unregister_callback_id(long id);

        //avoc_unregister_callback
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "avoc_unregister_callback")]
        internal static extern LibavocEnum.AvocErrore avoc_unregister_callback_id(IntPtr data);

        // avoc_get_color_sensor_info
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_color_sensor_info(out Tizen.TV.System.Avoc.LibavocEnum.AvocColorSensorInfos colorSensor);

        // avoc_set_art_mode_condition
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_art_mode_condition(int condition, int val);

        // avoc_get_color_sensor_data
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_color_sensor_data(int info, out int val);

        // Color Tone Mode
        //avoc_check_color_tone
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_color_tone(int desktop_id);

        //avoc_check_color_tone_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_color_tone_mode(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocColorToneModee mode);

        //avoc_set_color_tone_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_color_tone_mode(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocColorToneModee mode, LibavocOriginEnum.avoc_save_type_e save_type);

        //avoc_get_color_tone_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_color_tone_mode(int desktop_id, out Tizen.TV.System.Avoc.LibavocEnum.AvocColorToneModee mode, LibavocOriginEnum.avoc_save_type_e save_type);

        /**
         * Auto Motion-Plus
         */

        //check_auto_motion_plus
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_auto_motion_plus(int desktop_id);

        //set_auto_motion_plus
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_auto_motion_plus(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocAutoMotionPluse motion, LibavocOriginEnum.avoc_save_type_e save_type);

        //get_auto_motion_plus
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_auto_motion_plus(int desktop_id, out Tizen.TV.System.Avoc.LibavocEnum.AvocAutoMotionPluse motion, LibavocOriginEnum.avoc_save_type_e save_type);

        // Audio format
        //avoc_check_audio_format
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_audio_format(Tizen.TV.System.Avoc.LibavocEnum.AvocAudioFormate audio_format);

        //avoc_get_audio_format
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_audio_format(out Tizen.TV.System.Avoc.LibavocEnum.AvocAudioFormate audio_format);

        //avoc_set_audio_format
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_audio_format(Tizen.TV.System.Avoc.LibavocEnum.AvocAudioFormate audio_format);

        //avoc_set_ai_illumination
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_ai_illumination(int status, LibavocOriginEnum.avoc_save_type_e save_type);

        //avoc_get_ai_illumination
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_ai_illumination(out int status);

        //avoc_check_ai_illumination
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_ai_illumination();

        //avoc_set_ai_audio_scene_based
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_ai_audio_scene_based(int onOff, LibavocOriginEnum.avoc_save_type_e save_type);

        //avoc_get_ai_audio_scene_based
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_ai_audio_scene_based(out int onOff);

        //avoc_check_ai_audio_scene_based
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_ai_audio_scene_based();

        //avoc_get_hdr_type
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_hdr_type(out Tizen.TV.System.Avoc.LibavocEnum.AvocHDRTypee hdrType);

        //avoc_check_dynamic_contrast
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_dynamic_contrast(int desktop_id);

        //avoc_set_dynamic_contrast
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_dynamic_contrast(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocDynamicContrastTypee value, Tizen.TV.System.Avoc.LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_dynamic_contrast
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_dynamic_contrast(int desktop_id, out Tizen.TV.System.Avoc.LibavocEnum.AvocDynamicContrastTypee value, Tizen.TV.System.Avoc.LibavocEnum.AvocSaveTypee save_type);

        //avoc_check_color_space
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_color_space(int desktop_id);

        //avoc_set_color_space
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_color_space(int desktop_id, Tizen.TV.System.Avoc.LibavocEnum.AvocColorSpaceTypee space, Tizen.TV.System.Avoc.LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_color_space
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_color_space(int desktop_id, out Tizen.TV.System.Avoc.LibavocEnum.AvocColorSpaceTypee space, Tizen.TV.System.Avoc.LibavocEnum.AvocSaveTypee save_type);

        //avoc_set_auto_volume
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_auto_volume(Tizen.TV.System.Avoc.LibavocEnum.AvocAutoVolumeTypee mode, Tizen.TV.System.Avoc.LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_auto_volume
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_auto_volume(out Tizen.TV.System.Avoc.LibavocEnum.AvocAutoVolumeTypee mode, Tizen.TV.System.Avoc.LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_fmm_signal_status
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_fmm_signal_status(out int status);

        //avoc_mlv_pre_focus_init
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_mlv_pre_focus_init(int vsinfo);

        /**
          * Set a value with Audio Dedicated Mixing control.
          *
          * @param[in] type	AvocDedicatedMixTypee
          * @param[in] onoff	Mixing ON/OFF (0/1)
          * @see	AvocDedicatedMixTypee
          * @return	avoc_error_e
          */
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_audio_dedicated_mixing(LibavocEnum.AvocDedicatedMixTypee type, int onoff);

        /*
         * Get a value with Audio Dedicated Mixing control.
         *
         * @param[out] type	AvocDedicatedMixTypee
         * @param[out]onoff	mixing ON/OFF (0/1)
         * @see	AvocDedicatedMixTypee
         * @return	avoc_error_e
         */
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_audio_dedicated_mixing(out LibavocEnum.AvocDedicatedMixTypee type, out int onoff);

        //avoc_check_eye_saver_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_eye_saver_mode();

        //avoc_set_eye_saver_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_eye_saver_mode(LibavocEnum.AvocEyeSaverModeTypee type);

        //avoc_get_eye_saver_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_eye_saver_mode(out LibavocEnum.AvocEyeSaverModeTypee type);

        //avoc_check_wide_gaming
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_check_wide_gaming();

        //avoc_set_wide_gaming
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_wide_gaming(LibavocEnum.AvocInputSourcee source, int onoff);

        //avoc_get_wide_gaming
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_wide_gaming(LibavocEnum.AvocInputSourcee source, out int onoff);

        //avoc_set_eye_saver_mode_with_save_type
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_eye_saver_mode_with_save_type(LibavocEnum.AvocEyeSaverModeTypee type, LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_eye_saver_mode_with_save_type
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_eye_saver_mode_with_save_type(out LibavocEnum.AvocEyeSaverModeTypee type, LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_ezcal_status
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_ezcal_status(out LibavocEnum.AvocSettingOnOffe on_off);

        //avoc_get_ezcal_status_by_pmode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_ezcal_status_by_pmode(LibavocEnum.AvocPictureModee mode, out LibavocEnum.AvocSettingOnOffe on_off);

        //avoc_set_game_mode_by_source
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_game_mode_by_source(LibavocEnum.AvocInputSourcee source, LibavocEnum.AvocGameModee game_mode, LibavocEnum.AvocSaveTypee save_type);


        //avoc_set_game_mode_without_edid
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_game_mode_without_edid(int desktop_id, LibavocEnum.AvocSaveTypee save_type, LibavocEnum.AvocGameModee mode);


        //avoc_set_new_home
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_new_home(int value);

        //avoc_get_video_gray_onoff
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_video_gray_onoff(out int on_off);

        //avoc_set_video_gray_onoff
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_video_gray_onoff(int on_off);

        //avoc_check_picture_mode_by_group
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_check_picture_mode_by_group(int desktop_id, int[] picture_modes, int[] picture_mode_visibility, int picture_mode_number);

        //avoc_get_ezcal_status_by_pmode_group
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_ezcal_status_by_pmode_group(int[] picture_modes, int[] ezcal_mode_visibility, int picture_mode_number);

        //avoc_get_dicom_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_dicom_mode(out LibavocEnum.AvocSettingOnOffe mode, LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_director_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_director_mode(out LibavocEnum.AvocSettingOnOffe mode, LibavocEnum.AvocSaveTypee save_type);

        //avoc_get_adaptive_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_adaptive_mode(out LibavocEnum.AvocSettingOnOffe mode, LibavocEnum.AvocSaveTypee save_type);

        //avoc_set_base_picture_mode_for_common_picture_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_base_picture_mode_for_common_picture_mode(LibavocEnum.AvocPictureModee mode);

        //avoc_set_common_picture_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_common_picture_mode(int on_off);

        //avoc_get_common_picture_mode
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_common_picture_mode(out int on_off);

        //avoc_get_backlight
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_backlight(int desktop_id, out int value, LibavocOriginEnum.avoc_save_type_e save_type);

        //avoc_set_backlight
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_backlight(int desktop_id, int value, LibavocOriginEnum.avoc_save_type_e save_type);

        //avoc_set_panel_mute
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_panel_mute(LibavocOriginEnum.avoc_setting_on_off_e on_off);

        //avoc_get_panel_mute_case_status
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_get_panel_mute_case_status(out LibavocEnum.AvocSettingOnOffe on_off);

        //avoc_set_energy_saving
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_set_energy_saving(int desktop_id, LibavocEnum.AvocSaveTypee save_type, LibavocEnum.AvocEnergySavinge value);

        //avoc_get_energy_saving
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int avoc_get_energy_saving(int desktop_id, LibavocEnum.AvocSaveTypee save_type, out LibavocEnum.AvocEnergySavinge value);

        //avoc_set_multipbp_onoff_in_multiview
        [DllImport(Libraries.libavoc, CallingConvention = CallingConvention.Cdecl)]
        internal static extern LibavocOriginEnum.avoc_error_e avoc_set_multipbp_onoff_in_multiview(int value);
    }
}
