using System;
using Tizen;

namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// PictureEnhance Engine provides method to enhance the picture's quality automatically.
    /// </summary>
    /// <since_tizen> 6.5 </since_tizen>
    public class PictureEnhancer : IDisposable
    {
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Api";
        private IntPtr handle_ = IntPtr.Zero;
        private bool disposed_ = false;

        /// <summary>
        /// Creates the PictureEnhance Object
        /// </summary>
        public PictureEnhancer()
        {
            Log.Info(LogTag, "PictureEnhancer()");
            bool ret = isFunctionSupported();
            if (!ret)
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Initializes the PictureEnhance Object instance
        /// </summary>
        /// <param name="type"> picture Enhance type</param>
        public void Init(PictureEnhancerType type)
        {
            Log.Info(LogTag, "Init!!");
            // The handle is created in Init, so RunFile before Init fails ValidateObject with
            // ObjectDisposedException.
            Interop.NativePictureEnhancer.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");

            // A zero handle from a failed Create throws InvalidOperationException here, and the
            // native Init call is skipped.
            handle_.VerifyHandle("PictureEnhancer Handle creation failed");

            Interop.NativePictureEnhancer.Init(handle_, type).VerifyOperation("PictureEnhancer Init failed");
        }
        /// <summary>
        /// Get a JPEG file and then save the enhanced picture to temp buffer.
        /// </summary>
        /// <param name="src_file"> source file including path </param>
        /// <param name="dest_file">destination file including path </param>

        public void RunFile(string src_file, string dest_file)
        {
            Log.Info(LogTag, "RunFile"); 

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativePictureEnhancer.RunFile(handle_, src_file, dest_file).VerifyOperation("Runfile failed");
        }

        /// <summary>
        /// Deinitializes the PictureEnhance Object 
        /// This function is called in Dispose()
        /// </summary>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");

            if (!handle_.Equals(IntPtr.Zero))
            {
                // Deinit comes before Destroy. A failing Deinit throws and leaves the handle in
                // place for Dispose to clear.
                Interop.NativePictureEnhancer.Deinit(handle_).VerifyOperation("Deinit failed");
                Interop.NativePictureEnhancer.Destroy(out handle_).VerifyOperation("Destroy handle failed");
                // The handle is zeroed whatever Destroy wrote, so repeated Deinit calls do
                // nothing.
                handle_ = IntPtr.Zero;
            }
        }

        /// <summary>
        /// handles the disposal of object.
        /// </summary>
        public void Dispose()
        { 
            Dispose(true);
            // After an explicit Dispose the finalizer is not needed, because Deinit has already
            // released the handle.
            GC.SuppressFinalize(this);
        }

        ~PictureEnhancer()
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
                    // Deinit also destroys the handle, so this one call releases all native
                    // resources.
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
                    // Runs even when Deinit throws. The object is marked disposed and the handle
                    // is not retried.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }
    }
}
