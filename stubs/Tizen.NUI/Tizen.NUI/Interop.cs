// Stand-in for NUI's native bindings (Tizen.NUI.Interop): the calls a view makes on its native
// object. Properties set by index are kept per handle (NativeHandles) and read back; property and
// action indexes are fixed numbers; an image view's image is kept as its property map {"url"}.
using System;
using System.Runtime.InteropServices;

namespace Tizen.NUI
{
    internal static class Interop
    {
        private static Vector4 ToVector4(object wrapper) => wrapper switch
        {
            Color c => new Vector4(c.R, c.G, c.B, c.A),
            RelativeVector4 r => new Vector4(r.X, r.Y, r.Z, r.W),
            Vector4 v => new Vector4(v.X, v.Y, v.Z, v.W),
            _ => null,
        };

        private static void CopyInto(Vector4 value, object wrapper)
        {
            switch (wrapper)
            {
                case Color c:
                    c.R = value.X; c.G = value.Y; c.B = value.Z; c.A = value.W;
                    break;
                case RelativeVector4 r:
                    r.X = value.X; r.Y = value.Y; r.Z = value.Z; r.W = value.W;
                    break;
                case Vector4 v:
                    v.X = value.X; v.Y = value.Y; v.Z = value.Z; v.W = value.W;
                    break;
            }
        }

        public static class WindowUtil
        {
            // The screen is the default window's area here (no display: 1920x1080 unless resized).
            public static void GetScreenSize(out int width, out int height)
            {
                Size2D size = Tizen.NUI.Window.Instance.WindowSize;
                width = size.Width;
                height = size.Height;
            }
        }

        public static class Actor
        {
            public static void InternalSetPropertyInt(HandleRef actor, int index, int value) => NativeHandles.Set(actor.Handle, index, value);

            public static void InternalSetPropertyFloat(HandleRef actor, int index, float value) => NativeHandles.Set(actor.Handle, index, value);

            public static void InternalSetPropertyBool(HandleRef actor, int index, bool value) => NativeHandles.Set(actor.Handle, index, value);

            public static void InternalSetPropertyString(HandleRef actor, int index, string value) => NativeHandles.Set(actor.Handle, index, value);

            public static void InternalSetPropertyVector4(HandleRef actor, int index, HandleRef value) => NativeHandles.Set(actor.Handle, index, ToVector4(value.Wrapper));

            /// <summary>
            /// Property getters read only what an InternalSet call stored for the handle, so a
            /// property never set reads as 0, false or an empty string. NUI instead reads the
            /// native object, which has its own defaults.
            /// </summary>
            public static int InternalGetPropertyInt(HandleRef actor, int index) => NativeHandles.Get(actor.Handle, index) is int i ? i : 0;

            public static float InternalGetPropertyFloat(HandleRef actor, int index) => NativeHandles.Get(actor.Handle, index) switch { float f => f, int i => i, _ => 0f };

            public static bool InternalGetPropertyBool(HandleRef actor, int index) => NativeHandles.Get(actor.Handle, index) is bool b && b;

            public static string InternalGetPropertyString(HandleRef actor, int index) => NativeHandles.Get(actor.Handle, index) as string ?? "";

            public static void InternalRetrievingPropertyVector4(HandleRef actor, int index, HandleRef value)
            {
                if (NativeHandles.Get(actor.Handle, index) is Vector4 stored)
                {
                    CopyInto(stored, value.Wrapper);
                }
            }
        }

        public static class TextLabel
        {
            public static IntPtr New() => NativeHandles.New();

            public static void DeleteTextLabel(HandleRef label) => NativeHandles.Delete(label.Handle);

            public static IntPtr TextFitChangedSignal(HandleRef label) => label.Handle;

