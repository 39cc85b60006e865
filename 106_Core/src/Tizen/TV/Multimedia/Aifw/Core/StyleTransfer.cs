using System;
using System.Threading.Tasks;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// This class represents the <c>StyleTransfer</c>.
    /// </summary>
    public class StyleTransfer : IDisposable
    {
        /// <summary>
        /// Zero means no native handle exists yet, or it has been released. Deinit and Dispose test
        /// this value before touching the native side.
        /// </summary>
        private IntPtr handle_ = IntPtr.Zero;
        private bool disposed_ = false;

        /// <summary>
        /// ImageUtility logs under this same tag, so both classes' messages appear together in one
        /// log stream.
        /// </summary>
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Core";

        /// <summary>
        /// Default constructor of StyleTransfer class.
        /// </summary>
        public StyleTransfer()
        {
            Log.Info(LogTag, $"StyleTransfer()");

            // isFunctionSupported always returns false, so this constructor always throws and no
            // instance can be created.
            bool isSupported = isFunctionSupported();
            if (false == isSupported)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Initialize instance parameters with by StyleTransferEngine and StyleTransferTargetStyle.
        /// </summary>
        /// <param name="engine">StyleTransferEngine Type</param>
        /// <param name="target">StyleTransferTargetStyle Type</param>
        /// <exception cref="InvalidOperationException">Failed to get handle created in a device</exception>
        /// <exception cref="InvalidOperationException">If the internal operation occurred an error, this exception will occur.</exception>
        /// <since_tizen>10</since_tizen>
        public void Init(StyleTransferEngine engine, StyleTransferTargetStyle target)
        {
            Log.Info(LogTag, $"Init");

            // The result of Create is ignored. Failure is detected only by the handle staying
            // zero, which VerifyHandle checks next.
            Interop.NativeStyleTransfer.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_ + "]");
            Checker.VerifyHandle(handle_, "NativeStyleTransfer Handle creation failed");

            // Calling Init twice creates a second handle and overwrites the first one without
            // destroying it.
            Checker.VerifyOperation(Interop.NativeStyleTransfer.Init(handle_, engine, target), "StyleTransfer Init failed");
        }

        /// <summary>
        /// Returns a native output pointer that the caller wraps in RgbData with a count of 1.
        /// Throws InvalidOperationException on invalid input, on a zero buffer, or when the native
        /// side does not yield exactly one output.
        /// </summary>
        private IntPtr Run_(byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            IntPtr native_buffer = ImageUtility.CreateNativeBuffer(input_buffer, buffersize, width, height, channel);
            Checker.VerifyHandle(native_buffer, "Get IntPtr Buffer failed");

            // The struct stores the address of native_buffer, so native_buffer must stay allocated
            // until Run returns.
            IntPtr native_rgb = ImageUtility.CreateNativeRgbData(native_buffer, width, height, channel);
            Checker.VerifyHandle(native_rgb, "GetNativeRgbData failed");

            IntPtr outputs = IntPtr.Zero;
            int nb_output = 0;
            // Exactly one input struct is passed. The result code is not checked here; the
            // nb_output and outputs tests below stand in for it.
            Interop.NativeStyleTransfer.Run(handle_, native_rgb, 1, out outputs, out nb_output);
            // Both blocks are freed only after Run returns, because the native side reads them
            // during the call. If an earlier step throws, these frees are not reached.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(native_buffer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(native_rgb);

            // nb_output is checked before outputs. Any count other than 1 is rejected even when a
            // pointer was returned.
            if(nb_output != 1)
            {
                throw new InvalidOperationException("nb_output is not 1");
            }

            if (outputs == IntPtr.Zero)
            {
                throw new InvalidOperationException("output is null");
            }

            Log.Info(LogTag, $"native run end");
            return outputs;
        }

        /// <summary>
        /// This API runs the style transfer synchronously using Run_ function.
        /// </summary>
        /// <param name="input_buffer">byte[] type image buffer</param>
        /// <param name="buffersize">image buffer size</param>
        /// <param name="width">image buffer width size</param>
        /// <param name="height">image buffer height size</param>
        /// <param name="channel">image buffer channel size</param>
        /// <param name="output">RgbData type output buffer, null if the operation failed</param>
        /// <since_tizen>10</since_tizen>
        public void Run(byte[] input_buffer, int buffersize, int width, int height, int channel, out RgbData output)
        {
            // Every exception is logged and turned into a null output, so callers must check for
            // null instead of catching.
            try
            {
                output = new RgbData(Run_(input_buffer, buffersize, width, height, channel), 1);
            }
            catch (Exception e)
            {
                Log.Error(LogTag, $"ex : " + e.Message);
                output = null;
            }
        }

        /// <summary>
        /// This API supports asynchronous task using Run_ function.
        /// </summary>
        /// <param name="input_buffer">byte[] type image buffer</param>
        /// <param name="buffersize">image buffer size</param>
        /// <param name="width">image buffer width size</param>
        /// <param name="height">image buffer height size</param>
        /// <param name="channel">image buffer channel size</param>
        /// <returns>RgbData type output buffer, null if the operation failed</returns>
        /// <since_tizen>10</since_tizen>
        public async Task<RgbData> RunAsync(byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            // Yield makes the method return to the caller before any work starts. RunAsync_ has no
            // awaits, so Run_ then runs synchronously on whatever context resumes the
            // continuation.
            await Task.Yield();
            RgbData output = await RunAsync_(input_buffer, buffersize, width, height, channel);

            return output;
        }
        /// <summary>
        /// Failures come back as null, not as a faulted task.
        /// </summary>
        private async Task<RgbData> RunAsync_(byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            try
            {
                RgbData output = new RgbData(Run_(input_buffer, buffersize, width, height, channel), 1);
                return output;
            }
            catch (Exception e)
            {
                Log.Error(LogTag, $"ex : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Deinitialize resources of the instance.
        /// </summary>
        /// <exception cref="InvalidOperationException">If the internal operation occurred an error, this exception will occur.</exception>
        /// <exception cref="ObjectDisposedException">The instance is disposed or not created yet.</exception>
        /// <since_tizen>10</since_tizen>
        public void Deinit()
        {
            Log.Info(LogTag, $"Deinit");
            // Throws ObjectDisposedException when the handle is zero or the object is already
            // disposed, so Deinit cannot run twice on the same handle.
            Checker.ValidateObject(ref handle_, this.disposed_);
            Checker.VerifyOperation(Interop.NativeStyleTransfer.Deinit(handle_), "Deinit failed");
            // Destroy runs only if Deinit succeeded. If Deinit throws, handle_ keeps its old
            // value.
            Checker.VerifyOperation(Interop.NativeStyleTransfer.Destroy(handle_), "Destroy handle failed");
            handle_ = IntPtr.Zero;
        }

        private bool isFunctionSupported()
        {
            return false;
        }

        /// <summary>
        /// Release all resources used by StyleTransfer.
        /// </summary>
        /// <since_tizen>10</since_tizen>
        public void Dispose()
        {
            Log.Info(LogTag, $"Dispose");

            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor of the class
        /// </summary>
        /// <since_tizen>10</since_tizen>
        ~StyleTransfer()
        {
            Log.Info(LogTag, $"Destructor");
            Dispose(false);
        }


        /// <summary>
        /// The disposing flag is not read; managed and finalizer paths do the same work. Exceptions
        /// from Deinit are logged and swallowed, and the finally block always clears the handle and
        /// marks the object disposed, so this runs at most once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            Log.Info(LogTag, $"Dispose(bool)");

            if (!disposed_)
            {
                try
                {
                    if(handle_ != IntPtr.Zero)
                    {
                        this.Deinit();
                    }
                    // This message is logged even when the handle was zero and Deinit was skipped.
                    Log.Info(LogTag, $"this.Deinit() is called.");
                }
                catch (Exception e)
                {
                    Log.Error(LogTag, $"ex : " + e.Message);
                }
                finally
                {
                    this.handle_ = IntPtr.Zero;
                    this.disposed_ = true;
                }
            }
        }
    }
}
