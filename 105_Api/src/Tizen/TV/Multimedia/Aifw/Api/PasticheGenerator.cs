using System;
using Tizen;

namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// PasticheGenerator provides a method to create a picture-like pastiche-effect from a taken photo.
    /// </summary>
    /// <since_tizen> 6.5 </since_tizen>
    public class PasticheGenerator : IDisposable
    {
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Api";
        private IntPtr handle_ = IntPtr.Zero;
        private bool disposed_ = false;

        /// <summary>
        /// Creates the PasticheGenerator Object
        /// </summary>
        public PasticheGenerator()
        {
            Log.Info(LogTag, "PasticheGenerator()");
            bool ret = isFunctionSupported();
            if (!ret)
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Initializes the PasticheGenerator.
        /// </summary>
        /// <param name="engine"> engine type </param>
        /// <param name="style"> style type </param>
        public void Init(PasticheGeneratorEngine engine, PasticheGeneratorTargetStyle style)
        {
            Log.Info(LogTag, "Init!!");
            // The native handle is created here, not in the constructor. Run before Init therefore
            // fails ValidateObject with ObjectDisposedException.
            Interop.NativePasticheGenerator.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");

            // A failed Create leaves the handle zero, and this throws InvalidOperationException
            // before Init is attempted.
            handle_.VerifyHandle("PasticheGenerator Handle creation failed");

            Interop.NativePasticheGenerator.Init(handle_, engine, style).VerifyOperation("PasticheGenerator Init failed");
        }

        /// <summary>
        /// Get a taken photo, and save the pastiche result to temp buffer.
        /// </summary>
        /// <param name="input_file"> input filename including directory path </param>
        /// <param name="output_file"> output filename including directory path </param>
        public void Run(string input_file, string output_file)
        {
            Log.Info(LogTag, "Run with an image File");

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativePasticheGenerator.Run(handle_, input_file, output_file).VerifyOperation("PasticheGenerator Runfile failed");
        }

        /// <summary>
        /// Get a taken photo, and save the pastiche result to temp buffer, and resize it depending on destination width and height.
        /// </summary>
        /// <param name="input_file"> input filename including directory path </param>
        /// <param name="output_file"> output filename including directory path </param>
        /// <param name="dst_width"> destinated width </param>
        /// <param name="dst_height"> destinated height </param>
        public void Run(string input_file, string output_file, int dst_width, int dst_height)
        {
            Log.Info(LogTag, "Run after resizing an image file");

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativePasticheGenerator.Run(handle_, input_file, output_file, dst_width, dst_height).VerifyOperation("PasticheGenerator Runfile failed");
        }

        /// <summary>
        /// Deinitializes the PasticheGenerator.
        /// This function is called in Dispose()
        /// </summary>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");

            if (!handle_.Equals(IntPtr.Zero))
            {
                // Deinit must succeed before Destroy runs. If Deinit fails, it throws and Destroy
                // is skipped for this call.
                Interop.NativePasticheGenerator.Deinit(handle_).VerifyOperation("Deinit failed");
                Interop.NativePasticheGenerator.Destroy(out handle_).VerifyOperation("Destroy handle failed");
                // The handle is zeroed whatever Destroy wrote through its out parameter, so Deinit
                // and Dispose treat it as released.
                handle_ = IntPtr.Zero;
            }
        }

        /// <summary>
        /// handles the disposal of object.
        /// </summary>
        public void Dispose()
        {
            // Dispose does not suppress finalization here. The finalizer still runs later, but the
            // disposed_ flag makes it do nothing.
            Dispose(true);
        }

        ~PasticheGenerator()
        {
            Dispose(false);
        }

        bool isFunctionSupported()
        {
            return false;
        }
        private void Dispose(bool disposing)
        {
            if (!disposed_)
            {
                if (disposing)
                {
                }
                try
                {
                    // Deinit both deinitializes and destroys the handle, so this one call releases
                    // all native resources.
                    if (handle_ != IntPtr.Zero)
                    {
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
                    // Runs even if Deinit throws, so a failed release is logged once and not
                    // retried.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }
    }
}
