/*
 * Lays out twelve ImageButton keys in a grid of four rows and three columns on a dark blue
 * background. A tap on any key sends that key and moves the highlight to it. Initialize builds a
 * linear root layout and four horizontal rows, creates the buttons, then places them three per row
 * in enum order. One TapGestureDetector attached to every button routes taps to OnDetected, which
 * hands the button's name to KeyMap and the button itself to FlipFocusManager. PadType hides or
 * shows the Done key, and Dispose tears everything down from the leaves up.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
namespace Com.Quavilor.TV.VirtualRemote
{
    public class KeyPad : Layout
    {
        /// <summary>
        /// Enum order fixes both the array index and the grid position. Row 0 holds 1 to 3, row 1
        /// holds 4 to 6, row 2 holds 7 to 9, and row 3 holds Backspace, 0 and Done. Each member
        /// name also becomes the button Name that is sent as the key.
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
            DONE_BTN
        }
        public KeyPad()
        {
            CommLogger.Info(" << KeyPad >> ");
            Initialize();
        }
        /// <summary>
        /// This must equal ITEMCOUNT / 3, which is 12 / 3 = 4 here. Adding enum members without
        /// raising it would make AddItems index past the end of rows.
        /// </summary>
        private const int ROWCOUNT = 4;
        private string padType;
        public string PadType
        {
            get
            {
                return padType;
            }
            // items already exists because the constructor builds it. Any value other than the two
            // layout constants leaves the Done key's visibility unchanged.
            set
            {
                padType = value;
                if (ResourceDef.LayoutNumPin == padType)
                {
                    items[(int)NumKey.DONE_BTN].Hide();
                }
                else if (ResourceDef.LayoutNumIp == padType)
                {
                    items[(int)NumKey.DONE_BTN].Show();
                }
            }
        }
        /// <summary>
        /// The count comes from the enum, so items always has one slot per NumKey member.
        /// </summary>
        private readonly int ITEMCOUNT = Enum.GetValues(typeof(NumKey)).Length;
        private Layout rootLayout = null;
        private Layout[] rows = null;
        private ImageButton[] items = null;
        /// <summary>
        /// Every key is a 62-pixel square converted to layout units.
        /// </summary>
        private UnitSize itemSize = new UnitSize(DisplayMetrics.Instance.PixelToUnit(62), DisplayMetrics.Instance.PixelToUnit(62));
        TapGestureDetector tapDetector = null;
        /// <summary>
        /// The root layout is measured first. The keypad is then made 4 units larger in both
        /// directions; for example, a root of 200x300 units gives a keypad of 204x304.
        /// </summary>
        public override void UpdateLayout()
        {
            rootLayout.UpdateLayout();
            CommLogger.Info($"rootLayout.UnitSize.Width[{rootLayout.UnitSize.Width}], rootLayout.UnitSize.Height[{rootLayout.UnitSize.Height}]");
            UnitSize = rootLayout.UnitSize + new UnitSize(4, 4);
        }
        protected override void Dispose(DisposeTypes type)
        {
            CommLogger.Info($"DisposeTypes: {type}");
            // The tap handler is unhooked and the detector detached from all buttons before those
            // buttons are disposed.
            if (null != tapDetector)
            {
                tapDetector.Detected -= OnDetected;
                tapDetector.DetachAll();
                tapDetector.Reset();
            }
            // Children are disposed before their parents, in the order buttons, rows, root layout.
            // Each one is removed from its parent first and then nulled.
            for (var i = 0; i < ITEMCOUNT; i++)
            {
                if (null != items[i])
                {
                    items[i].GetParent().Remove(items[i]);
                    items[i].Dispose();
                    items[i] = null;
                }
            }
            for (var i = 0; i < ROWCOUNT; i++)
            {
                if (null != rows[i])
                {
                    rows[i].GetParent().Remove(rows[i]);
                    rows[i].Dispose();
                    rows[i] = null;
                }
            }
            if (null != rootLayout)
            {
                rootLayout.GetParent().Remove(rootLayout);
                rootLayout.Dispose();
                rootLayout = null;
            }
            base.Dispose(type);
        }
        private void Initialize()
        {
            CommLogger.Info("");
            BackgroundColor = new Color(0.04f, 0.15f, 0.24f, 1.0f);
            LayoutParam.Align = Aligns.Center;
            // One detector with a single required tap serves all twelve keys, so OnDetected has to
            // find the tapped key from e.View.
            tapDetector = new TapGestureDetector(1);
            tapDetector.Detected += OnDetected;
            CreateRootLayout();
            CreateRows();
            CreateItems();
            AddItems();
        }
        private void CreateRootLayout()
        {
            CommLogger.Info("");
            rootLayout = new Layout(LayoutTypes.LayoutLinear);
            rootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UnitSizeSet;
            rootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UnitSizeSet;
            Add(rootLayout);
        }
        private void CreateRows()
        {
            CommLogger.Info("");
            rows = new Layout[ROWCOUNT];
            for (var i = 0; i < ROWCOUNT; i++)
            {
                rows[i] = new Layout(LayoutTypes.LayoutHorizontal);
                rows[i].LayoutParam.WidthResizePolicy = ResizePolicyTypes.UnitSizeSet;
                rows[i].LayoutParam.HeightResizePolicy = ResizePolicyTypes.UnitSizeSet;
                rootLayout.Add(rows[i]);
            }
        }
        private void CreateItems()
        {
            CommLogger.Info("");
            items = new ImageButton[ITEMCOUNT];
            // Each enum value doubles as its own index, so items[i] lines up with the NumKey
            // numbering that PadType and AddItems rely on.
            Array numKeys = Enum.GetValues(typeof(NumKey));
            foreach (NumKey key in numKeys)
            {
                var i = (int)key;
                items[i] = new ImageButton(key);
                CommLogger.Info($"set {i} name: {key}");
                items[i].Name = $"{key}";
                items[i].UnitSize = itemSize;
                // Word keys get a 14-point label, and digits get 24.
                if (NumKey.BACKSPACE_BTN == key || NumKey.DONE_BTN == key)
                {
                    items[i].PointSize = 14;
                }
                else
                {
                    items[i].PointSize = 24;
                }
                // Name is already set at this point, so digit keys start with the normal
                // background image.
                items[i].FakeFocus = false;
                tapDetector.Attach(items[i]);
            }
        }
        private void AddItems()
        {
            CommLogger.Info("");
            for (var i = 0; i < ITEMCOUNT; i++)
            {
                CommLogger.Info($"index[{i / 3}]");
                // i / 3 picks the row. For example, i = 5 (NUM6_BTN) goes to row 1, and i = 9
                // (BACKSPACE_BTN) goes to row 3.
                rows[i / 3].Add((items[i]));
            }
        }
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Info("<<<<Time>>>> start");
            // The detector only reports views it was attached to. A view that is not an
            // ImageButton is logged and ignored.
            var s = e.View as ImageButton;
            if (null == s)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }
            CommLogger.Info("Send key: " + s.Name);
            // Name is the enum member name, for example "NUM5_BTN". After the key is sent, the
            // highlight moves to the tapped key.
            KeyMap.Instance.SendKey(s.Name);
            FlipFocusManager.Instance.CurrentFocusItem = s;
            CommLogger.Info("<<<<Time>>>> end");
        }
    }
}
