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

        public class WheelEventArgs : EventArgs
        {
            public Wheel Wheel { get; set; }
        }

        public class HoverEventArgs : EventArgs
        {
            public Hover Hover { get; set; }
        }

        public class VisibilityChangedEventArgs : EventArgs
        {
            public View View { get; set; }

            public bool Visibility { get; set; }
        }

        public class LayoutDirectionChangedEventArgs : EventArgs
        {
        }

        /// <summary>
        /// The direction focus moves in.
        /// </summary>
        public enum FocusDirection
        {
            Left,
            Right,
            Up,
            Down,
            PageUp,
            PageDown,
            Forward,
            Backward,
            Clockwise,
            CounterClockwise,
        }

        public event EventHandlerWithReturnType<object, WheelEventArgs, bool> WheelEvent;

        public event EventHandlerWithReturnType<object, HoverEventArgs, bool> HoverEvent;

        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        // Never raised: the stand-in has no layout direction to change.
        public event EventHandler<LayoutDirectionChangedEventArgs> LayoutDirectionChanged;

        /// <summary>
        /// Gives a wheel turn to this view's WheelEvent handlers (there is no mouse here; a program
        /// or test turns it); true when one consumed it.
        /// </summary>
        public bool FeedWheel(Wheel wheel)
        {
            return ReturnEvents.EmitAll(WheelEvent, this, () => new WheelEventArgs { Wheel = wheel });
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

        /// <summary>
        /// A view over the native object cPtr (see BaseHandle).
        /// </summary>
        public View(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
        {
        }

        /// <summary>
        /// The value of the native property at the index (kept by the native stand-in).
        /// </summary>
        public PropertyValue GetProperty(int index) => Tizen.NUI.Object.GetProperty(SwigCPtr, index);

        public void SetProperty(int index, PropertyValue value) => Tizen.NUI.Object.SetProperty(SwigCPtr, index, value);

        /// <summary>
        /// The last action done on the visual at each property index, and its attributes; an
        /// update action merges its attribute map into the visual's property map.
        /// </summary>
        public void DoAction(int propertyIndex, int action, PropertyValue attributes)
        {
            LastActions[propertyIndex] = action;
            PropertyMap update = new PropertyMap();
            if (action == Tizen.NUI.Interop.Visual.GetActionUpdateProperty() && attributes != null && attributes.Get(update))
            {
                PropertyMap visual = new PropertyMap();
                GetProperty(propertyIndex).Get(visual);
                visual.Merge(update);
                SetProperty(propertyIndex, new PropertyValue(visual));
            }
        }

        /// <summary>
        /// The last action done (DoAction) by visual property index.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> LastActions { get; } = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>
        /// The renderers added to the view (AddRenderer), in order.
        /// </summary>
        public System.Collections.Generic.List<Renderer> Renderers { get; } = new System.Collections.Generic.List<Renderer>();

        public uint RendererCount => (uint)Renderers.Count;

        public uint AddRenderer(Renderer renderer)
        {
            Renderers.Add(renderer);
            return (uint)Renderers.Count - 1;
        }

        public void RemoveRenderer(Renderer renderer) => Renderers.Remove(renderer);

        /// <summary>
        /// Whether the view keeps getting a touch after the pointer leaves it (kept and read back).
        /// </summary>
        public bool GrabTouchAfterLeave { get; set; }

        /// <summary>
        /// Whether gestures on the view also reach its parents (kept and read back).
        /// </summary>
        public bool DispatchParentGestureEvents { get; set; } = true;

        /// <summary>
        /// How the view's colour combines with its parent's (SetColorMode).
        /// </summary>
        public ColorMode ColorMode { get; private set; } = ColorMode.UseOwnMultiplyParentAlpha;

        public void SetColorMode(ColorMode colorMode) => ColorMode = colorMode;

        internal void SetVisible(bool visible)
        {
            bool changed = Visibility != visible;
            Visibility = visible;
            if (changed)
            {
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs { View = this, Visibility = visible });
            }
        }

        /// <summary>
        /// The style object of the view's kind.
        /// </summary>
        protected virtual ViewStyle CreateViewStyle() => new ViewStyle();

        /// <summary>
        /// The view's corner radius and borderline; null until one is set.
        /// </summary>
        internal BackgroundExtraData backgroundExtraData;

        private BackgroundExtraData ExtraData => backgroundExtraData ?? (backgroundExtraData = new BackgroundExtraData());

        /// <summary>
        /// The radius of each corner of the view's background (pixels, or relative to the view's
        /// size with the Relative policy).
        /// </summary>
        public Vector4 CornerRadius
        {
            get => backgroundExtraData?.CornerRadius;
            set
            {
                ExtraData.CornerRadius = value;
                ApplyCornerRadius();
            }
        }

        public VisualTransformPolicyType CornerRadiusPolicy
        {
            get => backgroundExtraData?.CornerRadiusPolicy ?? VisualTransformPolicyType.Absolute;
            set
            {
                ExtraData.CornerRadiusPolicy = value;
                ApplyCornerRadius();
            }
        }

        public float BorderlineWidth
        {
            get => backgroundExtraData?.BorderlineWidth ?? 0;
            set
            {
                ExtraData.BorderlineWidth = value;
                ApplyBorderline();
            }
        }

        public Color BorderlineColor
        {
            get => backgroundExtraData?.BorderlineColor;
            set
            {
                ExtraData.BorderlineColor = value;
                ApplyBorderline();
            }
        }

        public float BorderlineOffset
        {
            get => backgroundExtraData?.BorderlineOffset ?? 0;
            set
            {
                ExtraData.BorderlineOffset = value;
                ApplyBorderline();
            }
        }

        /// <summary>
        /// Gives the view's visuals its corner radius (a view with its own visuals does so).
        /// </summary>
        internal virtual void ApplyCornerRadius()
        {
        }

        /// <summary>
        /// Gives the view's visuals its borderline (a view with its own visuals does so).
        /// </summary>
        internal virtual void ApplyBorderline()
        {
        }

        /// <summary>
        /// The selector bound to the view for a property, or one holding the property's value.
        /// </summary>
        internal Selector<T> GetSelector<T>(TriggerableSelector<T> selector, Binding.BindableProperty property)
        {
            if (selector?.Get() != null)
            {
                return selector.Get();
            }
            object value = GetValue(property);
            return value is T t ? new Selector<T>(t) : null;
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
                Size old = _size;
                _size = value == null ? new Size() : new Size(value.Width, value.Height, value.Depth);
                WidthResizePolicy = ResizePolicyType.Fixed;
                HeightResizePolicy = ResizePolicyType.Fixed;
                if (old == null || old.Width != _size.Width || old.Height != _size.Height)
                {
                    Relayout?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Raised when the view's size is set to a new value (the layout the view gets).
        /// </summary>
        public event EventHandler Relayout;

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

        /// <summary>Whether the view takes its parent's position (true by default).</summary>
        public bool InheritPosition { get; set; } = true;

        /// <summary>Whether the view takes its parent's scale (true by default).</summary>
        public bool InheritScale { get; set; } = true;

        public Color BackgroundColor { get; set; }

        public string BackgroundImage { get; set; }

        // Named by compiled XAML as the target of a background image it sets.
        public static readonly Binding.BindableProperty BackgroundImageProperty = Binding.BindableProperty.Create(nameof(BackgroundImage), typeof(string), typeof(View));

        public float Opacity { get; set; } = 1.0f;

        public Vector3 Scale { get; set; } = new Vector3(1, 1, 1);

        public float ScaleX { get => Scale.X; set => Scale = new Vector3(value, Scale.Y, Scale.Z); }

        public float ScaleY { get => Scale.Y; set => Scale = new Vector3(Scale.X, value, Scale.Z); }

        /// <summary>
        /// The view's scale times its parents' scales.
        /// </summary>
        public Vector3 WorldScale
        {
            get
            {
                Vector3 scale = new Vector3(Scale.X, Scale.Y, Scale.Z);
                for (View parent = Parent; parent != null; parent = parent.Parent)
                {
                    scale = new Vector3(scale.X * parent.Scale.X, scale.Y * parent.Scale.Y, scale.Z * parent.Scale.Z);
                }
                return scale;
            }
        }

        /// <summary>
        /// Where the view's top left stands on the screen: its position plus its parents' positions.
        /// </summary>
        public Position WorldPosition => new Position(ScreenPosition.X, ScreenPosition.Y, 0);

        /// <summary>The first view of that name in this view's tree (itself included), or null.</summary>
        public View FindChildByName(string name)
        {
            if (Name == name)
            {
                return this;
            }
            foreach (View child in Children)
            {
                View found = child.FindChildByName(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public Vector2 ScreenPosition
        {
            get
            {
                float x = _position.X, y = _position.Y;
                for (View parent = Parent; parent != null; parent = parent.Parent)
                {
                    x += parent.PositionX;
                    y += parent.PositionY;
                }
                return new Vector2(x, y);
            }
        }

        public Rotation Orientation { get; set; } = new Rotation();

        /// <summary>
        /// Whether the view wants a hover event when the pointer leaves it (kept and read back).
        /// </summary>
        public bool LeaveRequired { get; set; }

        public ClippingModeType ClippingMode { get; set; } = ClippingModeType.Disabled;

        public Extents Margin { get; set; } = new Extents();

        public Extents Padding { get; set; } = new Extents();

        /// <summary>
        /// Sets Padding from a PaddingType (start, end, top, bottom).
        /// </summary>
        public void SetPadding(PaddingType padding) => Padding = new Extents((ushort)padding.Start, (ushort)padding.End, (ushort)padding.Top, (ushort)padding.Bottom);

        /// <summary>
        /// Copies Padding into the given PaddingType.
        /// </summary>
        public void GetPadding(PaddingType padding)
        {
            padding.Start = Padding.Start;
            padding.End = Padding.End;
            padding.Top = Padding.Top;
            padding.Bottom = Padding.Bottom;
        }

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

        /// <summary>
        /// The view's size now (nothing animates here, so its Size).
        /// </summary>
        public Size CurrentSize => Size;

        /// <summary>
        /// The view's place among its parent's children (0 is drawn first); setting it moves the view.
        /// </summary>
        public int SiblingOrder
        {
            get => ParentContainer == null ? 0 : ParentContainer.Children.IndexOf(this);
            set
            {
                if (ParentContainer == null)
                {
                    return;
                }
                var siblings = ParentContainer.Children;
                siblings.Remove(this);
                siblings.Insert(global::System.Math.Max(0, global::System.Math.Min(value, siblings.Count)), this);
            }
        }

        public bool Visibility { get; private set; } = true;

        public bool Focusable { get; set; }

        public bool DispatchTouchEvents { get; set; } = true;

        // Whether gesture events go on to the view's parents (kept and read back; no gesture is made here).
        public bool DispatchGestureEvents { get; set; } = true;

        // The views focus moves to from this one with each arrow key (kept and read back).
        public View UpFocusableView { get; set; }

        public View DownFocusableView { get; set; }

        public View LeftFocusableView { get; set; }

        public View RightFocusableView { get; set; }

        public bool Sensitive { get; set; } = true;

        public Offset TouchAreaOffset { get; set; } = new Offset(0, 0, 0, 0);

        public View Parent => ParentContainer as View;

        public virtual bool HasFocus() => FocusManager.Instance.GetCurrentFocusView() == this;

        private float _rotationDegrees;

        /// <summary>Turns the view by the angle (about the axis given); the turns add up.</summary>
        public void RotateBy(Degree angle, Vector3 axis) => _rotationDegrees = (_rotationDegrees + angle.Value) % 360;

        public void Show() => SetVisible(true);

        public void Hide() => SetVisible(false);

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
            return ReturnEvents.EmitAll(TouchEvent, this, () => new TouchEventArgs { Touch = touch });
        }

        internal virtual void RaiseFocusGained() => FocusGained?.Invoke(this, EventArgs.Empty);

        internal virtual void RaiseFocusLost() => FocusLost?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The colour the view is mixed with.
        /// </summary>
        public Color Color { get; set; } = new Color(1, 1, 1, 1);

        /// <summary>
        /// Takes the view's background (colour and image) away.
        /// </summary>
        public void ClearBackground()
        {
            BackgroundColor = null;
            BackgroundImage = null;
        }

        /// <summary>
        /// Whether the view was made from XAML.
        /// </summary>
        public bool IsCreateByXaml { get; set; }

        /// <summary>
        /// The id XAML gives the view (its x:Name).
        /// </summary>
        public string StyleId { get; set; }

        /// <summary>
        /// The size the view's content asks for. Nothing is measured: a view on a native text label
        /// (its text kept by index) gives one line of its text at 0.6 point sizes a character and
        /// 1.3 point sizes high; any other view its own size.
        /// </summary>
        public Vector3 NaturalSize => GetNaturalSize();

        /// <summary>
        /// The stand-in's text measure (also TextPageUtil's): a character's width and a line's height
        /// in point sizes, and the point size of a text that sets none.
        /// </summary>
        internal const float TextCharWidth = 0.6f, TextLineHeight = 1.3f, TextDefaultPointSize = 10;

        public Vector3 GetNaturalSize()
        {
            if (NativeHandles.Get(SwigCPtr.Handle, Interop.TextLabel.TextGet()) is string text)
            {
                float pointSize = NativeHandles.Get(SwigCPtr.Handle, Interop.TextLabel.PointSizeGet()) is float size && size > 0 ? size : TextDefaultPointSize;
                return new Vector3(text.Length * pointSize * TextCharWidth, text.Length > 0 ? pointSize * TextLineHeight : 0, 0);
            }
            return new Vector3(SizeWidth, SizeHeight, 0);
        }

        /// <summary>
        /// The height the view's content needs at the width: its natural width cut into lines of the
        /// width, each of its natural height.
        /// </summary>
        public float GetHeightForWidth(float width)
        {
            Vector3 natural = GetNaturalSize();
            if (width <= 0 || natural.X <= width)
            {
                return natural.Y;
            }
            return (float)Math.Ceiling(natural.X / width) * natural.Y;
        }

        /// <summary>
        /// Whether the view stands (through its parents) in a layer of a window.
        /// </summary>
        internal bool IsOnWindow => Tizen.NUI.Window.Get(this) != null;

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
        /// Gives the key to this view's KeyEvent handlers, then, when none consumed it, to the view's
        /// own key handling (OnKeyAfterHandlers, as NUI runs a custom view's OnKey); true when consumed.
        /// </summary>
        internal bool EmitKeyEvent(Key key)
        {
            return ReturnEvents.EmitAll(KeyEvent, this, () => new KeyEventArgs { Key = key }) || OnKeyAfterHandlers(key);
        }

        /// <summary>
        /// The view's own key handling (NUI's CustomView.OnKey), run after the KeyEvent handlers.
        /// </summary>
        internal virtual bool OnKeyAfterHandlers(Key key) => false;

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
            bool shown = text != null && text.CanRead;
            object value = null;
            try
            {
                value = shown ? text.GetValue(this) : null;
            }
            catch (TargetInvocationException)
            {
                // A view whose Text reads a part it has not made (a button without a label) shows none.
                shown = false;
            }
            if (shown)
            {
                line += " text=\"" + value + "\"";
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
