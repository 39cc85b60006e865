using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static Interop;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// ImageEnhancement does the super resolution to the given input image.
    /// </summary>
    /// <code>
    /// using System;
    /// using Tizen.TV.Multimedia.Aifw.Core;
    /// 
    /// byte[] image_array;
    /// using(ImageEnhancement enhancement = new ImageEnhancement())
    /// {
    ///     enhancement.Init(EnhancementType.AIFW_IE_MARS);
    ///     enhancement.Run(input, input_size, width, height, channel, scale, out RgbData output);
    ///     Console.WriteLine("output buffer:" + output.GetBuffer());
    ///     enhancement.Deinit();
    /// }
    /// </code>
    public class ImageEnhancement : IDisposable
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
        /// The construtor.
        /// </summary>
        public ImageEnhancement()
        {
            Log.Info(LogTag, "ImageEnhancement()");
            bool ret = isFunctionSupported();
            if (!ret)
            {
                // isFunctionSupported always returns false, so constructing this class always
                // throws.
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Initializes the Image Enhancement with input ImageEnhancementType.
        /// </summary>
        /// <param name="type">The type of EnhancementType.</param>
        /// <exception cref="InvalidOperationException">
        /// NativeImageEnhancement Handle creation failed
        /// ImageEnhancement init failed
        /// </exception>
        public void Init(ImageEnhancementType type)
        {
            Log.Info(LogTag, "Init");

            NativeImageEnhancement.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");
            // Checking the handle before Init keeps a failed Create from reaching the native Init
            // call.
            Checker.VerifyHandle(handle_, "NativeImageEnhancement Handle creation failed");

            Checker.VerifyOperation(NativeImageEnhancement.Init(handle_, type), "ImageEnhancement Init failed");
        }

        /// <summary>
        /// Run Image enhancement by using an input image and enhanced output image will be  returned.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <param name="scale_factor">The factor of magnification.</param>
        /// <returns>The RgbData.</returns>
        /// <exception cref="ArgumentException">
        /// rgbdata did not match with the width and height.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// nb_output was not 1
        /// output was null
        /// </exception>
        private IntPtr Run_(Byte[] input_buffer, int buffersize, int width, int height, int channel, float scale_factor)
        {
            IntPtr nativebuffer = ImageUtility.CreateNativeBuffer(input_buffer, buffersize, width, height, channel);
            Checker.VerifyHandle(nativebuffer, "Get IntPtr Buffer failed");

            IntPtr native_input_rgbdata = ImageUtility.CreateNativeRgbData(nativebuffer, width, height, channel);
            Checker.VerifyHandle(native_input_rgbdata, "GetNativeRgbData failed");

            IntPtr native_output_rgbdata = IntPtr.Zero;

            int nb_output = 0;

            // The 1 is the number of input images; exactly one output image is expected back.
            NativeImageEnhancement.Run(handle_, native_input_rgbdata, 1, scale_factor, out native_output_rgbdata, out nb_output);

            // The inputs are freed before the output checks, so they are released even when those
            // checks throw.
            Marshal.FreeHGlobal(nativebuffer);
            Marshal.FreeHGlobal(native_input_rgbdata);

            // Any output count other than 1 is rejected; when that happens, the native output
            // pointer, if set, is not freed.
            if (1 != nb_output)
            {
                throw new InvalidOperationException("nb_output is not 1");
            }

            if (native_output_rgbdata == IntPtr.Zero)
            {
                throw new InvalidOperationException("output is null");
            }
            Log.Info(LogTag, "native run end");

            // Ownership of the native output passes to the caller, which wraps it in RgbData with
            // a count of 1.
            return native_output_rgbdata;
        }

        /// <summary>
        /// Run Image enhancement by using an input image and enhanced output image will be  returned.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <param name="scale_factor">The factor of magnification.</param>
        /// <param name="output">The RgbData.</param>
        public void Run(Byte[] input_buffer, int buffersize, int width, int height, int channel, float scale_factor, out RgbData output)
        {
            try
            {
                // The count of 1 passed here is the same count given to DeleteNativeRgbData when
                // the handle is released.
                output = new RgbData(Run_(input_buffer, buffersize, width, height, channel, scale_factor), 1);
            }
            catch (InvalidOperationException e)
            {
                Log.Error(LogTag, "ex : " + e.Message);
                // The out parameter must be assigned before rethrowing, so callers still get an
                // invalid RgbData.
                output = new NullRgbData();
                throw;
            }
            catch (Exception e)
            {
                Log.Error(LogTag, "ex : " + e.Message);
                output = new NullRgbData();
                // Exceptions other than InvalidOperationException are turned into
                // InvalidOperationException, so callers have only one type to catch.
                throw new InvalidOperationException("NullRgbData exposed");
            }
        }

        /// <summary>
        /// Run Image Enhancement by using an input image and enhanced image will be returned.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <param name="scale_factor">The factor of magnification.</param>
        /// <returns>The enhanced RgbData, or an invalid RgbData when the run failed.</returns>
        public async Task<RgbData> RunAsync(Byte[] input_buffer, int buffersize, int width, int height, int channel, float scale_factor)
        {
            // Yield makes the method return to the caller before Run_ runs; the rest of the work
            // continues after that.
            await Task.Yield();

            RgbData output = await RunAsync_(input_buffer, buffersize, width, height, channel, scale_factor);

            return output;
        }

        /// <summary>
        /// No await appears in this method, so it runs synchronously and the Task is already
        /// complete when it returns.
        /// </summary>
        private async Task<RgbData> RunAsync_(Byte[] input_buffer, int buffersize, int width, int height, int channel, float scale_factor)
        {
            try
            {
                RgbData output = new RgbData(Run_(input_buffer, buffersize, width, height, channel, scale_factor), 1);
                return output;
            }
            catch (InvalidOperationException ex)
            {
                Log.Error(LogTag, "ex : " + ex.Message);
                // The async path never throws; a failure is reported only as a result whose
                // IsInvalid is true.
                return new NullRgbData();
            }
            catch (Exception ex)
            {
                Log.Error(LogTag, "ex : " + ex.Message);
                return new NullRgbData();
            }
        }

        /// <summary>
        /// Deinitializes the ImageEnhancement.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Deinit failed
        /// Destroy handle failed
        /// </exception>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");

            // A zero handle means there is nothing to release, so repeated Deinit calls return
            // without doing anything.
            if (handle_.Equals(IntPtr.Zero))
            {
                // Not initiliazed
                return;
            }

            Checker.VerifyOperation(NativeImageEnhancement.Deinit(handle_), "Deinit failed");
            // Destroy runs only if Deinit succeeded; handle_ is cleared only after both succeed.
            Checker.VerifyOperation(NativeImageEnhancement.Destroy(handle_), "Destroy handle failed");
            handle_ = IntPtr.Zero;
        }

        /// <summary>
        /// Verifies whether the ImageEnhancement feature is supported by the platform.
        /// </summary>
        /// <returns>true if supported, otherwise false.</returns>
        private bool isFunctionSupported()
        {
            // Always false for now, which is what blocks construction of this class.
            return false;
        }

        /// <summary>
        /// Releases all resource used by the ImageEnhancement object.
        /// </summary>
        /// <remarks>Call Dispose when you are finished using the ImageEnhancement. The Dispose method leaves the
        /// ImageEnhancement in an unusable state. After calling Dispose, you must release all references to the
        /// ImageEnhancement so the garbage collector can reclaim the memory that the ImageEnhancement was occupying.
        /// </remarks>
        public void Dispose()
        {
            Log.Info(LogTag, "Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Destructor of the ImageEnhancement object.
        /// </summary>
        ~ImageEnhancement()
        {
            Log.Info(LogTag, "Destructor");
            Dispose(false);
        }
        private void Dispose(bool disposing)
        {

            Log.Info(LogTag, "Dispose(bool)");
            if (!disposed_)
            {
                if (disposing)
                {
                }
                try
                {
                    // Deinit releases both the engine state and the native object, so Dispose
                    // needs no separate Destroy call.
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
                    // Cleared in finally so that a failing Deinit still leaves the object marked
                    // disposed and never retried.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }
    }
}