            /// <summary>
            /// These property indexes are this stub's own fixed numbers, not the values NUI obtains
            /// from the native library, so they must stay distinct across all the classes here.
            /// </summary>
            public static int TextGet() => 1001;
            public static int FontFamilyGet() => 1002;
            public static int FontStyleGet() => 1003;
            public static int PointSizeGet() => 1004;
            public static int MultiLineGet() => 1005;
            public static int HorizontalAlignmentGet() => 1006;
            public static int VerticalAlignmentGet() => 1007;
            public static int TextColorGet() => 1008;
            public static int EnableMarkupGet() => 1009;
            public static int EnableAutoScrollGet() => 1010;
            public static int AutoScrollSpeedGet() => 1011;
            public static int AutoScrollLoopCountGet() => 1012;
            public static int AutoScrollGapGet() => 1013;
            public static int LineSpacingGet() => 1014;
            public static int UnderlineGet() => 1015;
            public static int ShadowGet() => 1016;
            public static int EmbossGet() => 1017;
            public static int OutlineGet() => 1018;
            public static int PixelSizeGet() => 1019;
            public static int EllipsisGet() => 1020;
            public static int AutoScrollStopModeGet() => 1021;
            public static int AutoScrollLoopDelayGet() => 1022;
            public static int LineCountGet() => 1023;
            public static int LineWrapModeGet() => 1024;
            public static int TextDirectionGet() => 1025;
            public static int VerticalLineAlignmentGet() => 1026;
            public static int MatchSystemLanguageDirectionGet() => 1027;
            public static int TextFitGet() => 1028;
            public static int MinLineSizeGet() => 1029;
            public static int FontSizeScaleGet() => 1030;
            public static int EllipsisPositionGet() => 1031;
        }

        public static class ImageView
        {
            public static IntPtr ImageView_New__SWIG_0() => NativeHandles.New();

            public static IntPtr New(string url)
            {
                IntPtr handle = NativeHandles.New();
                SetImage(new HandleRef(null, handle), url);
                return handle;
            }

            public static void DeleteImageView(HandleRef view) => NativeHandles.Delete(view.Handle);

            public static void SetImage(HandleRef view, string url) => SetImage(view, url, default(HandleRef));

            /// <summary>
            /// Sets the image with the size it is to be loaded at (kept as "desiredWidth/Height").
            /// </summary>
            public static void SetImage(HandleRef view, string url, HandleRef size)
            {
                PropertyMap map = new PropertyMap();
                map.Add("url", new PropertyValue(url ?? ""));
                if (size.Wrapper is Uint16Pair pair)
                {
                    map.Add("desiredWidth", new PropertyValue((int)pair.GetWidth()));
                    map.Add("desiredHeight", new PropertyValue((int)pair.GetHeight()));
                }
                NativeHandles.Set(view.Handle, ImageGet(), new PropertyValue(map));
                // The view's ready signal is emitted within SetImage itself, even when the file is
                // missing. NUI emits it only after the image has been loaded.
                ViewResourceReadySignal.Emit(view.Handle);
            }

            public static int ImageGet() => 2001;
            public static int PreMultipliedAlphaGet() => 2002;
            public static int PixelAreaGet() => 2003;
            public static int ImageVisualActionReloadGet() => 2101;
        }

        public static class AnimatedImageView
        {
            public static int AnimatedImageVisualActionPlayGet() => 2102;
            public static int AnimatedImageVisualActionPauseGet() => 2103;
            public static int AnimatedImageVisualActionStopGet() => 2104;
        }

        public static class View
        {
            /// <summary>
            /// The loading state of the visual at the index: Ready (1) when it names a URL that is
            /// a file here, Failed (2) when the file is not there, Preparing (0) with no URL.
            /// </summary>
            public static int GetVisualResourceStatus(HandleRef view, int index)
            {
                string url = Url(view, index);
                if (string.IsNullOrEmpty(url))
                {
                    return 0;
                }
                // The status depends only on File.Exists for the stored URL, so a remote URL or a
                // resource name reads as Failed (2). NUI reports the outcome of actually loading
                // the image.
                return System.IO.File.Exists(url) ? 1 : 2;
            }

            public static bool IsResourceReady(HandleRef view) => GetVisualResourceStatus(view, ImageView.ImageGet()) == 1;

            public static IntPtr ResourceReadySignal(HandleRef view) => view.Handle;

            private static string Url(HandleRef view, int index)
            {
                if (NativeHandles.Get(view.Handle, index) is PropertyValue value)
                {
                    PropertyMap map = new PropertyMap();
                    if (value.Get(map) && (map.Find("url") ?? map.Find(ImageVisualProperty.URL))?.Get(out string url) == true)
                    {
                        return url;
                    }
                    if (value.Get(out string plain))
                    {
                        return plain;
                    }
                }
                return null;
            }
        }

        public static class Visual
        {
            public static int GetActionUpdateProperty() => 3001;
        }
    }
}
