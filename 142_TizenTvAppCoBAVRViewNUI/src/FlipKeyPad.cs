/*
 * Builds the number-keypad window and places it at coordinates passed in at launch. Construction
 * creates a transparent absolute root layout on the window's default layer, adds a KeyPad to it
 * and lays it out. Start then reads EntryParameters. A "hide" command signals exit and clears the
 * number_pad_show flag. Otherwise, with valid coordinates, it sets the pad type, sizes the window
 * to the keypad at (x, y), shows it and refreshes the localized labels. Each later resize
 * reapplies that rectangle and resizes the root layout in units. Destroy unhooks the resize
 * handler and disposes the keypad and then the root layout.
 */
using System;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.TV.FLUX;
using System.Timers;
using Tizen.TV.System;
using Tizen.Applications;
using Tizen.NUI.BaseComponents;
using static Tizen.TV.System.Vconf;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class FlipKeyPad
    {
        private static FlipKeyPad flipKeyPad;
        private RootLayout rootLayout = null;
        private KeyPad keyPad = null;
        public float X { get; set; } = 0;
        public float Y { get; set; } = 0;


        public FlipKeyPad()
        {
            CommLogger.Info(" << FlipKeyPad >> ");
            Initialize();
        }

        public static FlipKeyPad Instance
        {
            get
            {
                if (flipKeyPad == null)
                {
                    flipKeyPad = new FlipKeyPad();
                }

                return flipKeyPad;
            }
        }

        public string Type { get; set; }


        public void Start()
        {
            
            CommLogger.Info("");
            // The hide command is checked before the coordinates, so a hide request is handled
            // even when no position is given.
            if (EntryParameters.cmd == "hide")
            {
                CommLogger.Error("hide number keypad");
                EventMgr.Instance.OnExitEvent(false);
                Vconf.SetIntAsync("memory/function-osd/number_pad_show", 0);
                
            }
            else if (EntryParameters.x == -1 || EntryParameters.y == -1)
            {
                // A value of -1 in either coordinate counts as missing, and the window is neither
                // moved nor shown.
                CommLogger.Error("The coordinate (x,y) is wrong, Exit!!");
            }
            else if (null == keyPad)
            {
                // keyPad is null after Destroy, so calling Start after Destroy ends up here.
                CommLogger.Error("keyPad is Null, Exit!!");
            }
            else
            {
                // Setting the pad type hides or shows the Done key, so it has to happen before the
                // window is shown.
                keyPad.PadType = EntryParameters.type;
                X = EntryParameters.x;
                Y = EntryParameters.y;
                CommLogger.Error($"number keypad position : {X}, {Y}");
                Vconf.SetIntAsync("memory/function-osd/number_pad_show", 1);
                // Clears any leftover highlight so that no key looks selected when the pad opens.
                FlipFocusManager.Instance.CurrentFocusItem = null;
                Window.Instance.Resized += WindowResized;

                // The float coordinates are truncated by the int cast: an x of 100.7 places the
                // window at 100. The width and height are the keypad's pixel size, which
                // KeyPad.UpdateLayout derives from its 44x54-unit inner layout.
                Window.Instance.WindowPositionSize =
                    new global::Tizen.NUI.Rectangle((int)X, (int)Y,
                        keyPad.Size2D.Width, keyPad.Size2D.Height);
                Window.Instance.Show();
                Vconf.SetIntAsync("memory/function-osd/number_pad_show", 1);
                // Reloads the Delete and Done texts from the resources for the current culture.
                keyPad.UpdateItem();
                CommLogger.Error($"Window Rect: ({X}, {Y}, {keyPad.Size2D.Width}, {keyPad.Size2D.Height})");
            }
        }
        /// <summary>
        /// Puts the window back at (X, Y) at the keypad's size, then converts that pixel size to
        /// units through DisplayMetrics so the root layout matches the window before it is laid out
        /// again.
        /// </summary>
        private void WindowResized(object sender, global::Tizen.NUI.Window.ResizedEventArgs e)
        {
            if (null != keyPad)
            {
                Window.Instance.WindowPositionSize = new Rectangle((int)X, (int)Y,
                        keyPad.Size2D.Width, keyPad.Size2D.Height);
                CommLogger.Error($"Window Rect: {X}, {Y}, {keyPad.Size2D.Width}, {keyPad.Size2D.Height}");
                rootLayout.UnitSize = new UnitSize(DisplayMetrics.Instance.PixelToUnit(keyPad.Size2D.Width),
                    DisplayMetrics.Instance.PixelToUnit(keyPad.Size2D.Height));
                CommLogger.Error($" rootLayout.UnitSize: {rootLayout.UnitSize.Width}, {rootLayout.UnitSize.Height}");
                rootLayout.UpdateLayout();
            }
        }

        public void Destroy()
        {
            CommLogger.Info("");
            // The handler is removed first, so a resize during teardown cannot reach the disposed
            // views.
            Window.Instance.Resized -= WindowResized;
            if (null != keyPad)
            {
                // The keypad is a child of rootLayout, so it is detached and disposed before its
                // parent.
                keyPad.Unparent();
                keyPad.Dispose();
                keyPad = null;
            }

            if (null != rootLayout)
            {
                rootLayout.Unparent();
                rootLayout.Dispose();
                rootLayout = null;
            }
        }

        private void Initialize()
        {
            CommLogger.Info("");
            // The order matters: CreateKeyPad adds to rootLayout, so the root layout must exist
            // first.
            CreateRootLayout();
            CreateKeyPad();
            rootLayout.UpdateLayout();
        }

        private void CreateRootLayout()
        {
            CommLogger.Info("");
            rootLayout = new RootLayout(Window.Instance.GetDefaultLayer(), LayoutTypes.Absolute, true);
            rootLayout.LayoutParam.Align = Aligns.Top | Aligns.Left;
            rootLayout.BackgroundColor = Color.Transparent;
        }

        private void CreateKeyPad()
        {
            CommLogger.Info("");
            keyPad = new KeyPad();
            rootLayout.Add(keyPad);
            // KeyPad.UpdateLayout copies its inner layout's unit size onto the keypad, which gives
            // it the Size2D that Start and WindowResized read.
            keyPad.UpdateLayout();
        }
    }
}
