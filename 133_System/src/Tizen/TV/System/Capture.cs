using Tizen.TV.System;
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System
{
    /// <summary>
    /// Static wrappers around the native capture calls. Every public method checks the platform
    /// privilege first and throws MethodAccessException, carrying the privilege name, when it is
    /// denied.
    /// </summary>
    public class Capture
    {
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// One shared instance is built when this nested type is first used. If the constructor
        /// throws, the runtime wraps the exception in TypeInitializationException, and later calls
        /// fail the same way.
        /// </summary>
        internal class PrivilegeUtil
        {
            static private PrivilegeUtil privUtil = new PrivilegeUtil();
            private string smackLabel;
            private string uid;
            private string clientSession;
            internal PrivilegeUtil()
            {
                if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                {
                    throw new IOException("Cynara initialization failed");
                }

                // The SMACK label of the current process is read once and reused for every check.
                try { smackLabel = global::System.IO.File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                // Every check passes an empty client session.
                clientSession = "";
            }
            /// <summary>
            /// Cynara is released only when this instance is finalized. The static instance stays
            /// reachable for the life of the process.
            /// </summary>
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }

            public bool IsAllowed(string privilegeName)
            {
                int retVal = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);

                // Any result other than ACCESS_ALLOWED, including error codes, counts as denied.
                if (retVal != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    return false;
                }

                return true;
            }

            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }
        }

        /// <summary>
        /// TVAPPType Enum
        /// </summary>
        public enum AppType : uint
        {
            /// <summary> TV Voltage Application </summary>
            VoltApp = 0,
            /// <summary> TV Web Application </summary>
            WebApp = 1,
            /// <summary> TV Game Application </summary>
            GameApp = 2,
            /// <summary> TV EFL Application </summary>
            EFLApp = 3,
            /// <summary> TV Source(AV, Component, HDMI, etc.) </summary>
            Source = 4,
            /// <summary> TV Channel </summary>
            Channel = 5,
            /// <summary> TV Sports </summary>
            Sports = 6
        };
        /// <summary>
        /// Capture Mode Enum
        /// </summary>
        public enum CaptureMode : uint
        {
            /// <summary> screen(graphic + video + dsp osd) capture. </summary>
            ModeScreen = 0,
            /// <summary> capture only video. </summary>
            ModeVideoOnly = 1,
            /// <summary> capture only main video. </summary>
            ModeMainVideo = 2,
            /// <summary> capture only sub video. </summary>
            ModeSubVideo = 3,
            /// <summary> video(sub video + encoded video) encoder input video. </summary>
            ModeEncoderInput = 4
        };
        /// <summary>
        /// Image Compress Type Enum
        /// </summary>
        public enum CompressType : uint
        {
            /// <summary> No compression. recommended. using the PNG to remove useless color palates and transparent values </summary>
            TypePNG = 0,
            /// <summary> Use this if need compression. quality will be reduced. resulting in blurring </summary>
            TypeJPEG = 1
        };

        /// <summary>
        /// Flush Mode Enum
        /// </summary>
        public enum FlushMode : uint
        {
            /// <summary>
            /// discard capture data in the runtime queue.
            /// </summary>
            ModeDiscardData = 0,
            /// <summary>
            /// save capture data in the runtime queue to file asynchronously.
            /// </summary>	
            ModeSaveToFileAsync = 1
        };
        
        /// <summary>
        /// Input and output holder for RequestCaptureToFileSync. The Returned* values are filled
        /// only when the native call returns 0; otherwise they keep their previous contents.
        /// </summary>
        public class RequestedCaptureData
        {
            /// <summary> Screen mode capture by Stop preview </summary>
            private CaptureMode captureMode;
            /// <summary> Recommend PNG </summary>
            private CompressType compressType;
            /// <summary> This is not support compress-type PNG </summary>
            private int jpegQuality;
            /// <summary> This is the absolute path for saving data </summary>
            private string fullTargetFilePath;
            /// <summary> default is 0, request to scale the image to the given size </summary>
            private int requestedWidth;
            /// <summary> default is 0, request to scale the image to the given size </summary>
            private int requestedHeight;
            /// <summary> Get the actual size of the captured image </summary>
            private int returnedWidth;
            /// <summary> Get the actual size of the captured image </summary>
            private int returnedHeight;
            /// <summary> Get the fullTargetFilePath of the captured image </summary>
            private string returnedPath;

            /// <summary>
            /// Defaults are full screen, PNG, quality 100, no scaling (0 x 0) and an empty path.
            /// </summary>
            public RequestedCaptureData()
            {
                this.captureMode = CaptureMode.ModeScreen;
                this.compressType = CompressType.TypePNG;
                this.jpegQuality = 100;
                fullTargetFilePath = string.Empty;
                this.requestedWidth = 0;
                this.requestedHeight = 0;
                this.returnedWidth = 0;
                this.returnedHeight = 0;
                this.returnedPath = string.Empty;
            }

            /// <summary>
            /// Values are stored as given. The enum fallback and null-to-empty rules of the
            /// properties are not applied here, so a null path stays null.
            /// </summary>
            public RequestedCaptureData(CaptureMode captureMode, CompressType compressType, int jpegQuality, string fullTargetFilePath, int requestedWidth, int requestedHeight)
            {
                this.captureMode = captureMode;
                this.compressType = compressType;
                this.jpegQuality = jpegQuality;
                this.fullTargetFilePath = fullTargetFilePath;
                this.requestedWidth = requestedWidth;
                this.requestedHeight = requestedHeight;
                this.returnedWidth = 0;
                this.returnedHeight = 0;
                this.returnedPath = string.Empty;
            }

            public CaptureMode Mode { set
                {
                    // An undefined value such as (CaptureMode)9 falls back to ModeScreen instead
                    // of throwing.
                    if (Enum.IsDefined(typeof(CaptureMode), value))
                    {
                        captureMode = value;
                    }
                    else
                    {
                        captureMode = CaptureMode.ModeScreen;
                    }
                } get
                {
                    return captureMode;
                }
            }

            public CompressType ImageFormat { set
                {
                    // An undefined value falls back to PNG instead of throwing.
                    if (Enum.IsDefined(typeof(CompressType), value))
                    {
                        compressType = value;
                    }
                    else
                    {
                        compressType = CompressType.TypePNG;
                    }
                } get
                {
                    return compressType;
                }
            }
            public int JpegQuality { set { this.jpegQuality = value; } get { return jpegQuality;} }
            public string FullTargetFilePath { set
                {
                    // Null becomes an empty string.
                    if (string.IsNullOrEmpty(value))
                    {
                        fullTargetFilePath = string.Empty;
                    }
                    else
                    {
                        fullTargetFilePath = value;
                    }
                } get
                {
                    return fullTargetFilePath;
                }
            }
            public int RequestedWidth { set { this.requestedWidth = value; } get { return requestedWidth; } }
            public int RequestedHeight { set { this.requestedHeight = value; } get { return requestedHeight;} }
            public int ReturnedWidth { set { this.returnedWidth = value; } get { return returnedWidth; } }
            public int ReturnedHeight { set { this.returnedHeight = value; } get { return returnedHeight; } }
            /// <summary>
            /// Null becomes an empty string.
            /// </summary>
            public string ReturnedPath { set { if (string.IsNullOrEmpty(value))
                    {
                        returnedPath = string.Empty;
                    }
                    else
                    {
                        returnedPath = value;
                    }
                } get { return returnedPath; } }


        };

        public enum ReturnValue
        {
            OK                              = 0,
            ErrorDbusConnectionFailure      = -1,
            ErrorInvalidParameter           = -2,
            ErrorProxyCallFailure           = -3,
            ErrorCaptureFailure             = -4,
            ErrorRGBConversionFailure       = -5,
            ErrorImageCompressionFailure    = -6,
            ErrorMemoryAllocationFailure    = -7
        };



        /// <summary>
        /// The sequential layout defines the byte layout the native request reads, with natural
        /// alignment; with 4-byte pointers the size is 40 + 256 = 296 bytes. Changing a field type
        /// or order changes what the native side sees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private unsafe struct CompatibleCaptureRequestData
        {
            public AppType appType;
            public CaptureMode captureMode;
            public CompressType compressType;
            public int jpegQuality;
            public IntPtr directoryPath;
            public IntPtr fileNameWithoutExtension;
            public int requestedWidth;
            public int requestedHeight;
            public int returnedWidth;
            public int returnedHeight;
            /// <summary>
            /// The native side writes the output path into this 256-byte buffer. It is read back
            /// with the String(sbyte*) constructor, which stops at the first zero byte.
            /// </summary>
            public fixed sbyte returnedPath[256];
        };

        /// <summary>
        /// The native result is returned unchanged. Width, height and the strings are not validated
        /// here.
        /// </summary>
        public static int RequestCapture(AppType appType, CaptureMode captureMode, int width, int height, string appID, string appInfo)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            return Interop.Capture.dc_request_capture(appType, captureMode, width, height, appID, appInfo);
        }

        /// <summary>
        /// Same arguments as RequestCapture, using the synchronous native call.
        /// </summary>
        public static int RequestCaptureSync(AppType appType, CaptureMode captureMode, int width, int height, string appID, string appInfo)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            
            return Interop.Capture.dc_request_capture_sync(appType, captureMode, width, height, appID, appInfo);
        }

        /// <summary>
        /// FullTargetFilePath is split into a directory and a base name, and the extension is
        /// dropped. For example, "/tmp/shots/a.png" is sent as "/tmp/shots" and "a", and the file
        /// type follows ImageFormat. appType is always EFLApp.
        /// </summary>
        public static unsafe int RequestCaptureToFileSync(RequestedCaptureData captureData)
        {
            int result = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            CompatibleCaptureRequestData data = new CompatibleCaptureRequestData();
            data.appType = AppType.EFLApp;
            data.captureMode = captureData.Mode;
            data.compressType = captureData.ImageFormat;
            data.jpegQuality = captureData.JpegQuality;
            data.directoryPath = Marshal.StringToHGlobalAnsi(Path.GetDirectoryName(captureData.FullTargetFilePath));
            data.fileNameWithoutExtension = Marshal.StringToHGlobalAnsi(Path.GetFileNameWithoutExtension(captureData.FullTargetFilePath));
            data.requestedWidth = captureData.RequestedWidth;
            data.requestedHeight = captureData.RequestedHeight;
            IntPtr ptrCaptureData = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(global::System.Runtime.InteropServices.Marshal.SizeOf(data));

            try
            {
                // fDeleteOld is false because the buffer is freshly allocated and holds no earlier
                // structure.
                global::System.Runtime.InteropServices.Marshal.StructureToPtr(data, ptrCaptureData, false);

                result = Interop.Capture.dc_request_capture_to_file_sync(ptrCaptureData);
                if(result == 0)
                {
                    // The structure is re-read because the native call writes the returned fields
                    // into unmanaged memory. The two path pointers in the re-read copy are the
                    // same values, so the finally block frees the right blocks.
                    data = global::System.Runtime.InteropServices.Marshal.PtrToStructure<CompatibleCaptureRequestData>(ptrCaptureData);
                    captureData.ReturnedWidth = data.returnedWidth;
                    captureData.ReturnedHeight = data.returnedHeight;
                    captureData.ReturnedPath = new String(data.returnedPath);
                }
            }
            finally
            {
                // All three blocks are freed whether the call succeeds, fails or throws. The path
                // strings are valid only for the duration of the native call.
                Marshal.FreeHGlobal(data.directoryPath);
                Marshal.FreeHGlobal(data.fileNameWithoutExtension);
                global::System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrCaptureData);
            }

            return result;
        }

        /// <summary>
        /// These deprecated methods only perform the privilege check and always return 0. No
        /// capture takes place.
        /// </summary>
        [Obsolete("StartPeriodicCapture is deprecated since 5.5.0", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int StartPeriodicCapture(AppType appType, CaptureMode captureMode, int width, int height, string appID, string appInfo, int intervalInMsec)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return 0;
        }

        [Obsolete("EndPeriodicCapture is deprecated since 5.5.0", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int EndPeriodicCapture(AppType appType, string appID, FlushMode flushMode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            return 0;
        }

        [Obsolete("CompleteCompositeCapture is deprecated since 5.5.0", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int CompleteCompositeCapture(AppType appType, CaptureMode captureMode, string appID, string appInfo, uint windowID)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            return 0;
        }
    }
}
