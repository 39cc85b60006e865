/*
 * Tracks the on-screen layout for voice interaction through static state shared by every call.
 * StartListeningLayoutChanged finds the root layout and a default view in the NUI tree and hooks
 * their layout, size and position events. Each of those events is forwarded to one registered
 * callback until StopListeningLayoutChanged unhooks them. GetCurrentLayoutData and
 * GetDefaultViewSize serialize the focusable objects or the default view's geometry to JSON. The
 * focus and select methods pass through ListManager, and a selection is followed by a delayed OK
 * key press from a lazily created virtual key.
 */
using niui = Tizen.NUI;
using flux = Tizen.TV.FLUX;
using fcomponent = Tizen.TV.FLUX.Component;
using application = Tizen.TV.Application.Window;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Threading;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class LayoutManager
    {
        private static string logTag = "VIHandler";
        /// <summary>
        /// Name of a marker file. When it is present in the app data directory, each layout dump is
        /// also written to data.json there.
        /// </summary>
        private static string DUMP_CONF = "Dumpinfo.conf";
        /// <summary>
        /// Fallback window size, used when the window reports no size and as the reported value
        /// until the first refresh.
        /// </summary>
        private static readonly int DEFAULT_WIDTH = 1920;
        private static readonly int DEFAULT_HEIGHT = 1080;
        /// <summary>
        /// Single callback shared by all three event handlers; while it is null, events are only
        /// logged.
        /// </summary>
        private static UpdateLayoutEvent updateLayoutEvent = null;
        private static fcomponent.RootLayout rootLayout = null;
        private static flux.FluxView defaultView = null;
        private static int windowWidth = DEFAULT_WIDTH;
        private static int windowHeight = DEFAULT_HEIGHT;
        private static application.VirtualKey virtualKey = null;

        /// <summary>
        /// Creates the virtual key once, and later calls keep the existing one. A construction
        /// failure is only logged, which leaves virtualKey null so later sends are skipped.
        /// </summary>
        public static void InitVirtualKey()
        {
            try
            {
                if (virtualKey != null)
                    return;

                virtualKey = new application.VirtualKey("VIFVirtualKey");
            }
            catch (Exception e)
            {
                Tizen.Log.Error(logTag, e.Message);
            }
        }
        /// <summary>
        /// Disposes and clears the key, so a later InitVirtualKey creates a new one.
        /// </summary>
        public static void DestroyVirtualKey()
        {
            try
            {
                if (virtualKey == null)
                    return;

                virtualKey.Dispose();
                virtualKey = null;
            }
            catch (Exception e)
            {
                Tizen.Log.Error(logTag, e.Message);
            }
        }
        /// <summary>
        /// Reads the window size, falling back to 1920 or 1080 for each dimension when Size is
        /// null.
        /// </summary>
        private static void UpdateWindowScale()
        {
            windowWidth = niui.Window.Instance.Size != null ? niui.Window.Instance.Size.Width : DEFAULT_WIDTH;
            windowHeight = niui.Window.Instance.Size != null ? niui.Window.Instance.Size.Height : DEFAULT_HEIGHT;
            Tizen.Log.Info(logTag, " / W : " + windowWidth + " / H : " + windowHeight);
        }
        /// <summary>
        /// Walks down the first-child chain from the default layer. At each level every child is
        /// checked for a RootLayout, and the first one found is kept. If none is found, rootLayout
        /// keeps its previous value.
        /// </summary>
        private static void UpdateRootLayout()
        {
            niui.Layer layer = niui.Window.Instance.GetDefaultLayer();
            niui.Container root = layer;
            while (root != null)
            {
                for (uint i = 0; i < root.ChildCount; i++)
                {
                    fcomponent.RootLayout target = root.GetChildAt(i) as fcomponent.RootLayout;
                    if (target != null)
                    {
                        rootLayout = target;
                        return;
                    }
                }
                root = root.ChildCount > 0 ? root.GetChildAt(0) : null;
            }
        }
        /// <summary>
        /// Breadth-first search from the default layer for the first visible FluxView that is also
        /// a FLUX Component. A found view is cached until StopListeningLayoutChanged clears it, so
        /// later visibility changes do not pick a new view. If nothing is found, the next call
        /// searches again.
        /// </summary>
        private static void UpdateDefaultView()
        {
            if (defaultView != null)
            {
                return;
            }

            niui.Layer layer = niui.Window.Instance.GetDefaultLayer();
            Queue<niui.Container> queue = new Queue<niui.Container>();
            queue.Enqueue(layer);
            while (queue.Count > 0)
            {
                niui.Container temp = queue.Dequeue();
                // Children are queued before the current node is tested, so the tree is visited
                // level by level.
                temp.Children.ForEach(queue.Enqueue);

                flux.FluxView target = (temp as flux.FluxView);
                if (target is not null)
                {
                    if (target is fcomponent.Component && target.Visibility)
                    {
                        Tizen.Log.Info(logTag, "Default View ID : " + target.ID);
                        defaultView = target;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Handlers are attached only to the objects found at this moment; a missing root layout or
        /// default view means its events are not heard. The callback is stored after the try block,
        /// so it is registered even when the lookup throws.
        /// </summary>
        public static void StartListeningLayoutChanged(UpdateLayoutEvent eventCallback)
        {
            Tizen.Log.Info(logTag, "StartListeningLayoutChanged!");
            try
            {
                UpdateRootLayout();

                if (rootLayout != null)
                {
                    rootLayout.UpdateLayoutFinished += new EventHandler<fcomponent.RootLayout.UpdateLayoutFinishedEventArgs>(UpdateLayoutData);
                }

                UpdateDefaultView();
                if (defaultView != null)
                {
                    defaultView.SizeChanged += new EventHandler<flux.FluxView.SizeChangedEventArgs>(UpdateSizeData);
                    defaultView.PositionChanged += new EventHandler<flux.FluxView.PositionChangedEventArgs>(UpdatePositionData);
                }
            }
            catch (Exception e)
            {
                Tizen.Log.Error(logTag, e.Message);
            }

            updateLayoutEvent = eventCallback;
        }
        public static void StopListeningLayoutChanged()
        {
            Tizen.Log.Info(logTag, "StopListeningLayoutChanged!");
            // The callback is cleared first, so an event arriving while handlers are being
            // detached logs and returns instead of calling out.
            updateLayoutEvent = null;

            try
            {
                if (rootLayout != null)
                {
                    // Removal with a newly built delegate works because delegates for the same
                    // static method compare equal.
                    rootLayout.UpdateLayoutFinished -= new EventHandler<fcomponent.RootLayout.UpdateLayoutFinishedEventArgs>(UpdateLayoutData);
                    rootLayout = null;
                }
                // The handlers are detached and defaultView is reset even if the view has left the
                // tree.
                if (defaultView != null)
                {
                    defaultView.SizeChanged -= new EventHandler<flux.FluxView.SizeChangedEventArgs>(UpdateSizeData);
                    defaultView.PositionChanged -= new EventHandler<flux.FluxView.PositionChangedEventArgs>(UpdatePositionData);
                    defaultView = null;
                }
            }
            catch (Exception e)
            {
                Tizen.Log.Error(logTag, e.Message);
            }
        }
        /// <summary>
        /// Position and size changes of the default view, and finished root layout updates, all end
        /// in the same parameterless callback; the event arguments are not passed on.
        /// </summary>
        private static void UpdatePositionData(object sender, flux.FluxView.PositionChangedEventArgs args)
        {
            Tizen.Log.Info(logTag, "UpdatePositionData");
            if (updateLayoutEvent == null)
            {
                Tizen.Log.Info(logTag, "updateLayoutEvent is not registered");
                return;
            }
            updateLayoutEvent();
        }
        private static void UpdateSizeData(object sender, flux.FluxView.SizeChangedEventArgs args)
        {
            Tizen.Log.Info(logTag, "UpdateSizeData");

            if (updateLayoutEvent == null)
            {
                Tizen.Log.Info(logTag, "updateLayoutEvent is not registered");
                return;
            }
            updateLayoutEvent();
        }
        /// <summary>
        /// Runs on a new thread: it makes sure the virtual key exists, waits 500 ms, then sends one
        /// OK press, so the caller returns at once. A send failure is logged on that thread.
        /// </summary>
        private static void SendVirtualKeyOK()
        {
            Thread thrd = new Thread(() =>
            {
                InitVirtualKey();
                Thread.Sleep(500);
                try
                {
                    virtualKey?.Send(application.KeyCode.KeyOK, application.ActionType.ActionPress);
                }
                catch (Exception e)
                {
                    Tizen.Log.Error(logTag, e.Message);
                }
            });
            thrd.Start();
        }
        public static void SetItemFocusByViewId((UInt32 ViewId, UInt32 LayerId, UInt32 WindowId) viewIDTuple)
        {
            ListManager.SetFocusByViewId(viewIDTuple);
        }
        /// <summary>
        /// Focus moves first, and the OK press follows later on its own thread.
        /// </summary>
        public static void SelectItemByViewId((UInt32 ViewId, UInt32 LayerId, UInt32 WindowId) viewIDTuple)
        {
            ListManager.SetFocusByViewId(viewIDTuple);
            SendVirtualKeyOK();
        }
        /// <summary>
        /// Index 0 leaves focus unchanged in ListManager, but the OK press is still sent, and the
        /// result is true in every case.
        /// </summary>
        public static bool SelectOrdinalIndexItem(int index)
        {
           ListManager.SetFocusOrdinalIndexItem(index);
           SendVirtualKeyOK();
           return true;
        }
        public static bool MoveNextPage()
        {
            ListManager.MoveNextPage();
            return true;
        }
        public static bool MovePreviousPage()
        {
            ListManager.MovePreviousPage();
            return true;
        }
        /// <summary>
        /// Returns an empty string when no visible default view can be found. Otherwise the JSON
        /// keys are the property names as written, for example
        /// {"x":0,"y":0,"w":1920,"h":1080,"windowWidth":1920,"windowHeight":1080}.
        /// </summary>
        public static String GetDefaultViewSize()
        {
            UpdateDefaultView();
            if (defaultView == null)
            {
                return "";
            }

            DefaultViewPosition position = new DefaultViewPosition();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                WriteIndented = false
            };

            position.w = (uint)defaultView.Size2D.Width;
            position.h = (uint)defaultView.Size2D.Height;
            position.x = defaultView.Position2D.X;
            position.y = defaultView.Position2D.Y;
            // The window size comes from the last UpdateWindowScale run, which only
            // GetCurrentLayoutData triggers; before that run it is 1920x1080.
            position.windowWidth = windowWidth;
            position.windowHeight = windowHeight;
            return JsonSerializer.Serialize(position, options);
        }
        internal static void UpdateLayoutData(object sender, fcomponent.RootLayout.UpdateLayoutFinishedEventArgs args)
        {
            if (updateLayoutEvent == null)
            {
                Tizen.Log.Info(logTag, "updateLayoutEvent is not registered");
                return;
            }
            updateLayoutEvent();
        }
        /// <summary>
        /// Builds a JSON array of focusable objects from the FLUX dump, leaving out editable ones
        /// unless editable is true. If the dump throws or is not a List of FocusableObject, the
        /// items gathered so far are still serialized, giving [] when there are none.
        /// </summary>
        public static String GetCurrentLayoutData(bool editable)
        {
            string ret = "[]";
            // File paths below are formed by appending names directly to this directory string.
            string dataDirPath = Tizen.Applications.Application.Current.DirectoryInfo.Data;
            UpdateWindowScale();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                WriteIndented = false
            };

            List<LayoutContextItem> ctx = new List<LayoutContextItem>();

            try
            {
                var ui_object_set = flux.ObjectDumpInfo.GetObjectDumpInfo();
                var tmp = ui_object_set as List<flux.ObjectDumpInfo.FocusableObject>;
                if (tmp is not null)
                {
                    foreach (var elem in tmp)
                    {
                        if (!editable && elem.Editable)
                        {
                            continue;
                        }
                        ctx.Add(new LayoutContextItem(elem));
                    }
                }
            }
            catch (Exception e)
            {
                Tizen.Log.Error(logTag, e.Message);
            }

            ret = JsonSerializer.Serialize(ctx, options);
            Tizen.Log.Info(logTag, ret);
            // When the marker file exists, the same JSON is also written to data.json in the data
            // directory, replacing any earlier dump.
            if (System.IO.File.Exists(dataDirPath + DUMP_CONF))
            {
                System.IO.File.WriteAllText(dataDirPath + "data.json", ret);
                Tizen.Log.Info(logTag, "Dumped : " + dataDirPath + "data.json");
            }
            return ret;
        }
        /// <summary>
        /// Shape of the JSON from GetDefaultViewSize. Position is signed and size is unsigned, both
        /// taken from the default view.
        /// </summary>
        internal class DefaultViewPosition
        {
            public int x { get; set; }
            public int y { get; set; }
            public uint w { get; set; }
            public uint h { get; set; }
            public int windowWidth { get; set; }
            public int windowHeight { get; set; }
        }
        /// <summary>
        /// One entry of the layout JSON, with property names serialized exactly as written, such as
        /// layer_id and text_id.
        /// </summary>
        internal class LayoutContextItem
        {
            public UInt32 id { get; set; }
            public UInt32 layer_id { get; set; }
            public UInt32 text_id { get; set; }
            public String title { get; set; }
            public int x { get; set; }
            public int y { get; set; }
            public int w { get; set; }
            public int h { get; set; }
            public Boolean focused { get; set; }
            public Boolean visible { get; set; }
            public LayoutContextItem()
            {
            }
            /// <summary>
            /// Copies a dump entry field by field. ID and LayerID are cast to UInt32, and the
            /// Position and Size tuples are split into x, y and w, h.
            /// </summary>
            public LayoutContextItem(flux.ObjectDumpInfo.FocusableObject nuiObject)
            {
                id = (UInt32)nuiObject.ID;
                layer_id = (UInt32)nuiObject.LayerID;
                text_id = nuiObject.TextID;
                x = nuiObject.Position.Item1;
                y = nuiObject.Position.Item2;
                w = nuiObject.Size.Item1;
                h = nuiObject.Size.Item2;
                title = nuiObject.Title;
                focused = nuiObject.Focused;
                visible = nuiObject.Visible;
            }
        };
    }
}
