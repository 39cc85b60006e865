using System;
using System.Collections.Generic;
using Tizen.NUI;


namespace Tizen.TV.NUI
{
    /// <summary>
    /// @brief Base class for all views' attribute class, with necessary view styling attributes.
    /// <para> The base class of all the view component's attribute classes can be cloned using Clone() method.
    /// Any existing view attributes are copied to the cloned instance. 
    /// Developers can override the Clone() method if they need more copied attributes in their view styling attributes. </para>
    /// </summary>
    public class ViewAttributes
    {
        /// <summary>
        /// Position of the view
        /// </summary>
        public Tizen.NUI.Position Position;
        /// <summary>
        /// Size of the view
        /// </summary>
        public Tizen.NUI.Size Size;
        /// <summary>
        /// Size 2D of the view
        /// </summary>
        public Tizen.NUI.Size2D Size2D;
        /// <summary>
        /// Position 2D of the view
        /// </summary>
        public Tizen.NUI.Position2D Position2D;
        /// <summary>
        /// Color of the view's background
        /// </summary>
        public Tizen.NUI.Color BackgroundColor;
        /// <summary>
        /// Does indicate to position the view on its anchorpoint?
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Please do not use! This will be deprecated! Please use PositionUsesPivotPoint instead!")]
        public bool? PositionUsesAnchorPoint; //To use external boolean variable as this nullable
        /// <summary>
        /// Does indicate to position the view on its pivotpoint?
        /// </summary>
        public bool? PositionUsesPivotPoint;       //To use external boolean variable as this nullable
        /// <summary>
        /// Root anchor point of the view (Pivot Points on the parent)
        /// </summary>
        public Tizen.NUI.Position ParentOrigin;
        /// <summary>
        /// Anchor point of the view (Local Pivot Point on the child)
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Please do not use! This will be deprecated! Please use PivotPoint instead!")]
        public Tizen.NUI.Position AnchorPoint;
        /// <summary>
        /// Pivot Point of the view (Local Pivot Point on the child)
        /// </summary>
        public Tizen.NUI.Position PivotPoint;
        /// <summary>
        /// Width resize policy to use
        /// </summary>
        public Tizen.NUI.ResizePolicyType? WidthResizePolicy;
        /// <summary>
        /// Height resize policy to use
        /// </summary>
        public Tizen.NUI.ResizePolicyType? HeightResizePolicy;
        /// <summary>
        /// Miminum Size of the view
        /// </summary>
        public Tizen.NUI.Size2D MinimumSize;
        /// <summary>
        /// SizeMode Factor of the view
        /// </summary>
        public Tizen.NUI.Vector3 SizeModeFactor;
        /// <summary>
        /// Opacity of the view
        /// </summary>
        public float? Opacity; //To use external float variable as this nullable

