using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static Interop;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// FaceDetection is to detect the bounding boxes of faces from input image.
    /// </summary>
    /// <code>
    /// using System;
    /// using Tizen.TV.Multimedia.Aifw.Core;
    /// 
    /// byte[] image_array;
    /// 
    /// FaceDetection detection = new FaceDetection();
    /// detection.Init(FaceDetectionType.AIFW_FD_DNN);
    /// 
    /// detection.Run(input_buffer, buffersize, width, height, channel, out result, out num);
    /// 
    /// detection.Deinit();
    /// detection.Dispose();
    /// </code>
    public class FaceDetection : IDisposable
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
        /// The FaceDetection constructor.
        /// </summary>
        public FaceDetection()
        {
            Log.Info(LogTag, "FaceDetection()");
            bool ret = isFunctionSupported();
            if (!ret)
            {
                // isFunctionSupported always returns false, so constructing this class always
                // throws, and the members below are currently unreachable.
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Initializes the Face Detection with input model type.
        /// </summary>
        /// <param name="type">The type of FaceDetectionType.</param>
        /// <exception cref="InvalidOperationException">FaceDetection Init failed</exception>
        public void Init(FaceDetectionType type)
        {
            Log.Info(LogTag, "Init FaceDetection");

            // The created handle is not checked here, unlike in the other classes; a zero handle
            // reaches native Init.
            NativeFaceDetection.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");
            Log.Info(LogTag, "type : " + type.ToString());

            Checker.VerifyOperation(NativeFaceDetection.Init(handle_, type), "FaceDetection Init failed");
        }

        /// <summary>
        /// Run Face Detection with input image. Operates synchronously.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <param name="outputs">The list of outputs.</param>
        /// <param name="nb_outputs">The number of output.</param>
        /// <exception cref="ArgumentException">
        /// rgbdata did not match with the width and height.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// output was null
        /// </exception>
        private void Run_(Byte[] input_buffer, int buffersize, int width, int height, int channel, out List<Box> outputs, out int nb_outputs)
        {
            IntPtr nativebuffer = ImageUtility.CreateNativeBuffer(input_buffer, buffersize, width, height, channel);
            // Each native allocation is checked right away so that a failure stops the run before
            // anything is passed to the engine.
            Checker.VerifyHandle(nativebuffer, "Get IntPtr Buffer failed");

            IntPtr native_input_rgbdata = ImageUtility.CreateNativeRgbData(nativebuffer, width, height, channel);
            Checker.VerifyHandle(native_input_rgbdata, "GetNativeRgbData failed");

            IntPtr native_output_rgbdata = IntPtr.Zero;

            nb_outputs = 0;
            // nb_outputs is set by native code and is the number of boxes packed one after another
            // at the output pointer.
            NativeFaceDetection.Run(handle_, native_input_rgbdata, out native_output_rgbdata, out nb_outputs);

            // Both input buffers are freed as soon as Run returns, because native code does not
            // keep them after the call; they are freed before the output check so they are
            // released in either case.
            Marshal.FreeHGlobal(nativebuffer);
            Marshal.FreeHGlobal(native_input_rgbdata);

            if (native_output_rgbdata == IntPtr.Zero)
            {
                throw new InvalidOperationException("output is null");
            }
            List<Box> receive = new List<Box>();
            Box temp;
            // Each element has the size of four marshalled ints; for example, 3 boxes take 3 * 16
            // bytes, with each step advancing by 16.
            int size = Marshal.SizeOf(typeof(BoxForMarshalling));

            var addr = native_output_rgbdata;
            for (int i = 0; i < nb_outputs; ++i)
            {
                var result = (BoxForMarshalling)Marshal.PtrToStructure(addr, typeof(BoxForMarshalling));
                // The box order is x, y, width, height, in the order the native struct stores
                // them.
                temp.x = result.box[0];
                temp.y = result.box[1];
                temp.width = result.box[2];
                temp.height = result.box[3];
                Log.Info(LogTag, "[x,y,w,h]: " + result.box[0] + "," + result.box[1] + "," + result.box[2] + "," + result.box[3]);
                receive.Add(temp);
                addr = IntPtr.Add(addr, size);
            }
            // The whole native box array is released only after every element has been copied into
            // managed Box values.
            NativeCommon.DeleteNativeBoxData(native_output_rgbdata, nb_outputs);
            native_output_rgbdata = IntPtr.Zero;
            addr = IntPtr.Zero;

            outputs = receive;
            Log.Info(LogTag, "native run end");
        }

        /// <summary>
        /// Run Face Detection with input image. Operates synchronously.
        /// </summary>
        /// <param name="input_buffer">The buffer to write rgbdata.</param>
        /// <param name="buffersize">The size of the buffer.</param>
        /// <param name="width">The width of the image.</param>
        /// <param name="height">The height of the image.</param>
        /// <param name="channel">The channel of the image.</param>
        /// <param name="outputs">The list of outputs.</param>
        /// <param name="nb_outputs">The number of output.</param>
        public void Run(Byte[] input_buffer, int buffersize, int width, int height, int channel, out List<Box> outputs, out int nb_outputs)
        {
            try
            {
                // A failure is logged and passed on to the caller, so it is not taken for an
                // image with no faces.
                Run_(input_buffer, buffersize, width, height, channel, out outputs, out nb_outputs);
            }
            catch (Exception e)
            {
                Log.Error(LogTag, "ex : " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Deinitializes the FaceDetection.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Deinit failed
        /// Destroy handle failed
        /// </exception>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");

            // A zero handle means Init was never called or Deinit already ran, so Deinit can be
            // called more than once.
            if (handle_.Equals(IntPtr.Zero))
            {
                // Not initiliazed
                return;
            }

            Checker.VerifyOperation(NativeFaceDetection.Deinit(handle_), "Deinit failed");
            // Destroy is called only after Deinit succeeds; if Deinit throws, the handle is kept
            // and the native object is not destroyed.
            Checker.VerifyOperation(NativeFaceDetection.Destroy(handle_), "Destroy handle failed");
            handle_ = IntPtr.Zero;
        }

        /// <summary>
        /// Releases all resource used by the FaceDetection object.
        /// </summary>
        /// <remarks>Call Dispose when you are finished using the FaceDetection. The Dispose method leaves the
        /// FaceDetection in an unusable state. After calling Dispose, you must release all references to the
        /// FaceDetection so the garbage collector can reclaim the memory that the FaceDetection was occupying.</remarks>
        public void Dispose()
        {
            Log.Info(LogTag, "FaceDetection Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Destructor of the FaceDetection object.
        /// </summary>
        ~FaceDetection()
        {
            Log.Info(LogTag, "FaceDetection Destructor");
            Dispose(false);
        }
        /// <summary>
        /// Verifies whether the face detection feature is supported by the platform.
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
                    // Deinit already destroys the native object, so Dispose calls only Deinit.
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
                    // The handle is cleared and the object is marked disposed even if Deinit
                    // threw, so disposal never runs twice.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }

        /// <summary>
        /// This struct is used to verify with the native BoxForMarshalling struct.
        /// </summary>
        internal struct BoxForMarshalling
        {
            /// <summary>
            /// This must match the native layout of four contiguous ints, or PtrToStructure reads
            /// the wrong fields.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal int[] box;
        }
    }
}
