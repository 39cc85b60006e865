/*
 * Implements IVideoControl by turning each method into one remote call through Call or its wrapper
 * Set. Set serves the methods that have no outputs and returns the remote result or -1. Getters
 * allocate an int array sized to their outputs, and on success copy its entries, in order, into
 * their ref parameters, converting to an enum or to bool where needed. The constructor binds the
 * instance to one profile and screen.
 */
using System;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    /// <summary>
    /// Client for the remote video control interface of one profile and screen. Every request
    /// carries the return slot, then the profile and screen id, then the method's own inputs;
    /// the method's outputs come back after the return slot, in parameter order.
    /// </summary>
    internal class VideoControl : TVSDisposable, IVideoControl
    {
        /// <summary>
        /// The ordinal of each member is sent as the function code; overloads that take
        /// rectangles use the "_2" code of the same method.
        /// </summary>
        internal enum FunctionCode
        {
            /// <summary>
            /// SetPictureSize is 0 and each following member adds one, up to GetStill at 33;
            /// inserting, removing or reordering members changes the code that every later member
            /// sends.
            /// </summary>
            SetPictureSize,
            GetPictureSize,
            CheckPictureSize,
            SetSize,
            GetSize,
            SetXWindow,
            SetDefaultSize,
            SetRotation,
            CreateGameBarZoomWindow,
            CreateGameBarZoomWindow_2,
            DeleteGameBarZoomWindow,
            DeleteGameBarZoomWindow_2,
            DeleteAllGameBarZoomWindows,
            DeleteAllGameBarZoomWindows_2,
            SetGameBarZoomWindow,
            SetAllGameBarZoomWindows,
            GetNumberOfGameBarZoomWindows,
            IsGameBarZoomWindowStarted,
            SetGameBarZoomWindowSrcDst,
            SetGameBarZoomWindowSrcDst_2,
            SetGameBarZoomWindowSrc,
            SetGameBarZoomWindowDst,
            SetGameBarZoomWindowDst_2,
            GetGameBarZoomWindowSrcDst,
            GetGameBarZoomWindowSrc,
            GetGameBarZoomWindowDst,
            IsGameBarZoomAvailable,
            GetSRCSize,
            SaveGameBarSettings,
            GetLastWindowId,
            GetGameBarZoomData,
            SetXWindowSize,
            SetStill,
            GetStill
        }

        private TVServiceAPIConnection tvsConnection = null;
        /// <summary>
        /// Sent with every request as the target interface, and waited for by the constructor.
        /// </summary>
        private string interfaceName = "com.quavilor.IVideoControl";
        private TVSHandle tvsHandle = new TVSHandle();

        internal VideoControl(TVServiceAPIConnection pTVSConnection, Profile profileId, ushort subId)
        {
            tvsConnection = pTVSConnection;
            tvsHandle.profileId = profileId;
            tvsHandle.subId = subId;
            // The constructor does not return until WaitForCreateInterface returns, so no method
            // can be called before then.
            tvsConnection.WaitForCreateInterface(interfaceName);
            Logger.Debug("VideoControl -> interface ready");
        }

        /// <summary>
        /// Sends one request. Each output is read back as an int (a bool as 0 or 1) into outs;
        /// false when the request fails, and then outs and rtn tell nothing.
        /// </summary>
        private unsafe bool Call(FunctionCode functionCode, int[] outs, out int rtn, params object[] ins)
        {
            // ret starts at -1, and rtn takes whatever ret holds after Run, whether the request
            // succeeded or not.
            int ret = -1;
            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            helper.PushIn(tvsHandle.profileId);
            // The screen id is widened from ushort to int before it is sent, while the profile
            // goes as its Profile value.
            helper.PushIn((int)tvsHandle.subId);
            foreach (object input in ins)
            {
                if (input is bool)
                {
                    // The cast unboxes the value so that the bool overload of PushIn is chosen;
                    // without it, the boxed bool would take the object path like the other inputs.
                    helper.PushIn((bool)input);
                }
                else
                {
                    // Ints, uints, enums and RectangleInformation values all pass through here as
                    // objects, in the order the caller listed them.
                    helper.PushIn(input);
                }
            }

            bool ok;
            // Pinning keeps the array from moving while Run writes through the pointers; when outs
            // is null the pointer is null and the loop pushes nothing.
            fixed (int* pOuts = outs)
            {
                for (int i = 0; outs != null && i < outs.Length; i++)
                {
                    // Each element gets one int slot in array order, so the array length decides
                    // how many outputs are read back.
                    helper.PushOut(new ValueWrapper(&pOuts[i], typeof(int)));
                }
                // Both the member name and its ordinal, cast to short, identify the method; for
                // CheckPictureSize these are the name and 2.
                ok = helper.Run(tvsConnection, interfaceName, functionCode.ToString(), (short)functionCode);
            }
            rtn = ret;
            if (!ok)
            {
                Logger.Error("Fail: Run(" + functionCode + ") rtn=" + ret);
                return false;
            }
            Logger.Info("Run(" + functionCode + ") returned: rtn=" + ret);
            return true;
        }

        private int Set(FunctionCode functionCode, params object[] ins)
        {
            int rtn;
            // A failed request and a remote return of -1 look the same to the caller.
            return Call(functionCode, null, out rtn, ins) ? rtn : -1;
        }

        public int SetPictureSize(PictureSizeType pictureSize, bool save = true)
        {
            // Sends pictureSize and then save; save is true unless the caller passes false.
            return Set(FunctionCode.SetPictureSize, pictureSize, save);
        }

        public int GetPictureSize(ref PictureSizeType pictureSize)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.GetPictureSize, outs, out rtn))
            {
                // On failure the ref parameter keeps the value the caller passed in, as in every
                // getter here.
                return -1;
            }
            pictureSize = (PictureSizeType)outs[0];
            return rtn;
        }

        public int CheckPictureSize(PictureSizeType pictureSize, ref bool result)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.CheckPictureSize, outs, out rtn, pictureSize))
            {
                return -1;
            }
            // Any nonzero reply counts as true, so 2 gives true just as 1 does.
            result = outs[0] != 0;
            return rtn;
        }

        public int SetSize(int x, int y, int h, int w)
        {
            // Arguments go out as x, y, h, w, with height before width, the same order in which
            // GetSize reads them back.
            return Set(FunctionCode.SetSize, x, y, h, w);
        }

        public int GetSize(ref int x, ref int y, ref int h, ref int w)
        {
            int[] outs = new int[4];
            int rtn;
            if (!Call(FunctionCode.GetSize, outs, out rtn))
            {
                return -1;
            }
            x = outs[0]; y = outs[1]; h = outs[2]; w = outs[3];
            return rtn;
        }

        public int SetXWindow(uint windowId)
        {
            // windowId goes through the object path as a uint, with no conversion to int.
            return Set(FunctionCode.SetXWindow, windowId);
        }

        public int SetDefaultSize()
        {
            // Sends no inputs beyond the profile and screen id, as do the other parameterless
            // setters.
            return Set(FunctionCode.SetDefaultSize);
        }

        public int SetRotation(Rotation rotate)
        {
            return Set(FunctionCode.SetRotation, rotate);
        }

        public int CreateGameBarZoomWindow(ref int zoomWindowId, int xSRC, int ySRC, int hSRC, int wSRC, int xDST, int yDST, int hDST, int wDST)
        {
            int[] outs = new int[1];
            int rtn;
            // The source rectangle's x, y, h, w go first, then the destination's in the same
            // order.
            if (!Call(FunctionCode.CreateGameBarZoomWindow, outs, out rtn, xSRC, ySRC, hSRC, wSRC, xDST, yDST, hDST, wDST))
            {
                return -1;
            }
            // The new window id is the only output; rtn carries the remote status.
            zoomWindowId = outs[0];
            return rtn;
        }

        public int DeleteGameBarZoomWindow(int zoomWindowId)
        {
            return Set(FunctionCode.DeleteGameBarZoomWindow, zoomWindowId);
        }

        public int DeleteAllGameBarZoomWindows()
        {
            return Set(FunctionCode.DeleteAllGameBarZoomWindows);
        }

        public int CreateGameBarZoomWindow(ref int zoomWindowIndex, RectangleInformation mainWindowRect, RectangleInformation srcZoomRect, RectangleInformation dstZoomRect)
        {
            int[] outs = new int[1];
            int rtn;
            // This overload sends three RectangleInformation values under code 9 instead of eight
            // ints under code 8.
            if (!Call(FunctionCode.CreateGameBarZoomWindow_2, outs, out rtn, mainWindowRect, srcZoomRect, dstZoomRect))
            {
                return -1;
            }
            zoomWindowIndex = outs[0];
            return rtn;
        }

        public int DeleteGameBarZoomWindow(int zoomWindowIndex, RectangleInformation mainWindowRect)
        {
            // Sends the index and the main window rectangle under code 11.
            return Set(FunctionCode.DeleteGameBarZoomWindow_2, zoomWindowIndex, mainWindowRect);
        }

        public int DeleteAllGameBarZoomWindows(RectangleInformation mainWindowRect)
        {
            // Uses code 13, DeleteAllGameBarZoomWindows_2, with the main window rectangle as its
            // only input.
            return Set(FunctionCode.DeleteAllGameBarZoomWindows_2, mainWindowRect);
        }

        public int SetGameBarZoomWindow(int zoomWindowId, bool onOff)
        {
            // The id goes first, then onOff as a bool.
            return Set(FunctionCode.SetGameBarZoomWindow, zoomWindowId, onOff);
        }

        public int SetAllGameBarZoomWindows(bool onOff)
        {
            return Set(FunctionCode.SetAllGameBarZoomWindows, onOff);
        }

        public int GetNumberOfGameBarZoomWindows(ref int numberOfWindows)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.GetNumberOfGameBarZoomWindows, outs, out rtn))
            {
                return -1;
            }
            numberOfWindows = outs[0];
            return rtn;
        }

        public int IsGameBarZoomWindowStarted(int zoomWindowId, ref bool isStarted)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.IsGameBarZoomWindowStarted, outs, out rtn, zoomWindowId))
            {
                return -1;
            }
            isStarted = outs[0] != 0;
            return rtn;
        }

        public int SetGameBarZoomWindowSrcDst(int zoomWindowId, int xSRC, int ySRC, int hSRC, int wSRC, int xDST, int yDST, int hDST, int wDST)
        {
            // The window id comes before the eight coordinates, with the source before the
            // destination.
            return Set(FunctionCode.SetGameBarZoomWindowSrcDst, zoomWindowId, xSRC, ySRC, hSRC, wSRC, xDST, yDST, hDST, wDST);
        }

        public int SetGameBarZoomWindowSrcDst(int zoomWindowId, RectangleInformation mainWindowRect, RectangleInformation srcZoomRect, RectangleInformation dstZoomRect)
        {
            // Sends code 19 with the id and three rectangles.
            return Set(FunctionCode.SetGameBarZoomWindowSrcDst_2, zoomWindowId, mainWindowRect, srcZoomRect, dstZoomRect);
        }

        public int SetGameBarZoomWindowSrc(int zoomWindowId, int xSRC, int ySRC, int hSRC, int wSRC)
        {
            return Set(FunctionCode.SetGameBarZoomWindowSrc, zoomWindowId, xSRC, ySRC, hSRC, wSRC);
        }

        public int SetGameBarZoomWindowDst(int zoomWindowId, int xDST, int yDST, int hDST, int wDST)
        {
            return Set(FunctionCode.SetGameBarZoomWindowDst, zoomWindowId, xDST, yDST, hDST, wDST);
        }

        public int SetGameBarZoomWindowDst(int zoomWindowId, RectangleInformation mainWindowRect, RectangleInformation dstZoomRect)
        {
            // Sends code 22 with two rectangles and no source rectangle.
            return Set(FunctionCode.SetGameBarZoomWindowDst_2, zoomWindowId, mainWindowRect, dstZoomRect);
        }

        public int GetGameBarZoomWindowSrcDst(int zoomWindowId, ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC, ref int xDST, ref int yDST, ref int hDST, ref int wDST)
        {
            int[] outs = new int[8];
            int rtn;
            if (!Call(FunctionCode.GetGameBarZoomWindowSrcDst, outs, out rtn, zoomWindowId))
            {
                return -1;
            }
            // outs[0] to outs[3] hold the source x, y, h, w, and outs[4] to outs[7] hold the
            // destination in the same order.
            xSRC = outs[0]; ySRC = outs[1]; hSRC = outs[2]; wSRC = outs[3];
            xDST = outs[4]; yDST = outs[5]; hDST = outs[6]; wDST = outs[7];
            return rtn;
        }

        public int GetGameBarZoomWindowSrc(int zoomWindowId, ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC)
        {
            int[] outs = new int[4];
            int rtn;
            if (!Call(FunctionCode.GetGameBarZoomWindowSrc, outs, out rtn, zoomWindowId))
            {
                return -1;
            }
            xSRC = outs[0]; ySRC = outs[1]; hSRC = outs[2]; wSRC = outs[3];
            return rtn;
        }

        public int GetGameBarZoomWindowDst(int zoomWindowId, ref int xDST, ref int yDST, ref int hDST, ref int wDST)
        {
            int[] outs = new int[4];
            int rtn;
            if (!Call(FunctionCode.GetGameBarZoomWindowDst, outs, out rtn, zoomWindowId))
            {
                return -1;
            }
            xDST = outs[0]; yDST = outs[1]; hDST = outs[2]; wDST = outs[3];
            return rtn;
        }

        public int IsGameBarZoomAvailable(ref bool isAvailable)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.IsGameBarZoomAvailable, outs, out rtn))
            {
                return -1;
            }
            isAvailable = outs[0] != 0;
            return rtn;
        }

        public int GetSRCSize(ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC)
        {
            int[] outs = new int[4];
            int rtn;
            if (!Call(FunctionCode.GetSRCSize, outs, out rtn))
            {
                return -1;
            }
            // Takes no inputs and fills four outputs in x, y, h, w order.
            xSRC = outs[0]; ySRC = outs[1]; hSRC = outs[2]; wSRC = outs[3];
            return rtn;
        }

        public int SaveGameBarSettings()
        {
            return Set(FunctionCode.SaveGameBarSettings);
        }

        public int GetLastWindowId(ref int zoomWindowId)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.GetLastWindowId, outs, out rtn))
            {
                return -1;
            }
            // The id comes back through outs[0], the same way CreateGameBarZoomWindow returns its
            // id.
            zoomWindowId = outs[0];
            return rtn;
        }

        public int GetGameBarZoomData(Source source, Resolution resolution, ref bool isStarted,
                                ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC, ref int xDST, ref int yDST, ref int hDST, ref int wDST)
        {
            // Nine slots: outs[0] is the started flag and outs[1] to outs[8] are the eight
            // coordinates. A reply of 1, 0, 0, 540, 960, 0, 0, 1080, 1920 therefore gives
            // isStarted true, a 540 by 960 source at 0,0 and a 1080 by 1920 destination at 0,0.
            int[] outs = new int[9];
            int rtn;
            // source and resolution go out as objects, after the profile and screen id.
            if (!Call(FunctionCode.GetGameBarZoomData, outs, out rtn, source, resolution))
            {
                return -1;
            }
            isStarted = outs[0] != 0;
            xSRC = outs[1]; ySRC = outs[2]; hSRC = outs[3]; wSRC = outs[4];
            xDST = outs[5]; yDST = outs[6]; hDST = outs[7]; wDST = outs[8];
            return rtn;
        }

        public int SetXWindowSize(uint windowId, int x, int y, int h, int w)
        {
            // windowId comes first, then the geometry in x, y, h, w order.
            return Set(FunctionCode.SetXWindowSize, windowId, x, y, h, w);
        }

        public int SetStill(bool onOff)
        {
            return Set(FunctionCode.SetStill, onOff);
        }

        public int GetStill(ref bool onOff)
        {
            int[] outs = new int[1];
            int rtn;
            if (!Call(FunctionCode.GetStill, outs, out rtn))
            {
                return -1;
            }
            // Only a reply of zero reads back as false.
            onOff = outs[0] != 0;
            return rtn;
        }
    }
}
