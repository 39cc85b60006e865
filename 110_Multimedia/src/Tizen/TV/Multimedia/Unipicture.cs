using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

using Tizen.TV.NUI.VideoWindowControl;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Handle pointer data structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PictureHandle
    {
        /// <summary>
        /// Picture handle pointer data. This value is a pointer varible.
        /// </summary>
        private IntPtr _nPtr;

        /// <summary>
        /// The struct wraps exactly one IntPtr with sequential layout, so it marshals as a bare
        /// native pointer. Passed by ref, it becomes the address of that pointer, which lets native
        /// create and destroy calls write a new handle back.
        /// </summary>
        private PictureHandle(IntPtr nPtr)
        {
            _nPtr = nPtr;
        }

        /// <summary>
        /// To convert value from IntPtr type to PictureHandle type
        /// </summary>
        /// <param name="value">The IntPtr value</param>
        public static implicit operator PictureHandle(IntPtr value)
        {
            // Lets handle fields start as IntPtr.Zero and lets native results be stored without a
            // cast.
            return new PictureHandle(value);
        }

        /// <summary>
        /// To convert value from PictureHandle type to IntPtr type
        /// </summary>
        /// <param name="param">The PictureHandle value</param>
        public static implicit operator IntPtr(PictureHandle param)
        {
            // Used where a raw pointer is needed, such as the zero check in InitDisplayForNUI and
            // the object handle given to AddEventCallback.
            return param._nPtr;
        }
    }

    /// <summary>
    /// Handle pointer data structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EffectHandle
    {
        /// <summary>
        /// Effect handle pointer data. This value is a pointer varible.
        /// </summary>
        private IntPtr _nPtr;

        /// <summary>
        /// Initialize <see cref="EffectHandle"/>
        /// </summary>
        /// <param name="nPtr">Effect native pointer</param>
        private EffectHandle(IntPtr nPtr)
        {
            // Same single-pointer layout as PictureHandle, so CreateTransitionEffect and
            // DestroyTransitionEffect can write the effect handle back through ref.
            _nPtr = nPtr;
        }

        /// <summary>
        /// To convert value from IntPtr type to EffectHandle type
        /// </summary>
        /// <param name="value">The IntPtr value</param>
        public static implicit operator EffectHandle(IntPtr value)
        {
            return new EffectHandle(value);
        }

        /// <summary>
        /// To convert value from EffectHandle type to IntPtr type
        /// </summary>
        /// <param name="param">The EffectHandle value</param>
        public static implicit operator IntPtr(EffectHandle param)
        {
            // Used when an effect handle goes to AddEventCallback for EVENT_EFFECT, which takes a
            // raw pointer.
            return param._nPtr;
        }
    }

    /// <summary>
    /// Handle pointer data structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DecodeParamHandle
    {
        /// <summary>
        /// Decode parameter handle pointer data. This value is a pointer varible.
        /// </summary>
        private IntPtr _nPtr;

        /// <summary>
        /// Initialize <see cref="DecodeParamHandle"/>
        /// </summary>
        /// <param name="nPtr">Decode parameter native pointer</param>
        private DecodeParamHandle(IntPtr nPtr)
        {
            // Same single-pointer layout as PictureHandle.
            _nPtr = nPtr;
        }

        /// <summary>
        /// To convert value from IntPtr type to DecodeParamHandle type
        /// </summary>
        /// <param name="value">The IntPtr value</param>
        public static implicit operator DecodeParamHandle(IntPtr value)
        {
            return new DecodeParamHandle(value);
        }

        /// <summary>
        /// To convert value from DecodeParamHandle type to IntPtr type
        /// </summary>
        /// <param name="param">The DecodeParamHandle value</param>
        public static implicit operator IntPtr(DecodeParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// It provides the methods to play image files.
    /// </summary>
    /// <remarks>
    /// Privilege: http://tizen.org/privilege/internal/default/platform
    /// </remarks>
    public class Unipicture : IDisposable
    {
        /// <summary>
        /// CynaraCheck result that counts as granted; every other value makes CheckCynara throw.
        /// </summary>
        private const int CynaraAccessAllowed = 2;
        /// <summary>
        /// One slot per UnipictureEventType, indexed by its value 0 to 4. Each delegate registered
        /// on this instance is kept here so it stays reachable as long as the instance, whose
        /// Dispose or finaliser destroys the native objects holding its function pointer.
        /// Registering an event type again on the same instance replaces that slot.
        /// </summary>
        private readonly UnipictureEventHandler[] _instanceEventcallbacks = new UnipictureEventHandler[5];
        /// <summary>
        /// Guards writes to _instanceEventcallbacks only; the native calls run outside the lock.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Process-wide and set only by EnableMultiMode. It switches the paths of
        /// InitDisplayForNUI, DestroyDisplay and SetScalerType for every instance, including ones
        /// created earlier.
        /// </summary>
        private static bool _multimode = false;
        /// <summary>
        /// Zero until CreateFromBuffer or CreateHandleFromUrl succeeds; picture calls made before
        /// then pass a zero handle.
        /// </summary>
        private PictureHandle _pictureHandle = IntPtr.Zero;
        /// <summary>
        /// Zero until CreateTransitionEffect runs; the effect methods and EVENT_EFFECT registration
        /// use it.
        /// </summary>
        private EffectHandle _effectHandle = IntPtr.Zero;
        private bool _disposed = false;
        /// <summary>
        /// Set only in multimode, by InitDisplayForNUI, and cleared by DestroyDisplay. While it is
        /// set, newly created pictures get _scalerType pushed to them.
        /// </summary>
        private bool _displayInitDone = false;
        /// <summary>
        /// Per-instance scaler. In multimode SetScalerType only stores it, and it is applied when
        /// the display is initialised or a picture is created.
        /// </summary>
        private UnipictureScalerType _scalerType = UnipictureScalerType.ScalerMain;

        /// <summary>
        /// Creates a new instance of the Unipicture class.
        /// </summary>
        /// <remarks>
        /// Privilege: http://tizen.org/privilege/internal/default/platform
        /// </remarks>
        /// <exception cref="PlatformNotSupportedException">Thrown on platform except Tizen TV.</exception>
        /// <exception cref="MethodAccessException">Thrown when privilege check failed.</exception>
        public Unipicture()
        {
            // Only the privilege check runs here, and it throws MethodAccessException when the
            // check fails. No native object exists until a Create method is called.
            CheckCynara();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Unipicture"/> class and releases unmanaged resources.
        /// </summary>
        /// <remarks>
        /// Privilege: http://tizen.org/privilege/internal/default/platform
        /// </remarks>
        ~Unipicture()
        {
            // Finaliser path: disposing is false, so only the native objects are released.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and optionally managed resources used by the Unipicture.
        /// </summary>
        /// <remarks>
        /// Privilege: http://tizen.org/privilege/internal/default/platform
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already run, so the finaliser would have nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and optionally managed resources used by the Unipicture.
        /// </summary>
        /// <param name="disposing">If true, releases unmanaged and managed resources.<br />If false, releases only unmanaged resources.</param>
        /// <remarks>
        /// Privilege: http://tizen.org/privilege/internal/default/platform
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first, from Dispose or the finaliser, return here.
            if (_disposed)
            {
                return;
            }

            // No managed resources are held, so this branch is empty. Both paths go on to destroy
            // any native picture and effect objects still held; DestroyPicturHandle and
            // DestroyTransitionEffect also zero the handle fields.
            if (disposing)
            {
                // Release managed resources
            }

            // Release unmanaged resources
            if ((IntPtr)_pictureHandle != IntPtr.Zero)
            {
                DestroyPicturHandle();
            }
            if ((IntPtr)_effectHandle != IntPtr.Zero)
            {
                DestroyTransitionEffect();
            }
            // Set last, so a second call returns early.
            _disposed = true;
        }

        /// <summary>
        /// Description: This function gets the picture handle of Unipicture object.
        /// </summary>
        /// <value>The picture handle of Unipicture.</value>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <since_tizen>3</since_tizen>
        public PictureHandle Handle => _pictureHandle;

        /// <summary>
        /// Initializes display.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="winHandle">Window handle</param>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        /// <seealso cref="DestroyDisplay"/>
        public void InitDisplay(IntPtr winHandle)
        {
            // SetWindowType takes no picture handle, so the type is set again before each init.
            // InitDisplayForNUI sets 1 where this sets 0. A failure throws before InitDisplay
            // runs.
            Interop.Unipicture.SetWindowType(0).ThrowIfFailed("failed to set window type");

            // This path does not read the multimode flag; in multimode, InitDisplayForNUI is the
            // path that inits per scaler.
            Interop.Unipicture.InitDisplay(winHandle).ThrowIfFailed("failed to init display");
        }

        /// <summary>
        /// Initializes display which have Window/Ecore Wl2 window object.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="winHandle">Window handle</param>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        /// <seealso cref="DestroyDisplay"/>
        public void InitDisplayForNUI(IntPtr winHandle)
        {
            // Single mode inits one display for the process. Multimode inits one display per
            // scaler type using this instance's _scalerType, so SetScalerType has to come before
            // this call.
            if (!_multimode)
            {
                Interop.Unipicture.SetWindowType(1).ThrowIfFailed("failed to set window type");

                Interop.Unipicture.InitDisplay(winHandle).ThrowIfFailed("failed to init display");
            }
            else
            {
                Interop.Unipicture.SetWindowType(1).ThrowIfFailed("failed to set window type");

                Interop.Unipicture.InitDisplayByScaler(winHandle, _scalerType);

                // MEMO: set scaler type to handle Instance which created first.
                if ((IntPtr)_pictureHandle != IntPtr.Zero)
                {
                    // A picture created before the display init did not get the scaler push in
                    // CreateFromBuffer or CreateHandleFromUrl, so it gets the type here. Pictures
                    // created later get it there.
                    Interop.Unipicture.SetScalerTypeToInstance(_pictureHandle, _scalerType);
                }

                // Lets later Create calls on this instance apply _scalerType themselves.
                _displayInitDone = true;
            }
        }

        /// <summary>
        /// Obtains the Ecore_Wl2_Window object from Window object.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="winHandle">The Window object</param>
        /// <returns>Ecore_Wl2_Window object</returns>
        /// <since_tizen>11</since_tizen>
        /// <seealso cref="InitDisplay"/>
        /// <seealso cref="DestroyDisplay"/>
        public IntPtr GetNativeHandle(IntPtr winHandle)
        {
            // Returns the native pointer directly; there is no status code to check.
            return Interop.Unipicture.GetNativeHandle(winHandle);
        }

        /// <summary>
        /// Imports a Unipicture object handle from data buffer.
        /// If input raw data buffer, this parameter indicates the buffer size in bytes.<br />
        /// If NULL, buffer should be NULL and buffer size should be the length of URL uri string.<br />
        /// We can also use this parameter to extract media data from an URL. uri must be
        /// NULL terminated.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="buffer">Buffer pointer</param>
        /// <param name="size">Buffer size</param>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        public void CreateFromBuffer(IntPtr buffer, int size)
        {
            // The native call writes the new handle into _pictureHandle through ref. On failure it
            // throws before the scaler push.
            Interop.Unipicture.CreateHandleFromBuffer(buffer, size, ref _pictureHandle).ThrowIfFailed("failed to create picture object from buffer");

            // In multimode the scaler type is attached per picture. If the display is not
            // initialised yet, InitDisplayForNUI attaches it instead.
            if (_multimode && _displayInitDone)
            {
                Interop.Unipicture.SetScalerTypeToInstance(_pictureHandle, _scalerType);
            }
        }

        /// <summary>
        /// Imports a Unipicture object handle from Url.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="url">Target URL</param>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        public void CreateHandleFromUrl(string url)
        {
            // url is marshalled as a null-terminated string, and the new handle is written into
            // _pictureHandle through ref.
            Interop.Unipicture.CreateHandleFromUrl(url, ref _pictureHandle).ThrowIfFailed("failed to create picture object from url");

            // Same scaler push as CreateFromBuffer, so both creation paths leave the picture on
            // this instance's scaler.
            if (_multimode && _displayInitDone)
            {
                Interop.Unipicture.SetScalerTypeToInstance(_pictureHandle, _scalerType);
            }
        }

        /// <summary>
        /// Sets a pictures geometry size.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="geoSize">Geometry mode</param>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        public void SetGeometrySize(UnipictureGeometryMode geoSize)
        {
            Interop.Unipicture.SetGeometrySize(_pictureHandle, geoSize).ThrowIfFailed("picture handle is invalid");
        }

        /// <summary>
        /// Adds event callback.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="eventType">Event type</param>
        /// <param name="callback">Event Callback method</param>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        public void AddEventCallback(UnipictureEventType eventType, UnipictureEventHandler callback)
        {
            // The bounds match the five slots of _instanceEventcallbacks. A cast value such as 7
            // or -1 would otherwise index outside the array.
            if (eventType < UnipictureEventType.EVENT_PARSE || eventType > UnipictureEventType.EVENT_RESOURCE)
            {
                throw new ArgumentException("Input value is invalid");
            }

            // The delegate is stored before native registration, so it is still held if
            // registration throws.
            lock (_locker)
            {
                // Convert.ToInt32 yields the enum's underlying value; for example, EVENT_EFFECT
                // uses slot 3.
                int eventNum = Convert.ToInt32(eventType);
                _instanceEventcallbacks[eventNum] = callback;
            }

            // Effect events attach to the transition effect, not the picture.
            // CreateTransitionEffect must run before EVENT_EFFECT is registered, or a zero effect
            // handle is passed.
            if (eventType == UnipictureEventType.EVENT_EFFECT)
            {
                Interop.Unipicture.AddEventCallback(_effectHandle, eventType, callback).ThrowIfFailed("effect handle is invalid");
            }
            else
            {
                // All other event types attach to the picture, which needs CreateFromBuffer or
                // CreateHandleFromUrl first.
                Interop.Unipicture.AddEventCallback(_pictureHandle, eventType, callback).ThrowIfFailed("picture handle is invalid");
            }
        }

        /// <summary>
        /// Parses a picture from a buffer.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
        public void Parse()
        {
            Interop.Unipicture.Parse(_pictureHandle).ThrowIfFailed("parse error");
        }

        /// <summary>
        /// Decodes a picture into raw data.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <since_tizen>11</since_tizen>
#pragma warning disable CS0419
        public unsafe void Decode()
        {
            // A null parameter pointer is passed, so no UnipictureDecodeParam reaches the native
            // decode. SetPlayMode has to be called before this.
            Interop.Unipicture.Decode(_pictureHandle, (UnipictureDecodeParam*)IntPtr.Zero).ThrowIfFailed("decode error");
        }

#pragma warning restore CS0419

        /// <summary>
        /// Render decoded raw data.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <exception cref="InvalidOperationException">Thrown when display initialization failed.</exception>
        /// <remarks>
        /// If Unipicture is a handle of image, image is displayed on window once this function is called.
        /// NUI needs to initialize the Display with InitDisplayForNUI(IntPtr winHandle) once,
        /// and call Render function every time the image is changed.
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void Render()
        {
            // Call again after Zoom, SetPictureDisplayArea or MovePictureDisplayArea for the
            // change to show.
            Interop.Unipicture.Render(_pictureHandle).ThrowIfFailed("render error");
        }

        /// <summary>
        /// Destroys Unipicture handle.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <since_tizen>11</since_tizen>
        public void DestroyPicturHandle()
        {
            // Passed by ref so the native side can write the handle back into _pictureHandle.
            Interop.Unipicture.DestroyPicturHandle(ref _pictureHandle);
            _pictureHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Destroys a window.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <exception cref="InvalidOperationException">Thrown when display destroying failed.</exception>
        /// <since_tizen>11</since_tizen>
        public void DestroyDisplay()
        {
            // Mirrors InitDisplayForNUI. Single mode tears down the process display; multimode
            // tears down only the display of this instance's scaler, so _scalerType must still
            // match the type used at init.
            if (!_multimode)
            {
                Interop.Unipicture.DestroyDisplay(IntPtr.Zero).ThrowIfFailed("destroy dispaly failed");
            }
            else
            {
                Interop.Unipicture.DestroyDisplayByScaler(_scalerType);
                // Cleared so pictures created after this are no longer pushed to the destroyed
                // scaler display.
                _displayInitDone = false;
            }
        }

        /// <summary>
        /// Zooms in or out a picture.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="rect">Target area to zoom</param>
        /// <param name="ratio">Zoom ratio</param>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <remarks>
        /// This behavior operates crop of picture.<br />
        /// If Secondary Display is on, you have to call SetScalerType().<br />
        /// After call the Zoom() function, call the Render() function
        /// </remarks>
        /// <seealso cref="SetScalerType"/>
        /// <since_tizen>11</since_tizen>
        public void Zoom(UnipictureZoomRect rect, float ratio)
        {
            // rect is passed by value and ratio as a 32-bit float. With a secondary display, the
            // scaler type has to be set first, and Render must follow.
            Interop.Unipicture.Zoom(_pictureHandle, rect, ratio).ThrowIfFailed("invalid handle");
        }

        /// <summary>
        /// Sets callback user data
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="usrData">User data</param>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <since_tizen>11</since_tizen>
        public void SetCallbackUserdata(IntPtr usrData)
        {
            // usrData goes to native as an opaque pointer; this wrapper never reads it.
            Interop.Unipicture.SetCallbackUserdata(_pictureHandle, usrData).ThrowIfFailed("invalid handle");
        }

        /// <summary>
        /// Sets whether display needed or not.
        /// If zoom behavior modify a picture, value set 0.
        /// Or value set 1.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">Display value to use</param>
        /// <since_tizen>11</since_tizen>
        public void SetDisplayValue(int value)
        {
            Interop.Unipicture.SetDisplayFlag(_pictureHandle, value);
        }

        /// <summary>
        /// Displays raw data.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="param">Display parameter</param>
        /// <remarks>
        /// If the app use this function, window type must be #VCOS_ECORE.
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void DisplayRawData(UnipictureDisplayParam param)
        {
            // Both arguments go by ref. param is passed as a pointer to this method's copy, and
            // the native side may write the picture handle back into _pictureHandle.
            Interop.Unipicture.DisplayRawData(ref param, ref _pictureHandle);
        }

        /// <summary>
        /// Sets a scaler type
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="type">Scaler Type</param>
        /// <remarks>
        /// This setting is necessary when the display multilayer.<br />
        /// Default type is #PICTURE_SCALER_MAIN
        /// </remarks>
        /// <seealso cref="Zoom"/>
        /// <since_tizen>11</since_tizen>
        public void SetScalerType(UnipictureScalerType type)
        {
            if (!_multimode)
            {
                // Single mode: the scaler is set in native at once, and _scalerType keeps its old
                // value.
                Interop.Unipicture.SetScalerType(type);
            }
            else
            {
                // Multimode: the type is only stored. It reaches native at the next
                // InitDisplayForNUI, at a Create call after display init, or at DestroyDisplay.
                _scalerType = type;
            }
        }

        /// <summary>
        /// Sets a display area.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="rect">Target area to display</param>
        /// <exception cref="InvalidOperationException">Thrown when setting failed.</exception>
        /// <remarks>
        /// This behavior does not modify the aspect of a picture, but appointed area.<br />
        /// If Secondary Display is on, you have to call SetScalerType().<br />
        /// After call the Zoom() function, call the Render() function
        /// </remarks>
        /// <seealso cref="SetScalerType"/>
        /// <since_tizen>11</since_tizen>
        public void SetPictureDisplayArea(UnipictureZoomRect rect)
        {
            Interop.Unipicture.SetPictureDisplayArea(_pictureHandle, rect).ThrowIfFailed("SetPictureDisplayArea error");
        }

        /// <summary>
        /// Moves a display area to new place.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="rect">Target area to display</param>
        /// <exception cref="InvalidOperationException">Thrown when moving failed.</exception>
        /// <remarks>
        /// This behavior does not modify the aspect of a picture, but appointed area.<br />
        /// If Secondary Display is on, you have to call SetScalerType().<br />
        /// After call the MovePictureDisplayArea() function, call the Render() function
        /// </remarks>
        /// <seealso cref="SetScalerType"/>
        /// <since_tizen>11</since_tizen>
        public void MovePictureDisplayArea(UnipictureZoomRect rect)
        {
            // PhotoWindowControl.SetDisplayArea also reaches this method; Render must follow for
            // the move to show.
            Interop.Unipicture.MovePictureDisplayArea(_pictureHandle, rect).ThrowIfFailed("MovePictureDisplayArea error");
        }

        /// <summary>
        /// Sets Secondary display mixer mode.
        /// This mode decides whether or not to create its own layer.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">Mode of mixer render</param>
        /// <since_tizen>11</since_tizen>
        public void SetMixerMode(int value)
        {
            // Takes no picture handle, so the mode is not tied to this instance's picture.
            Interop.Unipicture.SetMixerMode(value);
        }

        /// <summary>
        /// Set mixer render
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">Whether or not to render mixer</param>
        /// <since_tizen>11</since_tizen>
        public void SetMixerRender(bool value)
        {
            // value uses default bool marshalling, a 4-byte value.
            Interop.Unipicture.SetMixerRender(_pictureHandle, value).ThrowIfFailed("SetMixerRender display fail");
        }

        /// <summary>
        /// Sets a zorder type
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">ZOrder type</param>
        /// <since_tizen>11</since_tizen>
        public void SetZorderType(int value)
        {
            // The native function returns nothing, so there is no status to check.
            Interop.Unipicture.SetZorderType(value);
        }

        /// <summary>
        /// Sets an application state for Multimedia AV Playback fadeout optimization.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">AVOC flag value on current application state</param>
        /// <remarks>
        /// If application uses an AV playback(video, music, camera preview) or display video content inside,
        /// it should set #AvocNeedFlag to true #UnipictureAvocFlag::AVOC_NEED_SET       (Default state).<br />
        /// If these conditions do not exist, it should set true or value 1 #UnipictureAvocFlag::AVOC_NO_NEED_SET.<br />
        /// This interface only supported In-house api. (ex: STB)
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void SetAvocFlag(UnipictureAvocFlag value)
        {
            // The native function returns nothing, so there is no status to check.
            Interop.Unipicture.SetAvocFlag(value);
        }

        /// <summary>
        /// Sets graphic layer alpha value
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">alpha value to set</param>
        /// <since_tizen>11</since_tizen>
        public void SetAlpha(int value)
        {
            Interop.Unipicture.SetAlpha(value);
        }

        /// <summary>
        /// Sets play mode
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="mode">Play mode type</param>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <remarks>
        /// Decode action is operated case by case on calling mode setting.
        /// You have to set unipicture mode before decoding.
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void SetPlayMode(UnipicturePlayMode mode)
        {
            // Must run before Decode, since decoding follows the mode set here.
            Interop.Unipicture.SetPlayMode(_pictureHandle, mode).ThrowIfFailed("invalid handle");
        }

        /// <summary>
        /// Changes a rotate angle of a image.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="angle">To set an angle</param>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <remarks>
        /// Angled value must be a multiple of 90 degrees and angle value is less than 360.
        /// If this function is called before Decode, image buffer be decodes from HW decoder.<br />
        /// So after rotate operation, image status is unrotated.
        /// If this function is called after Decode, changing image buffer based on SW decode,
        /// and image status is rotated.
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void Rotate(int angle)
        {
            // Valid angles are 0, 90, 180 and 270.
            Interop.Unipicture.Rotate(_pictureHandle, angle).ThrowIfFailed("invalid handle");
        }

        /// <summary>
        /// Sets an application UI type
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="value">Application UI type</param>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <remarks>
        /// It app type is less then or equal to 2K app type, Unipicture use HW decoder.
        /// Else, Unipicture use SW decoder.(Ex, When application type is 4K, HW decoder output buffer is YUV422.)
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void SetAppUIType(UnipictureAppUIType value)
        {
            Interop.Unipicture.SetAppUIType(_pictureHandle, value).ThrowIfFailed("invalid handle");
        }

        /// <summary>
        /// Enables heic file support
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="enable">Whether or not to enable heic support</param>
        /// <since_tizen>11</since_tizen>
        public void SetSupportHeic(int enable)
        {
            Interop.Unipicture.SetSupportHeic(enable);
        }

        /// <summary>
        /// Use Blurred background for multi aspect ratio JPEG
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="enable">Whether or not to support blurBG</param>
        /// <since_tizen>11</since_tizen>
        public void SetSupportBlurBG(int enable)
        {
            Interop.Unipicture.SetSupportBlurBG(enable);
        }

        /// <summary>
        /// Unipicture render control feature for platform applications
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <remarks>
        /// This function called after SetWindowMode().<br />
        /// If You called unipicture_enable_8krender() function, platform set default window size to 3840.<br />
        /// If not, according to print the results of getsystemproperty,<br />
        /// x resolution changed 1080 or 1920 as external force.
        /// </remarks>
        /// <since_tizen>11</since_tizen>
        public void Disable8KRender()
        {
            Interop.Unipicture.Disable8KRender().ThrowIfFailed("invalid handle");
        }

        /// <summary>
        /// Force to use software decode for non-2K JPEG images
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <exception cref="InvalidOperationException">Thrown when invalid handle.</exception>
        /// <since_tizen>11</since_tizen>
        public void ForceUseSWDecode()
        {
            Interop.Unipicture.ForceUseSWDecode(_pictureHandle).ThrowIfFailed("set fail");
        }

        /// <summary>
        /// Sets standalone mode( read only mode, non-storable display mode )
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="enable">whether or not to enable stand alone</param>
        /// <since_tizen>11</since_tizen>
        public void EnableStandAlone(int enable)
        {
            Interop.Unipicture.EnableStandAlone(enable);
        }

        /// <summary>
        /// Resets BlurBg Object. U app can call anytime they want
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <since_tizen>11</since_tizen>
        public void ResetBlurObj()
        {
            Interop.Unipicture.ResetBlurObj();
        }

        /// <summary>
        /// Sets Unipicture window mode
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="rotated">Whether or not screen rotated</param>
        /// <param name="width">Window geomety width</param>
        /// <param name="height">Window geomety height</param>
        /// <exception cref="PlatformNotSupportedException">Thrown on platform except Tizen TV.</exception>
        /// <since_tizen>11</since_tizen>
        public static void SetWindowMode(int rotated, int width, int height)
        {
            // Static, so it repeats the privilege check; no constructor has run for this call.
            CheckCynara();
            Interop.Unipicture.SetWindowMode(rotated, width, height);
        }

        /// <summary>
        /// It enable the unipicture multimode function.
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="enable">Multimode enable</param>
        /// <remarks>
        /// If enable is 1, then call the function before unipicture_init_display_byscaler.<br />
        /// unipicture_init_display can't be worked with this function being eanbled.<br />
        /// If enable is 0, then unipicture_init_display().
        /// </remarks>
        /// <exception cref="PlatformNotSupportedException">Thrown on platform except Tizen TV.</exception>
        /// <seealso cref="InitDisplay"/>
        /// <since_tizen>11</since_tizen>
        public static void EnableMultiMode(int enable)
        {
            // Static, so it repeats the privilege check; no constructor has run for this call.
            CheckCynara();
            // Any nonzero enable counts as on: 1 or 5 gives true, and 0 gives false. Native still
            // receives the raw value.
            _multimode = (enable == 0 ? 0 : 1) != 0;
            // DestroyDisplay reads the flag when it runs, so toggling multimode between an init
            // and its destroy makes the two take different paths.
            Interop.Unipicture.EnableMultiMode(enable);
        }

        /// <summary>
        /// Sets Unipicture transition effect
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="type">Type of transition effect</param>
        /// <since_tizen>11</since_tizen>
        public void CreateTransitionEffect(UnipictureEffectType type)
        {
            // Writes the new effect handle into _effectHandle through ref; the native function
            // returns no status.
            Interop.Unipicture.CreateTransitionEffect(type, ref _effectHandle);
        }

        /// <summary>
        /// Runs transition effect
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="url">URL of target picture</param>
        /// <since_tizen>11</since_tizen>
        public void RunTransitionEffect(string url)
        {
            // Needs CreateTransitionEffect first; url is passed as a null-terminated string.
            Interop.Unipicture.RunTransitionEffect(_effectHandle, url);
        }

        /// <summary>
        /// Destroys effect handle
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <since_tizen>11</since_tizen>
        public void DestroyTransitionEffect()
        {
            // Passed by ref so the native side can write the effect handle back.
            Interop.Unipicture.DestroyTransitionEffect(ref _effectHandle);
            _effectHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Sets the type of transition effect
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="type">Type of transition effect</param>
        /// <since_tizen>11</since_tizen>
        /// <remarks>
        /// It is applicable only when EFFECT_NONE == TYPE
        /// </remarks>
        public void SetEffectType(UnipictureEffectType type)
        {
            Interop.Unipicture.SetEffectType(_effectHandle, type);
        }

        /// <summary>
        /// Sets the mode of transition effect
        /// </summary>
        /// <feature>http://tizen.org/feature/multimedia.unipicture</feature>
        /// <param name="mode">Mode of transition effect</param>
        /// <since_tizen>11</since_tizen>
        public void SetEffectPortrait(int mode)
        {
            Interop.Unipicture.SetEffectPortrait(_effectHandle, mode);
        }

        /// <summary>
        /// Returns a new adapter on each call. Each adapter forwards to this instance, so it is
        /// only usable while this instance's picture handle is.
        /// </summary>
        public IVideoWindowControl GetPhotoWindowControl()
        {
            PhotoWindowControl photoWindowControl = new PhotoWindowControl(this);
            return photoWindowControl;
        }

        private static void CheckCynara()
        {
            // A nonzero result means Cynara could not be set up, and that is reported as a missing
            // privilege.
            if (Cynara.CynaraInitialize(false) != 0)
            {
                InternalLog.Error("UNIPICTURE_TEST", "Failed to initialize cynara structure");
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
            }

            // Security label of the current process, used as the client for the Cynara check. This
            // read and GetUid run outside the try, so their exceptions reach the caller as they
            // are.
            string smackValue; try { smackValue = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackValue = ""; } // no security module here: the check runs unlabelled
            var uid = Cynara.GetUid();
            var pid = "";

            try
            {
                var ret = Cynara.CynaraCheck(smackValue, pid, uid, "http://tizen.org/privilege/internal/default/platform");
                // Only the allowed value passes; any other result throws.
                if (ret == CynaraAccessAllowed)
                {
                    InternalLog.Info("UNIPICTURE_TEST", "Privilege check pass");
                }
                else
                {
                    InternalLog.Error("UNIPICTURE_TEST", "Privilege check FAIL");
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }
                Cynara.CynaraFinish();
            }
            catch (global::System.Exception e) when (!(e is MethodAccessException))
            {
                // Other exceptions from the Cynara calls are wrapped as MethodAccessException. The
                // filter lets the one thrown above pass through unchanged.
                InternalLog.Error("UNIPICTURE_TEST", "Not Initialize Cynara, e : " + e.Message);
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform", e);
            }
        }
    }

    /// <summary>
    /// <para>Description : enum errorcode for Unipicture</para>
    /// </summary>
    /// <since_tizen>11</since_tizen>
    public enum PictureErrorCode
    {
        /// <summary>
        /// <para>Description : No Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_NONE = 0x00000000,

        /// <summary>
        /// <para>Description : init Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_INIT = -0x00000001,

        /// <summary>
        /// <para>Description : create Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_CREATE = -0x00000002,

        /// <summary>
        /// <para>Description : parse Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_PARSE = -0x00000003,

        /// <summary>
        /// <para>Description : decode Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_DECODE = -0x00000004,

        /// <summary>
        /// <para>Description : render Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_RENDER = -0x00000005,

        /// <summary>
        /// <para>Description : scale Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_SCALE = -0x00000006,

        /// <summary>
        /// <para>Description : Rotate Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_ROTATE = -0x00000007,

        /// <summary>
        /// <para>Description : effect Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_EFFECT = -0x00000008,

        /// <summary>
        /// <para>Description : Thumbnail Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_THUMBNAIL = -0x00000009,

        /// <summary>
        /// <para>Description : destroy Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_DESTROY = -0x0000000A,

        /// <summary>
        /// <para>Description : Network Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_NETWORK = -0x0000000B,

        /// <summary>
        /// <para>Description : Mixer mode Error</para>
        /// </summary>
        /// <since_tizen>11</since_tizen>
        PICTURE_ERROR_MIXER = -0x0000000C
    }

    /// <summary>
    /// Decoding type
    /// </summary>
    public enum UnipicturDecodeType
    {
        /// <summary>
        /// H/W type
        /// </summary>
        DecodeHW = 0,
        /// <summary>
        /// S/W type
        /// </summary>
        DecodeSW = 1
    }

    /// <summary>
    /// Application UI type
    /// </summary>
    public enum UnipictureAppUIType
    {
        /// <summary>
        /// Value 2K
        /// </summary>
        APPUI_UI2K = 0,
        /// <summary>
        /// Value 4K
        /// </summary>
        APPUI_UI4K = 1,
        SDMax = APPUI_UI2K, HDMax = APPUI_UI4K
    }

    /// <summary>
    /// AVOC Flag
    /// </summary>
    public enum UnipictureAvocFlag
    {
        /// <summary>
        /// AVOC need set
        /// </summary>
        AVOC_NEED_SET = 0,
        /// <summary>
        /// AVOC don't need set
        /// </summary>
        AVOC_NO_NEED_SET = 1,
        Async = 2
    }

    /// <summary>
    /// Description: Structure contains decoding parameters
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Description("@So : libunipicture.so.0@Function : get_size_of_unipicture_decode_param_s")]
    public struct UnipictureDecodeParam
    {
        /// <summary>
        /// Picture type
        /// </summary>
        public UnipicturePictureType picture_type;
        /// <summary>
        /// Decode type
        /// </summary>
        public UnipicturDecodeType decode_type;
        /// <summary>
        /// Effect type
        /// </summary>
        public UnipictureEffectType effect_type;
        /// <summary>
        /// Decode width
        /// </summary>
        public int decode_width;
        /// <summary>
        /// Decode height
        /// </summary>
        public int decode_height;
        /// <summary>
        /// Whether or not to do partial decode
        /// </summary>
        public int partial_decode;
        /// <summary>
        /// Whether or not to support progressive
        /// </summary>
        public int need_progressive;
        /// <summary>
        /// Decode priority
        /// </summary>
        public int priority;
    }

    /// <summary>
    /// Description: Structure contains display parameters
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Description("@So : libunipicture.so.0@Function : get_size_of_unipicture_display_param_s")]
    public struct UnipictureDisplayParam
    {
        /// <summary>
        /// Crop area
        /// </summary>
        public UnipictureZoomRect crop_area;
        /// <summary>
        /// Display area
        /// </summary>
        public UnipictureZoomRect display_area;
        /// <summary>
        /// Zoom ratio
        /// </summary>
        public int zoom_ratio;
        /// <summary>
        /// Rotate angle
        /// </summary>
        public int rotate_angle;
        /// <summary>
        /// Scaled width
        /// </summary>
        public int scale_width;
        /// <summary>
        /// Scaled height
        /// </summary>
        public int scale_height;
        /// <summary>
        /// Raw data
        /// </summary>
        public IntPtr raw_data;
        /// <summary>
        /// Source width
        /// </summary>
        public int src_width;
        /// <summary>
        /// Source height
        /// </summary>
        public int src_height;
        /// <summary>
        /// Color format
        /// </summary>
        public UnipicturePixelFormat color_format;
    }

    /// <summary>
    /// Transition Effect Type
    /// </summary>
    /// <remarks>
    /// Proper Transition Effects
    /// - INIT
    /// - BLIND
    /// - SPIRAL
    /// - CHECKER
    /// - LINEAR
    /// - STAIR
    /// - WIPE
    /// - RANDOM /
    /// - SW_LFD_FADE
    /// - SW_LFD_ALPHA
    /// - SW_LFD_SPIN
    /// - SW_PUSH_STRIPS
    /// - SW_CORNER_WIPE
    /// - SW_OPEN_CURTAIN
    /// - SW_FADE_LEFT
    /// - SW_FADE_RIGHT
    /// - SW_FADE_DOWN
    /// - SW_FADE_UP
    /// - SW_SCROLL
    /// - SW_FADE_STILL
    /// - FADE1
    /// - FADE2
    /// - SW_PUSH
    /// - SW_PUSH_LEFT
    /// - SW_PUSH_RIGHT
    /// - SW_COVER
    /// - SW_WIPE_CIRCLE
    /// - SW_WIPE_SECTORS
    /// - SW_COLLAGE
    /// - SW_FLASH
    /// - SW_MORPHING
    /// - SW_LFD_FLYON
    /// - SW_LFD_PASSTHRU
    /// - SW_LFD_PUSH
    /// - SW_LFD_REVEAL
    /// - SW_LFD_SPECIAL
    /// - SW_LFD_ZOOM
    /// - GLES_DISSOVLE
    /// - GLES_CASCADE
    /// - GLES_TILE
    /// - GLES_SLIDEZOOM
    /// - GLES_RANDOM
    /// Improper Transition Effects
    /// - EFFECT_NONE
    /// </remarks>
    public enum UnipictureEffectType
    {
        /// <summary>
        /// For initialize
        /// </summary>
        INIT = -1,

        /// <summary>
        /// Disintegrates the image into a group of quadrangles.
        /// </summary>
        BLIND = 0,

        /// <summary>
        /// Moves each in a spiral.
        /// </summary>
        SPIRAL = 1,

        /// <summary>
        /// Divides the image into checkered quadrangles.
        /// </summary>
        CHECKER = 2,

        /// <summary>
        /// Crops the pictures along a diagonal line.
        /// </summary>
        LINEAR = 3,

        /// <summary>
        /// Moves a staircase slope to the destination area.
        /// </summary>
        STAIR = 4,

        /// <summary>
        /// Crops the pictures along a vertical line.
        /// </summary>
        WIPE = 5,

        /// <summary>
        /// Selects a random effect from the list of available effects
        /// ( blend, spiral, cornerBlind, cornerSpiral, skewSpiral, edgeZoom ).
        /// </summary>
        RANDOM = 6,

        /// <summary>
        /// No Effect S/W
        /// </summary>
        SW_LFD_FADE = 7,

        /// <summary>
        /// Fades from transparent to opaque.
        /// </summary>
        SW_LFD_ALPHA = 8,

        /// <summary>
        /// Uses rotation, alpha-blending and scalling effects.
        /// </summary>
        SW_LFD_SPIN = 9,

        /// <summary>
        /// Moves the old picture out and the new picture in.
        /// </summary>
        SW_PUSH_STRIPS = 10,

        /// <summary>
        /// Changes effects to a new picture.
        /// </summary>
        SW_CORNER_WIPE = 11,

        /// <summary>
        /// Vertically splits the effect to each side of the screen.
        /// </summary>
        SW_OPEN_CURTAIN = 12,

        /// <summary>
        /// Moves alpha-blended images to the left.
        /// </summary>
        SW_FADE_LEFT = 13,

        /// <summary>
        /// Moves alpha-blended images to the right.
        /// </summary>
        SW_FADE_RIGHT = 14,

        /// <summary>
        /// Moves alpha-blended images down.
        /// </summary>
        SW_FADE_DOWN = 15,

        /// <summary>
        /// Moves alpha-blended images up.
        /// </summary>
        SW_FADE_UP = 16,

        /// <summary>
        /// Scrolls the picures down.
        /// </summary>
        SW_SCROLL = 17,

        /// <summary>
        /// Changes the images to alpha-blending.
        /// </summary>
        SW_FADE_STILL = 18,

        /// <summary>
        /// Arbitrary effect( Reservation F/W )
        /// </summary>
        FADE1 = 19,

        /// <summary>
        /// Arbitrary effect( Reservation F/W )
        /// </summary>
        FADE2 = 20,

        /// <summary>
        /// Moves the old picture out and the new picture in.
        /// </summary>
        SW_PUSH = 21,

        /// <summary>
        /// Moves the images to the left continuously.
        /// </summary>
        SW_PUSH_LEFT = 22,

        /// <summary>
        /// Moves the images to the right continuously.
        /// </summary>
        SW_PUSH_RIGHT = 23,

        /// <summary>
        /// Displays the images slowly.
        /// </summary>
        SW_COVER = 24,

        /// <summary>
        /// Wipes the images with circle.
        /// </summary>
        SW_WIPE_CIRCLE = 25,

        /// <summary>
        /// Wipes the images with sectors.
        /// </summary>
        SW_WIPE_SECTORS = 26,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_COLLAGE = 27,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_FLASH = 28,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_MORPHING = 29,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_LFD_FLYON = 30,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_LFD_PASSTHRU = 31,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_LFD_PUSH = 32,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_LFD_REVEAL = 33,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_LFD_SPECIAL = 34,

        /// <summary>
        /// Not implemented.
        /// </summary>
        SW_LFD_ZOOM = 35,

        /// <summary>
        /// These values cross to native as plain integers, so none may be renumbered. EFFECT_NONE
        /// stays at 41, right after GLES_RANDOM.
        /// </summary>
        GLES_DISSOVLE = 36,
        GLES_CASCADE = 37,
        GLES_TILE = 38,
        GLES_SLIDEZOOM = 39,

        GLES_RANDOM = 40,

        /// <summary>
        /// No effect
        /// </summary>
        EFFECT_NONE = 41
    };

    /// <summary>
    /// Event handler delegate
    /// </summary>
    /// <param name="pictureHandle">Unipicture handle</param>
    /// <param name="eventType">Event type of delegated event</param>
    /// <param name="resultCode">Result code for event</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UnipictureEventHandler(IntPtr pictureHandle, UnipictureEventType eventType, UnipictureEventResult resultCode);

    /// <summary>
    /// The result passed to the UnipictureEventHandler
    /// </summary>
    public enum UnipictureEventResult
    {
        /// <summary>
        /// Parse successfully completed
        /// </summary>
        EvResultParseOK = 0,
        /// <summary>
        /// Parse faild by error
        /// </summary>
        EvResultParseError = 1,
        /// <summary>
        /// Parse is stopped
        /// </summary>
        EvResultParseStop = 2,
        /// <summary>
        /// Decode successfully completed
        /// </summary>
        EvResultDecodeOK = 3,
        /// <summary>
        /// Decode faild by error
        /// </summary>
        EvResultDecodeError = 4,
        /// <summary>
        /// Decode is stopped
        /// </summary>
        EvResultDecodeStop = 5,
        /// <summary>
        /// Decode thumbnail successfully completed
        /// </summary>
        EvResultThumbnailOK = 6,
        /// <summary>
        /// Decode thumbnail faild by error
        /// </summary>
        EvResultThumbnailError = 7,
        /// <summary>
        /// Set effect successfully completed
        /// </summary>
        EvResultEffectOK = 8,
        /// <summary>
        /// Set effect faild by error
        /// </summary>
        EvResultEffectError = 9,
        /// <summary>
        /// Conflict acquire a resource of unipicture
        /// </summary>
        EvResultResourceConflict = 10,
        /// <summary>
        /// The resource of unipicture is released
        /// </summary>
        EvResultResourceRelease = 11,
        /// <summary>
        /// The render module does not support the 3D mode.
        /// </summary>
        EvResultRenderUnsupport3D = 12,
        /// <summary>
        /// The images resolution can't be supported by unipicture.
        /// </summary>
        EvResultDecodeUnsupportResolution = 13,
        /// <summary>
        /// URL access error(Down load error, Access denineg, etc...)
        /// </summary>
        EvResultNetworkError = 14,
        /// <summary>
        /// Conflict acquire a resource of unipicture before conflict status
        /// </summary>
        EvResultPreResourceConflict = 15,
        UnipictureEventResultScreenDisplayResourceLose = EvResultResourceConflict
    }

    /// <summary>
    /// The event type passed to the UnipictureEventHandler
    /// </summary>
    public enum UnipictureEventType
    {
        /// <summary>
        /// PARSE event
        /// </summary>
        EVENT_PARSE = 0,
        /// <summary>
        /// DECODE event
        /// </summary>
        EVENT_DECODE = 1,
        /// <summary>
        /// THUMBNAIL event
        /// </summary>
        EVENT_THUMBNAIL = 2,
        /// <summary>
        /// EFFECT event
        /// </summary>
        EVENT_EFFECT = 3,
        /// <summary>
        /// REOURCE event
        /// </summary>
        EVENT_RESOURCE = 4,
        UnipictureEventtypeScreenDisplay = EVENT_RESOURCE
    }
}