        /// <summary>
        /// The constructor
        /// </summary>
        public ViewAttributes()
        {
        }
        /// <summary>
        /// The constructor with parameter
        /// </summary>
        public ViewAttributes(ViewAttributes attrs)
        {
            // A null source leaves every field unset, as the parameterless constructor does.
            if (attrs == null) return;
            // Each reference field is copied into a new object, so the copy shares no Position,
            // Size or Color with the source. Null fields stay null.
            if (attrs.Position != null)
                Position = new Tizen.NUI.Position(attrs.Position.X, attrs.Position.Y, attrs.Position.Z);
            if (attrs.Position2D != null)
                Position2D = new Tizen.NUI.Position2D(attrs.Position2D.X, attrs.Position2D.Y);
            if (attrs.Size != null)
                Size = new Tizen.NUI.Size(attrs.Size.Width, attrs.Size.Height, attrs.Size.Depth);
            if (attrs.Size2D != null)
                Size2D = new Tizen.NUI.Size2D(attrs.Size2D.Width, attrs.Size2D.Height);
            if (attrs.BackgroundColor != null)
                BackgroundColor = new Tizen.NUI.Color(attrs.BackgroundColor.R, attrs.BackgroundColor.G, attrs.BackgroundColor.B, attrs.BackgroundColor.A);
            if (attrs.ParentOrigin != null)
                ParentOrigin = new Tizen.NUI.Position(attrs.ParentOrigin.X, attrs.ParentOrigin.Y, attrs.ParentOrigin.Z);
            // PivotPoint takes precedence. AnchorPoint is only a fallback, and the copy stores it
            // in PivotPoint, never in AnchorPoint.
            if (attrs.PivotPoint != null)
                PivotPoint = new Tizen.NUI.Position(attrs.PivotPoint.X, attrs.PivotPoint.Y, attrs.PivotPoint.Z);
            else if (attrs.AnchorPoint != null)
                PivotPoint = new Tizen.NUI.Position(attrs.AnchorPoint.X, attrs.AnchorPoint.Y, attrs.AnchorPoint.Z);
            // The same precedence applies to the flag: the copy only ever sets
            // PositionUsesPivotPoint.
            if(attrs.PositionUsesPivotPoint != null)
                PositionUsesPivotPoint = attrs.PositionUsesPivotPoint;
            else if(attrs.PositionUsesAnchorPoint != null)
                PositionUsesPivotPoint = attrs.PositionUsesAnchorPoint;

            // Nullable value types copy directly, and null keeps its meaning of "not set".
            WidthResizePolicy = attrs.WidthResizePolicy;
            HeightResizePolicy = attrs.HeightResizePolicy;
            if (attrs.SizeModeFactor != null)
                SizeModeFactor = new Tizen.NUI.Vector3(attrs.SizeModeFactor[0], attrs.SizeModeFactor[1], attrs.SizeModeFactor[2]);
            Opacity = attrs.Opacity;
        }

        /// <summary>
        /// Create copy of the view styling attributes
        /// </summary>
        public virtual ViewAttributes Clone()
        {
            // Subclasses override this so a copy keeps its own type and extra fields.
            return new ViewAttributes(this);
        }
    }

    /// <summary>
    /// @brief Image view styling attributes
    /// <para> The image view's attribute class can be cloned using Clone() method.
    /// Any existing image view styling attributes are copied to the cloned instance. </para>
    /// </summary>
    public class ImageAttributes : ViewAttributes
    {
        /// <summary>
        /// Image URL of the image view
        /// </summary>
        public string ResourceURL;
        /// <summary>
        /// Slice border of the image view
        /// </summary>
        public Tizen.NUI.Rectangle Border;

        /// <summary>
        /// The constructor
        /// </summary>
        public ImageAttributes() : base()
        {
        }

        /// <summary>
        /// The constructor with parameter
        /// </summary>
        public ImageAttributes(ImageAttributes attrs) : base(attrs)
        {
            // The base constructor has already handled null. Returning here leaves the image
            // fields unset as well.
            if (attrs == null) return;
            // Strings are immutable, so sharing the reference is enough.
            ResourceURL = attrs.ResourceURL;
            if (attrs.Border != null)
                Border = new Tizen.NUI.Rectangle(attrs.Border.X, attrs.Border.Y, attrs.Border.Width, attrs.Border.Height);
        }

        /// <summary>
        /// Create copy of attributes for image view styling
        /// </summary>
        public override ViewAttributes Clone()
        {
            return new ImageAttributes(this);
        }
    }

    /// <summary>
    /// @brief Container view styling attributes
    /// <para> The container view's attribute class can be cloned using Clone() method.
    /// Any existing container view styling attributes are copied to the cloned instance. </para>
    /// </summary>
    public class ContainerAttributes : ViewAttributes
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public ContainerAttributes() : base()
        {
        }

        private ContainerAttributes(ContainerAttributes attrs) : base(attrs)
        {
        }

