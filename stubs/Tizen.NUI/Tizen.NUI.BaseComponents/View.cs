// Stand-in for NUI's view (Tizen.NUI.BaseComponents.View): keeps its properties, children and
// parent, takes key events (from the focused view up its parents until one consumes it) and
// prints itself and its shown children for the main loop's "screen" command.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Tizen.NUI.BaseComponents
{
    public class View : Container
    {
        public class KeyEventArgs : EventArgs
        {
            public Key Key { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public Touch Touch { get; set; }
        }

        private Position _position = new Position(0, 0, 0);
        private Size _size = new Size(0, 0, 0);

        public enum States
        {
            Normal,
            Focused,
            Disabled,
            Selected,
            Pressed,
        }

        /// <summary>
        /// The view's visual state, as the code sets it (nothing is drawn from it here).
        /// </summary>
        public States State { get; set; } = States.Normal;

        public View()
        {
        }

        public event EventHandlerWithReturnType<object, KeyEventArgs, bool> KeyEvent;

        public event EventHandlerWithReturnType<object, TouchEventArgs, bool> TouchEvent;

        public event EventHandler FocusGained;

        public event EventHandler FocusLost;

        public event EventHandler AddedToWindow;

        public event EventHandler RemovedFromWindow;

        public string Name { get; set; } = "";

        private static uint s_nextId;

        /// <summary>
        /// The view's unique id, given when it is made.
        /// </summary>
        public uint ID { get; } = ++s_nextId;

        public string GetTypeName() => GetType().Name;

        public Position Position
        {
            get => new Position(_position.X, _position.Y, _position.Z);
            set => _position = value == null ? new Position() : new Position(value.X, value.Y, value.Z);
        }

        public float PositionX { get => _position.X; set => _position.X = value; }

        public float PositionY { get => _position.Y; set => _position.Y = value; }

        public Position2D Position2D
        {
            get => new Position2D((int)_position.X, (int)_position.Y);
            set => Position = value;
        }

        public Size Size
        {
            get => new Size(_size.Width, _size.Height, _size.Depth);
            set
            {
                _size = value == null ? new Size() : new Size(value.Width, value.Height, value.Depth);
                WidthResizePolicy = ResizePolicyType.Fixed;
                HeightResizePolicy = ResizePolicyType.Fixed;
            }
        }

        public float SizeWidth
        {
            get => _size.Width;
            set { _size.Width = value; WidthResizePolicy = ResizePolicyType.Fixed; }
        }

        public float SizeHeight
        {
            get => _size.Height;
            set { _size.Height = value; HeightResizePolicy = ResizePolicyType.Fixed; }
        }

        public Size2D Size2D
        {
            get => new Size2D((int)_size.Width, (int)_size.Height);
            set => Size = value;
        }

        public ResizePolicyType WidthResizePolicy { get; set; } = ResizePolicyType.Fixed;

        public ResizePolicyType HeightResizePolicy { get; set; } = ResizePolicyType.Fixed;

        /// <summary>
        /// The factor (or offset) the relative resize policies take from the parent's size.
        /// </summary>
        public Vector3 SizeModeFactor { get; set; } = new Vector3(1, 1, 1);

        public Position ParentOrigin { get; set; } = Tizen.NUI.ParentOrigin.TopLeft;

        public Position PivotPoint { get; set; } = Tizen.NUI.PivotPoint.TopLeft;

        public bool PositionUsesPivotPoint { get; set; }

        public Color BackgroundColor { get; set; }

        public string BackgroundImage { get; set; }

        public float Opacity { get; set; } = 1.0f;

        public Vector3 Scale { get; set; } = new Vector3(1, 1, 1);

        public float ScaleX { get => Scale.X; set => Scale = new Vector3(value, Scale.Y, Scale.Z); }

        public float ScaleY { get => Scale.Y; set => Scale = new Vector3(Scale.X, value, Scale.Z); }

        public ClippingModeType ClippingMode { get; set; } = ClippingModeType.Disabled;

        public Extents Margin { get; set; } = new Extents();

        public Extents Padding { get; set; } = new Extents();

        /// <summary>
        /// The margin the view keeps in a flex container (start, top, end, bottom).
        /// </summary>
        public Vector4 FlexMargin { get; set; } = new Vector4(0, 0, 0, 0);

        public Size2D MinimumSize { get; set; } = new Size2D(0, 0);

        /// <summary>
        /// How the view sits vertically in its table cell (TableView).
        /// </summary>
        public VerticalAlignmentType CellVerticalAlignment { get; set; } = VerticalAlignmentType.Top;

        /// <summary>
        /// Where the view is now (nothing animates here, so its Position).
        /// </summary>
        public Position CurrentPosition => Position;

        public bool Visibility { get; private set; } = true;

        public bool Focusable { get; set; }

        // The views focus moves to from this one with each arrow key (kept and read back).
        public View UpFocusableView { get; set; }

        public View DownFocusableView { get; set; }

        public View LeftFocusableView { get; set; }

        public View RightFocusableView { get; set; }

        public bool Sensitive { get; set; } = true;

        public View Parent => ParentContainer as View;

        public bool HasFocus() => FocusManager.Instance.GetCurrentFocusView() == this;

        private float _rotationDegrees;

        /// <summary>Turns the view by the angle (about the axis given); the turns add up.</summary>
        public void RotateBy(Degree angle, Vector3 axis) => _rotationDegrees = (_rotationDegrees + angle.Value) % 360;

        public void Show() => Visibility = true;

        public void Hide() => Visibility = false;

        public void Unparent() => ParentContainer?.Remove(this);

        public void RaiseToTop()
        {
            Container parent = ParentContainer;
            if (parent != null)
            {
                parent.Children.Remove(this);
                parent.Children.Add(this);
            }
        }

        public void LowerToBottom()
        {
            Container parent = ParentContainer;
            if (parent != null)
            {
                parent.Children.Remove(this);
                parent.Children.Insert(0, this);
            }
        }

        /// <summary>
        /// Gives a touch to this view's TouchEvent handlers (there is no touch screen here; a
        /// program or test touches); true when one consumed it.
        /// </summary>
        public bool FeedTouch(Touch touch)
        {
            bool consumed = false;
            if (TouchEvent != null)
            {
                foreach (EventHandlerWithReturnType<object, TouchEventArgs, bool> handler in TouchEvent.GetInvocationList())
                {
                    consumed |= handler(this, new TouchEventArgs { Touch = touch });
                }
            }
            return consumed;
        }

        internal void RaiseFocusGained() => FocusGained?.Invoke(this, EventArgs.Empty);

        internal void RaiseFocusLost() => FocusLost?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Whether the view stands (through its parents) in a layer of a window.
        /// </summary>
        internal bool IsOnWindow
        {
            get
            {
                Container c = ParentContainer;
                while (c is View v)
                {
                    c = v.ParentContainer;
                }
                return c is Layer layer && layer.ParentWindow != null;
            }
        }

        /// <summary>
        /// Raises AddedToWindow (added true) or RemovedFromWindow on the view and its children.
        /// </summary>
        internal void RaiseWindowConnection(bool added)
        {
            (added ? AddedToWindow : RemovedFromWindow)?.Invoke(this, EventArgs.Empty);
            foreach (View child in Children.ToArray())
            {
                child.RaiseWindowConnection(added);
            }
        }

        /// <summary>
        /// Gives the key to this view's KeyEvent handlers; true when one consumed it.
        /// </summary>
        internal bool EmitKeyEvent(Key key)
        {
            bool consumed = false;
            if (KeyEvent != null)
            {
                foreach (EventHandlerWithReturnType<object, KeyEventArgs, bool> handler in KeyEvent.GetInvocationList())
                {
                    consumed |= handler(this, new KeyEventArgs { Key = key });
                }
            }
            return consumed;
        }

        internal override Size ResolvedSize
        {
            get
            {
                Size parent = ParentContainer?.ResolvedSize ?? new Size(0, 0);
                return new Size(WidthResizePolicy == ResizePolicyType.FillToParent ? parent.Width : _size.Width,
                                HeightResizePolicy == ResizePolicyType.FillToParent ? parent.Height : _size.Height);
            }
        }

        /// <summary>
        /// One line for the "screen" command: type, name, text, position, size (and background).
        /// </summary>
        internal string ScreenLine()
        {
            string line = GetType().Name + " name=\"" + Name + "\"";
            PropertyInfo text = GetType().GetProperty("Text", BindingFlags.Public | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null);
            if (text != null)
            {
                line += " text=\"" + text.GetValue(this) + "\"";
            }
            line += " pos=" + _position + " size=" + ResolvedSize;
            if (BackgroundColor != null)
            {
                line += " color=" + BackgroundColor;
            }
            if (!string.IsNullOrEmpty(BackgroundImage))
            {
                line += " image=" + BackgroundImage;
            }
            if (HasFocus())
            {
                line += " focused";
            }
            return line;
        }

        internal void PrintTree(TextWriter output, int depth)
        {
            if (!Visibility || Disposed)
            {
                return;
            }
            output.WriteLine(new string(' ', depth * 2) + ScreenLine());
            foreach (View child in Children.ToArray())
            {
                child.PrintTree(output, depth + 1);
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            Unparent();
            if (FocusManager.Instance.GetCurrentFocusView() == this)
            {
                FocusManager.Instance.ClearFocus();
            }
        }
    }
}
