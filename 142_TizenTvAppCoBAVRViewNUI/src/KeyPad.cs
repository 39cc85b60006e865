/*
 * Builds the 12-key number pad. A 44x54-unit root layout holds a base layout with four vertical
 * layouts, each 10x54 units, and each of these receives three consecutive NumKey buttons. One tap
 * detector is attached to every button and routes touches to OnDetected. OnDetected sends a digit
 * or Delete key through KeyMap. For Done, it instead releases the Return key grab, sends key code
 * 36, signals exit and clears number_pad_show. It then moves the highlight to the tapped button.
 * PadType hides or shows the Done key, and an explicit Dispose tears the views down from the
 * buttons up to the root.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.System;
using Size = Tizen.NUI.Size;
using View = Tizen.NUI.BaseComponents.View;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class KeyPad : Layout
    {
        private string padType;
        private Layout rootLayout = null;
        private Layout baseLayout = null;
        /// <summary>
        /// These are vertical layouts, 10x54 units each, placed side by side in the 44-unit-wide
        /// base layout.
        /// </summary>
        private Layout[] rows = null;
        private ImageButton[] items = null;

        /// <summary>
        /// There are 12 items, one per NumKey member. Each item is stored at the index equal to its
        /// enum value, so the enum order decides both the array index and where the key is placed.
        /// </summary>
        private readonly int ITEMCOUNT = Enum.GetValues(typeof(NumKey)).Length;
        private const int ROWCOUNT = 4;

        private Tap tap = null;

        public KeyPad()
        {
            CommLogger.Info(" << KeyPad >> ");
            Initialize();
        }

        public string PadType
        {
            get { return padType; }
            // Values other than the PIN and IP layout names leave the Done key's visibility as it
            // was. This relies on items already existing, which the constructor ensures.
            set
            {
                padType = value;
                if (padType == ResourceDef.LayoutNumPin)
                {
                    items[(int)NumKey.DONE_BTN].Hide();
                }
                else if (padType == ResourceDef.LayoutNumIp)
                {
                    items[(int)NumKey.DONE_BTN].Show();
                }
            }
        }
        public void UpdateItem()
        {
            if (null != items)
            {
                if (null != items[(int)NumKey.DONE_BTN])
                {
                    items[(int)NumKey.DONE_BTN].UpdateItem(NumKey.DONE_BTN);
                }
                if (null != items[(int)NumKey.BACKSPACE_BTN])
                {
                    items[(int)NumKey.BACKSPACE_BTN].UpdateItem(NumKey.BACKSPACE_BTN);
                }
            }

        }

        public override void UpdateLayout()
        {
            rootLayout.UpdateLayout();
            CommLogger.Info($"rootLayout.UnitSize.Width[{rootLayout.UnitSize.Width}], rootLayout.UnitSize.Height[{rootLayout.UnitSize.Height}]");
            // Copies the laid-out inner size onto the keypad itself, so its Size2D reflects the
            // 44x54-unit content that FlipKeyPad uses to size the window.
            UnitSize = rootLayout.UnitSize;
        }
        protected override void Dispose(DisposeTypes type)
        {
            CommLogger.Info($"DisposeTypes: {type}");
            // Returns early if this object has already been disposed.
            if (disposed)
            {
                return;
            }

            // Child views are released only on explicit disposal. Buttons go first, then rows,
            // then the base and root layouts, so each child is unparented before its container is
            // disposed.
            if (type == DisposeTypes.Explicit)
            {
                tap?.Dispose();

                for (int i = 0; i < ITEMCOUNT; i++)
                {
                    if (null != items[i])
                    {
                        items[i].Unparent();
                        items[i].Dispose();
                        items[i] = null;
                    }
                }
                for (int i = 0; i < ROWCOUNT; i++)
                {
                    if (null != rows[i])
                    {
                        rows[i].Unparent();
                        rows[i].Dispose();
                        rows[i] = null;
                    }
                }

                if (null != baseLayout)
                {
                    baseLayout.Unparent();
                    baseLayout.Dispose();
                    baseLayout = null;
                }
                if (null != rootLayout)
                {
                    rootLayout.Unparent();
                    rootLayout.Dispose();
                    rootLayout = null;
                }
            }

            base.Dispose(type);
        }

        private void Initialize()
        {
            CommLogger.Info("");
            BackgroundColor = new Color(0.04f, 0.15f, 0.24f, 1.00f);
            LayoutParam.Align = Aligns.Top | Aligns.Left;
            // The detector must exist before CreateItems, which attaches it to every button.
            tap = new Tap(OnDetected);
            CreateRootLayout();
            CreateRows();
            CreateItems();
            AddItems();
        }

        private void CreateRootLayout()
        {
            CommLogger.Info("");
            rootLayout = new Layout() { UnitSize = new UnitSize(44, 54) };
            rootLayout.LayoutParam.Align = Aligns.Top | Aligns.Left;
            Add(rootLayout);

            baseLayout = new Layout() { UnitSize = new UnitSize(44, 54) };
            baseLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Default;
            baseLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Default;
            rootLayout.Add(baseLayout);
        }

        private void CreateRows()
        {
            CommLogger.Info("");
            rows = new Layout[ROWCOUNT];

            for (int i = 0; i < ROWCOUNT; i++)
            {
                rows[i] = new Layout(LayoutTypes.Vertical) { UnitSize = new UnitSize(10, 54) };
                rows[i].LayoutParam.WidthResizePolicy = ResizePolicyTypes.Default;
                rows[i].LayoutParam.HeightResizePolicy = ResizePolicyTypes.Default;
                baseLayout.Add(rows[i]);
            }
        }

        private void CreateItems()
        {
            CommLogger.Info("");
            items = new ImageButton[ITEMCOUNT];

            var arr = Enum.GetValues(typeof(NumKey));

            foreach (NumKey key in arr)
            {
                var index = (int)key;
                items[index] = new ImageButton(key);
                CommLogger.Info($"set {index} name: {key}");
                items[index].Name = key.ToString();
                // Delete and Done use 16-point text, and digit keys use 24-point text.
                if (key == NumKey.BACKSPACE_BTN || key == NumKey.DONE_BTN)
                {
                    items[index].PointSize = 16;
                }
                else
                {
                    items[index].PointSize = 24;
                }
                // Every key starts with its normal background image.
                items[index].FakeFocus = false;
                tap?.Attach(items[index]);
            }
        }

        private void AddItems()
        {
            CommLogger.Info("");
            for (int i = 0; i < ITEMCOUNT; i++)
            {
                CommLogger.Info($"index[{i / 3}]");
                // Integer division places three items per layout: indices 0 to 2 go to rows[0],
                // and so on. NUM0_BTN, with index 10, goes to 10 / 3 = 3, the last layout,
                // together with BACKSPACE_BTN (9) and DONE_BTN (11). With 12 items and 4 layouts,
                // the highest index used is 3.
                rows[i / 3].Add(items[i]);
            }
        }

        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Info("<<<<Time>>>> start");
            // Any tapped view that is not an ImageButton is logged and ignored.
            var button = e.View as ImageButton;

            if (null == button)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }
            CommLogger.Info("Send key: " + button.Name);
            if (button.Name == ResourceDef.BtnDone)
            {
                // Releases the exclusive grab on the Return key before signalling exit with true
                // and clearing the shown flag.
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.Excl);
                KeyMap.Instance.SendKey(36u);
                EventMgr.Instance.OnExitEvent(true);
                Vconf.SetIntAsync("memory/function-osd/number_pad_show", 0);
            }
            else
            {
                KeyMap.Instance.SendKey(button.Name);
            }
            // The highlight moves even when Done is tapped, so the tapped key always shows as the
            // current item.
            FlipFocusManager.Instance.CurrentFocusItem = button;
            CommLogger.Info("<<<<Time>>>> end");
        }
        /// <summary>
        /// The member order matters: it sets the array indices, the layout each key lands in (index
        /// / 3) and the digit labels (value + 1).
        /// </summary>
        public enum NumKey
        {
            NUM1_BTN,
            NUM2_BTN,
            NUM3_BTN,
            NUM4_BTN,
            NUM5_BTN,
            NUM6_BTN,
            NUM7_BTN,
            NUM8_BTN,
            NUM9_BTN,
            BACKSPACE_BTN,
            NUM0_BTN,
            DONE_BTN,
        }
    }
}