        /// <summary>
        /// Create copy of attributes for container view styling
        /// </summary>
        public override ViewAttributes Clone()
        {
            return new ContainerAttributes(this);
        }
    }

    /// <summary>
    /// @brief This is the style set which needs to register all the styles created in the system.<br></br>
    /// <para>  This shows how font and text style will be initialized using RegisterStyle function.</para>
    /// </summary>
    public class StyleSet
    {
        /// <summary>
        /// One static registry for the whole process. Keys use the default comparer, so names are
        /// case-sensitive.
        /// </summary>
        private static Dictionary<string, Style> styles = new Dictionary<string, Style>();
        /// <summary>
        /// This provides get method of the registered instances by their names.<br></br>
        /// </summary>
        internal static Control.Attributes GetAttribute(string style, Tizen.NUI.Size newSize = null, bool enlargeState = false, EnlargeType enlargeType = EnlargeType.TextOnly, bool highContrastState = false)
        {
            Style styleInstance = null;
            // A null name makes ContainsKey throw ArgumentNullException. An unknown name falls
            // through and returns null.
            if (styles.ContainsKey(style))
            {
                styleInstance = styles[style];
            }

            if (styleInstance == null)
                TNLog.I("Instance is NULL ");
            // These three style types ignore the name and use GetStyleAttribute. All others get
            // the registered name, so one Style can serve several names by switching on it.
            if (styleInstance != null && ((styleInstance is TextItemStyle) || (styleInstance is SliderStyle) || (styleInstance is ImageItemStyle)))
                return styleInstance.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState);
            else if (styleInstance != null)
                return styleInstance.GetAttr(style, newSize, enlargeState, enlargeType, highContrastState);

            return null;
        }

        /// <summary>
        /// This brings registered function through a reflection.<br></br>
        /// This is an entry point to create a style from the outside.
        /// </summary>
        /// <param name="name">style name</param>
        /// <param name="styleClassType">style class received by GetTypeFromHandle ex)Type.GetTypeFromHandle(typeof(SliderStyle))</param>
        /// <returns></returns>
        public static bool RegisterStyle(string name, Type styleClassType)
        {
            // A duplicate name throws rather than replacing the existing entry. The method never
            // returns false.
            if (styles.ContainsKey(name))
            {
                throw new global::System.InvalidOperationException(string.Format("[StyleSet.RegisterStyle] [" + name + "] already be used"));
            }

            if (styleClassType == null)
            {
                throw new global::System.InvalidOperationException(string.Format("[StyleSet.RegisterStyle]  styleClassType is null"));
            }

            // Activator needs a public parameterless constructor. Singletons with a private
            // constructor, such as ScrollBarStyle, must be registered through the instance
            // overload instead.
            var n = Activator.CreateInstance(styleClassType);

            // If the type is not a Style, "as" stores null. Lookups for that name then behave like
            // an unregistered name and return null.
            styles.Add(name, n as Style);

            return true;
        }

        /// <summary>
        /// This brings registered function through a reflection.<br></br>
        /// This is an entry point to create a style from the outside.
        /// </summary>
        /// <param name="name">style name</param>
        /// <param name="instance">style instance which received by Instance of the style class ex)SliderStyle.Instance</param>
        /// <returns></returns>
        public static bool RegisterStyle(string name, Style instance)
        {
            if (styles.ContainsKey(name))
            {
                throw new global::System.InvalidOperationException(string.Format("[StyleSet.RegisterStyle] [" + name + "] already be used"));
            }
            // A null instance is stored as is, and lookups for that name then return null.
            styles.Add(name, instance);

            return true;
        }
    }

    /// <summary>
    /// @brief The subclass to inherit and implement a particular style<br></br>
    /// <para>  This inherits Style.<br></br>
    /// This is a detailed class that implements styles.
    /// For example, there are SliderStyle, TextItemStyle and styles that inherit this Style.<br></br>
    /// When the GetAttr method is called, it returns the attribute and the property.</para>
    /// </summary>
    public class Style
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public Style()
        {
        }

        /// <summary>
        /// This is a virtual method designed to be overridden or implemented by a child class inherited from this Style.<br></br>
        /// It's format for a return value looks different depending on each subclass.
        /// </summary>
        /// <param name="style">a name of the style to be created</param>
        /// <param name="newSize">a size to create to decide on the size of the text to fit the font</param>
        /// <returns>When the child class overide this method, it returns an instance of Attribute class.</returns>
        internal virtual Control.Attributes GetAttr(string style, Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The base returns null, so a registered plain Style yields no attributes.
            return null;
        }

        internal virtual Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            return null;
        }

        /// <summary>
        /// This returns the resource path.<br></br>
        /// </summary>
        /// <returns>resource path</returns>
        internal static string GetLocalReosurcePath()
        {
            // A fixed absolute directory ending in "/", so callers append file names directly.
            return "/home/owner/apps_rw/Tizen.TV.NUI.Example/res/images/";
        }
    }
}
