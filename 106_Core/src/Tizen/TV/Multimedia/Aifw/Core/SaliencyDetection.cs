using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static Interop;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// SaliencyDetection detects attention area.
    /// </summary>
    /// <code>
    /// using System;
    /// using Tizen.TV.Multimedia.Aifw.Core;
    ///
    /// byte[] image_array;
    ///
    /// // create an instance
    /// using (SaliencyDetection detection = new SaliencyDetection())
    /// {
    ///     detection.Init(SaliencyDetectionType.AIFW_SD_CNN);
    ///     detection.Run(input as Byte[], input_size, width, height, channel, out RgbData output);
    ///
    ///     if (output != null)
    ///     {
    ///         Console.WriteLine("output buffer:" + output.GetBuffer());
    ///     }
    ///     else
    ///     {
    ///         Console.WriteLine("saliency inference was not made");
    ///     }
    ///     detection.Deinit();
    /// }
    /// </code>
    public class SaliencyDetection : IDisposable
    {
        /// <summary>
        /// The log tag.
        /// </summary>
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Core";

        /// <summary>
        /// The handle of this instance.
        /// </summary>
        private IntPtr handle_ = IntPtr.Zero;

        /// <summary>
        /// To check the object is disposed.
        /// </summary>
        private bool disposed_ = false;

        /// <summary>
        /// The SaliencyDetection constructor.
        /// </summary>
        public SaliencyDetection()
        {
            Log.Info(LogTag, "SaliencyDetection()");
            bool ret = isFunctionSupported();
            if (!ret)
            {
                // isFunctionSupported always returns false, so constructing this class always
                // throws.
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Initializes the Saliency Detection with a given SaliencyDetectionType.
        /// </summary>
        /// <param name="type">The type of SaliencyDetectionType.</param>
        /// <exception cref="InvalidOperationException">
        /// SaliencyDetection Handle creation failed
        /// SaliencyDetection Init failed
        /// </exception>
        public void Init(SaliencyDetectionType type)
        {
            Log.Info(LogTag, "Init SaliencyDetection");
            Log.Info(LogTag, "input type :" + type.ToString());

            NativeSaliencyDetection.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");
            // A handle that failed creation is rejected before Init, so native Init never receives
            // a zero handle.
            Checker.VerifyHandle(handle_, "SaliencyDetection Handle creation failed");

            Checker.VerifyOperation(NativeSaliencyDetection.Init(handle_, type), "SaliencyDetection Init failed");
        }

        /// <summary>
        /// Run Saliency detection with an input image. Operates synchronously.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <returns>The native output RGB data.</returns>
        /// <exception cref="ArgumentException">
        /// rgbdata did not match with the width and height.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// output was null
        /// </exception>
        private IntPtr Run_(Byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            // Runs are refused on a disposed instance or a zero handle before any native memory is
            // allocated.
            Checker.ValidateObject(ref handle_, disposed_);

            IntPtr nativebuffer = ImageUtility.CreateNativeBuffer(input_buffer, buffersize, width, height, channel);
            Checker.VerifyHandle(nativebuffer, "Get IntPtr Buffer failed");

            IntPtr native_input_rgbdata = ImageUtility.CreateNativeRgbData(nativebuffer, width, height, channel);
            Checker.VerifyHandle(native_input_rgbdata, "GetNativeRgbData failed");

            IntPtr native_output_rgbdata = IntPtr.Zero;

            // Unlike the other engines, this one returns a single output with no count; the
            // wrapper below assumes a count of 1.
            NativeSaliencyDetection.Run(handle_, native_input_rgbdata, out native_output_rgbdata);

            // The inputs are freed right after the native call, so they are released before the
            // null-output check can throw.
            Marshal.FreeHGlobal(nativebuffer);
            Marshal.FreeHGlobal(native_input_rgbdata);

            if (native_output_rgbdata == IntPtr.Zero)
            {
                throw new InvalidOperationException("output is null");
            }

            Log.Info(LogTag, "native run end");

            return native_output_rgbdata;
        }

        /// <summary>
        /// This function turns to not Async method.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <param name="output">The RgbData.</param>
        public void Run(Byte[] input_buffer, int buffersize, int width, int height, int channel, out RgbData output)
        {
            try
            {
                // The native output is owned by this RgbData with a count of 1 and is freed when
                // its safe handle is released.
                output = new RgbData(Run_(input_buffer, buffersize, width, height, channel), 1);

            }
            catch (Exception e)
            {
                Log.Error(LogTag, "ex : " + e.Message);
                // Failures give null here, not NullRgbData, so callers must check for null rather
                // than IsInvalid.
                output = null;
            }
        }

        /// <summary>
        /// Run Saliency detection with an input image.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <returns>The RgbData saliency result, or null when the run failed.</returns>
        private async Task<RgbData> RunAsync_(Byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            try
            {
                // This runs synchronously because the method has no await; the yield in RunAsync
                // supplies the asynchrony.
                RgbData output = new RgbData(Run_(input_buffer, buffersize, width, height, channel), 1);
                return output;
            }
            catch (Exception ex)
            {
                Log.Error(LogTag, "ex : " + ex.Message);
                // Like Run, a failure here is reported as null rather than as an exception.
                return null;
            }
        }

        /// <summary>
        /// Run Saliency Detection with an input image.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <returns>The RgbData saliency result, or null when the run failed.</returns>
        public async Task<RgbData> RunAsync(Byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            // Yield returns control to the caller before the blocking native work starts.
            await Task.Yield();

            RgbData output = await RunAsync_(input_buffer, buffersize, width, height, channel);

            return output;
        }

        /// <summary>
        /// Deinitializes the Saliency Detection for releasing internal reousrces.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Deinit failed
        /// Destroy handle failed
        /// </exception>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");

            // Unlike the other classes, a zero handle or a disposed instance goes to
            // ValidateObject here instead of an early return.
            Checker.ValidateObject(ref handle_, disposed_);


            Checker.VerifyOperation(NativeSaliencyDetection.Deinit(handle_), "Deinit failed");
            Checker.VerifyOperation(NativeSaliencyDetection.Destroy(handle_), "Destroy handle failed");
            handle_ = IntPtr.Zero;
        }

        /// <summary>
        /// Releases all resource used by the SaliencyDetection object.
        /// </summary>
        /// <remarks>Call Dispose when you are finished using the SaliencyDetection. The Dispose method leaves the
        /// SaliencyDetection in an unusable state. After calling Dispose, you must release all references to the
        /// SaliencyDetection so the garbage collector can reclaim the memory that the SaliencyDetection was occupying.</remarks>
        public void Dispose()
        {
            Log.Info(LogTag, "SaliencyDetection Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Destructor of the SaliencyDetection object.
        /// </summary>
        ~SaliencyDetection()
        {
            Log.Info(LogTag, "SaliencyDetection Destructor");
            Dispose(false);
        }
        /// <summary>
        /// Verifies whether the saliency feature is supported by the platform.
        /// </summary>
        /// <returns>true if supported, otherwise false.</returns>
        private bool isFunctionSupported()
        {
            return false;
        }
        private void Dispose(bool disposing)
        {

            Log.Info(LogTag, "SaliencyDetection Dispose(bool)");
            if (!disposed_)
            {
                if (disposing)
                {
                }
                try
                {
                    // The zero check means Dispose calls Deinit only while a native handle is
                    // still alive.
                    if (handle_ != IntPtr.Zero)
                    {
                        // Deinit should take care of destroying object
                        Deinit();
                    }
                    Log.Info(LogTag, "this.Deinit() is called.");
                }
                catch (Exception e)
                {
                    Log.Error(LogTag, "ex : " + e.Message);
                }
                finally
                {
                    // Set in finally so the object is marked disposed even when Deinit throws.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }
    }
}
