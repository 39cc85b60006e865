/*
 * Declares the P/Invoke entry points into the native unipicture library, which the Unipicture
 * class uses to create, parse, decode, render and destroy pictures and to drive displays, scalers
 * and transition effects. Every import uses Cdecl, and the EntryPoint string, not the C# name,
 * must match the exported symbol. Per-picture calls take a PictureHandle and effect calls take an
 * EffectHandle. Each handle wraps a single sequential IntPtr field that stands in for the native
 * pointer. Some callers turn the returned PictureErrorCode into an exception through
 * ThrowIfFailed, others discard it, and the void imports report nothing.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Provides Unipicture interop functions.
/// </summary>
internal static partial class Interop
{
    internal static partial class Unipicture
    {
        /// <summary>
        /// Unipicture.InitDisplay passes 0 and InitDisplayForNUI passes 1, each time just before
        /// InitDisplay or InitDisplayByScaler.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_display_window_type")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetWindowType(int type);

        /// <summary>
        /// Used when multimode is off; in multimode the wrapper calls InitDisplayByScaler instead.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_init_display")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode InitDisplay(IntPtr winHandle);

        /// <summary>
        /// The native side writes the created handle through ref straight into the caller's
        /// PictureHandle field, so the field holds it only after this returns.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_create_from_buffer")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode CreateHandleFromBuffer(IntPtr buffer, int size, ref Tizen.TV.Multimedia.PictureHandle picture);

        /// <summary>
        /// The url string is marshalled as a temporary null-terminated copy for the call; the
        /// handle comes back through ref as in the buffer variant.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_create_from_url")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode CreateHandleFromUrl(string url, ref Tizen.TV.Multimedia.PictureHandle picture);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_geometry_size")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetGeometrySize(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureGeometryMode geoSize);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_window")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetWindowHandle(Tizen.TV.Multimedia.PictureHandle picture, int winHandle);

        /// <summary>
        /// objHandle is a plain IntPtr, so either handle converts into it: the wrapper passes the
        /// effect handle for EVENT_EFFECT and the picture handle otherwise. The function pointer
        /// handed to native code works only while the delegate stays reachable, hence the wrapper's
        /// callback array.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_add_event_callback")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode AddEventCallback(IntPtr objHandle, Tizen.TV.Multimedia.UnipictureEventType eventType, Tizen.TV.Multimedia.UnipictureEventHandler callback);

        /// <summary>
        /// Parse, Decode and Render act on a handle filled by a Create import; the wrapper exposes
        /// them separately and does not enforce their order.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_parse")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode Parse(Tizen.TV.Multimedia.PictureHandle picture);

        /// <summary>
        /// Declared unsafe because it takes a raw pointer; Unipicture.Decode passes a null pointer,
        /// so managed code supplies no decode parameters.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_decode")]
        internal unsafe static extern Tizen.TV.Multimedia.PictureErrorCode Decode(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureDecodeParam* decodeParam);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_render")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode Render(Tizen.TV.Multimedia.PictureHandle picture);

        /// <summary>
        /// The wrapper zeroes _pictureHandle after this, and Dispose calls it only while the field
        /// is non-zero.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_destroy")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode DestroyPicturHandle(ref Tizen.TV.Multimedia.PictureHandle picture);

        /// <summary>
        /// Called with IntPtr.Zero when multimode is off; DestroyDisplayByScaler covers multimode.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_destroy_display")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode DestroyDisplay(IntPtr winHandle);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_zoom")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode Zoom(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureZoomRect rect, float ratio);

        /// <summary>
        /// angle is forwarded unchanged, e.g. 0, 90, 180 or 270; no managed check limits it.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_rotate")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode Rotate(Tizen.TV.Multimedia.PictureHandle picture, int angle);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_play_mode")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetPlayMode(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipicturePlayMode mode);

        /// <summary>
        /// usrData passes through as an opaque pointer; the wrapper neither allocates nor frees
        /// what it points to.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_callback_userdata")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetCallbackUserdata(Tizen.TV.Multimedia.PictureHandle picture, IntPtr usrData);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_display_value")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetDisplayFlag(Tizen.TV.Multimedia.PictureHandle picture, int needDisplay);

        /// <summary>
        /// Unipicture.DisplayRawData receives param by value, so native writes into param never
        /// reach its caller, while writes to picture reach _pictureHandle.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_display_raw_data")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode DisplayRawData(ref Tizen.TV.Multimedia.UnipictureDisplayParam param, ref Tizen.TV.Multimedia.PictureHandle picture);

        /// <summary>
        /// Returns a raw IntPtr instead of a PictureErrorCode, so there is no status to check.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_get_ecore_wl_window_handle")]
        internal static extern IntPtr GetNativeHandle(IntPtr winHandle);

        /// <summary>
        /// Takes no picture handle. The wrapper calls it only outside multimode; in multimode it
        /// keeps the type in _scalerType for the ByScaler and ToInstance imports instead.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_scaler_type")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetScalerType(Tizen.TV.Multimedia.UnipictureScalerType type);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_picture_area")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetPictureDisplayArea(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureZoomRect rect);

        /// <summary>
        /// PhotoWindowControl.SetDisplayArea reaches this import through Unipicture.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_move_display_area")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode MovePictureDisplayArea(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureZoomRect rect);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_mixer_mode")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetMixerMode(int value);

        /// <summary>
        /// bool uses default marshalling as a four-byte BOOL, non-zero for true.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_mixer_render")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetMixerRender(Tizen.TV.Multimedia.PictureHandle picture, bool value);

        /// <summary>
        /// Returns void, like SetAvocFlag, ResetBlurObj and the effect imports, so failure cannot
        /// reach managed code.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_zorder_type")]
        internal static extern void SetZorderType(int value);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_avoc_flag")]
        internal static extern void SetAvocFlag(Tizen.TV.Multimedia.UnipictureAvocFlag value);

        /// <summary>
        /// SetAlpha, SetSupportHeic, SetSupportBlurBG and EnableStandAlone take a plain int and no
        /// handle, and the wrapper ignores the code each returns.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_alpha")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetAlpha(int value);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_force_use_sw_decode")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode ForceUseSWDecode(Tizen.TV.Multimedia.PictureHandle picture);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_appui_type")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetAppUIType(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureAppUIType value);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_support_heic")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetSupportHeic(int value);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_disable_8krender")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode Disable8KRender();

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_support_blurbg")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetSupportBlurBG(int value);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_enable_stand_alone")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode EnableStandAlone(int value);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_reset_blur_obj")]
        internal static extern void ResetBlurObj();

        /// <summary>
        /// Called from a static wrapper after the privilege check, so it can run before any picture
        /// handle exists.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_window_mode")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetWindowMode(int rotated, int width, int height);

        /// <summary>
        /// The wrapper stores enable != 0 in the static _multimode before this call, and that flag
        /// picks the display path in InitDisplayForNUI and DestroyDisplay across instances.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_enable_multimode")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode EnableMultiMode(int enable);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_init_display_byscaler")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode InitDisplayByScaler(IntPtr winHandle, Tizen.TV.Multimedia.UnipictureScalerType type);

        /// <summary>
        /// Takes only the scaler type; the wrapper passes the same _scalerType it gave
        /// InitDisplayByScaler.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_destroy_display_byscaler")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode DestroyDisplayByScaler(Tizen.TV.Multimedia.UnipictureScalerType type);

        /// <summary>
        /// Called when a display is initialised after a handle exists and when a handle is created
        /// after the display, so either order binds the handle to _scalerType.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_scaler_type_to_instance")]
        internal static extern Tizen.TV.Multimedia.PictureErrorCode SetScalerTypeToInstance(Tizen.TV.Multimedia.PictureHandle picture, Tizen.TV.Multimedia.UnipictureScalerType type);

        /// <summary>
        /// Returns nothing; the effect handle written through ref is the only result.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_create_transition_effect")]
        internal static extern void CreateTransitionEffect(Tizen.TV.Multimedia.UnipictureEffectType type, ref Tizen.TV.Multimedia.EffectHandle effect);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_run_transition_effect")]
        internal static extern void RunTransitionEffect(Tizen.TV.Multimedia.EffectHandle effect, string url);

        /// <summary>
        /// The wrapper zeroes _effectHandle afterwards, and Dispose calls this only while it is
        /// non-zero.
        /// </summary>
        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_destroy_transition_effect")]
        internal static extern void DestroyTransitionEffect(ref Tizen.TV.Multimedia.EffectHandle effect);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_effect_type")]
        internal static extern void SetEffectType(Tizen.TV.Multimedia.EffectHandle effect, Tizen.TV.Multimedia.UnipictureEffectType type);

        [DllImport(Libraries.Unipicture, CallingConvention = CallingConvention.Cdecl, EntryPoint = "unipicture_set_effect_portrait")]
        internal static extern void SetEffectPortrait(Tizen.TV.Multimedia.EffectHandle effect, int mode);
    }
}
