/*
 * Builds the keypad window content once, as a transparent centered root layout holding a single
 * KeyPad, and sizes the window to fit the keypad. Construction happens through Instance or the
 * public constructor. Initialize runs inside the constructor, so X and Y are still 0 when
 * CreateRootLayout first positions the window. Start then sets the pad type, moves the window to
 * X,Y and shows it without accepting focus. Destroy detaches and disposes the keypad and then the
 * root layout.
 */
using System;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
namespace Com.Quavilor.TV.VirtualRemote
{
    class FlipKeyPad
    {
        private static FlipKeyPad flipKeyPad = null;
        RootLayout rootLayout = null;
        KeyPad keyPad = null;
        Timer timer = null;
        public float X { get; set; } = 0;
        public float Y { get; set; } = 0;
        /// <summary>
        /// The whole view tree is built right away, so Window.Instance must be ready before the
        /// first access.
        /// </summary>
        public FlipKeyPad()
        {
            CommLogger.Info(" << FlipKeyPad >> ");
            Initialize();
        }
        public static FlipKeyPad Instance
        {
            get
            {
                if (null == flipKeyPad)
                {
                    flipKeyPad = new FlipKeyPad();
                }
                return flipKeyPad;
            }
        }
        public string Type { get; set; }
        /// <summary>
        /// padType goes on to KeyPad.PadType, which only hides or shows the Done key for the two
        /// known layout values. This method dereferences keyPad, so it must run before Destroy.
        /// </summary>
        public void Start(string padType)
        {
            CommLogger.Info("");
            keyPad.PadType = padType;
            Window.Instance.SetAcceptFocus(false);
            // The position is applied again here because X and Y may have been set after
            // construction, when the window was placed at 0,0.
            Window.Instance.WindowPosition = new Position2D((int)X, (int)Y);
            Window.Instance.Show();
        }
        public void Destroy()
        {
            CommLogger.Info("");
            // Each part is nulled after disposal, so a second Destroy call does nothing.
            if (null != keyPad)
            {
                // The keypad is a child of rootLayout, so it is removed and disposed first. Each
                // view is taken off its parent before it is disposed.
                keyPad.GetParent().Remove(keyPad);
                keyPad.Dispose();
                keyPad = null;
            }
            if (null != rootLayout)
            {
                rootLayout.GetParent().Remove(rootLayout);
                rootLayout.Dispose();
                rootLayout = null;
            }
        }
        private void Initialize()
        {
            CommLogger.Info("");
            CreateRootLayout();
            CreateKeyPad();
            // This runs after both views exist, so the root layout is laid out around the
            // already-sized keypad.
            rootLayout.UpdateLayout();
        }
        private void CreateRootLayout()
        {
            CommLogger.Info("");
            Window.Instance.WindowPosition = new Position2D((int)X, (int)Y);
            rootLayout = new RootLayout(Window.Instance.GetDefaultLayer());
            rootLayout.LayoutParam.Align = Aligns.Center;
            rootLayout.BackgroundColor = Color.Transparent;
        }
        private void CreateKeyPad()
        {
            CommLogger.Info("");
            keyPad = new KeyPad();
            rootLayout.Add(keyPad);
            keyPad.UpdateLayout();
            // keyPad.UpdateLayout must run first so that Size2D holds the keypad's computed size,
            // which the window then takes on.
            Window.Instance.WindowSize = keyPad.Size2D;
        }

        private bool OnTick(object obj, Timer.TickEventArgs e)
        {
            CommLogger.Info("");
            Window.Instance.Hide();
            timer.Tick -= OnTick;
            timer.Stop();
            timer.Dispose();
            timer = null;
            CommLogger.Info("Tick Done");
            return false;
        }
    }
}
