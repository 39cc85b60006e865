/*
 * Builds and refreshes a focusable tile from an attribute set. Construction adds a root view that
 * holds the background image. Each update with ImageItem attributes stores a private clone, insets
 * the root by its margin and applies the background. It creates image, text and progress views on
 * first need and reuses them afterwards. ApplyState runs after every update and focus change to
 * pick the normal or focused background and text colours; an explicit dispose frees the parts
 * before the base control.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ImageItem is a tile of a main image with texts under or over it, an optional sub image, sub
    /// icon, inline background and progress bar, made from the attributes its style
    /// (C_ImageItem_*) gives. The background shows its focused image while the item has focus, and
    /// texts that follow a font style take that style's colours of the current state.
    /// It is inherited from Control.
    /// </summary>
    public class ImageItem : Control
    {
        /// <summary>
        /// Private clone of the last attributes given, so later edits by the caller do not reach
        /// the item; null until the first update, which ApplyState checks.
        /// </summary>
        private ImageItem.Attributes imageItemAttrs = null;
        /// <summary>
        /// Parent of every part, inset from the item by rootMargin.
        /// </summary>
        private View rootView = null;
        /// <summary>
        /// Added in Initialize before any other part, so it is always the first child of rootView.
        /// </summary>
        private ImageView backgroundView = null;
        /// <summary>
        /// This and the parts below stay null until an update carries attributes for them; once
        /// made they are kept, even when a later update leaves their attributes out.
        /// </summary>
        private ImageView mainImage = null;
        private ImageView inlineBGImage = null;
        private ImageView subImage = null;
        private ImageView subIcon = null;
        private TextLabel mainText = null;
        private TextLabel subText1 = null;
        private TextLabel subText2 = null;
        private ProgressBar progressBar = null;

        /// <summary>
        /// Create an instance of ImageItem.
        /// </summary>
        public ImageItem() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of ImageItem with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public ImageItem(string style) : base(style, "ImageItem")
        {
            TNLog.I("style = " + style + ";");
            Initialize();
        }

        /// <summary>
        /// Create an instance of ImageItem with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public ImageItem(Attributes attrs) : base(attrs, "ImageItem")
        {
            Initialize();
        }

        /// <summary>
        /// The layouts of the image item styles.
        /// </summary>
        internal enum TypeState
        {
            None = 0,
            WhiteSingleline01,
            WhiteSingleline02,
            WhiteMultiline01,
            WhiteMultiline02,
            WhiteMultiline03,
            WhiteMultiline04,
            WhiteMultiline05,
        }

        private void Initialize()
        {
            // Lets the item take focus, which is what triggers OnFocusGained and OnFocusLost and
            // so the swap of background and text state.
            Focusable = true;
            rootView = new View();
            Add(rootView);
            backgroundView = new ImageView();
            rootView.Add(backgroundView);
        }

        public override void OnFocusGained()
        {
            base.OnFocusGained();
            // Reads IsFocused again to choose the background image and text colours.
            ApplyState();
        }

        public override void OnFocusLost()
        {
            base.OnFocusLost();
            ApplyState();
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            Attributes attrs = attributes as Attributes;
            // Attributes of another type get only the base update; the item keeps its last clone
            // and parts.
            if (attrs == null)
            {
                return;
            }
            // Stored before the parts are applied, because ApplyText and ApplyTextStyle read
            // imageItemAttrs rather than their arguments.
            imageItemAttrs = attrs.Clone() as Attributes;
            ApplyAttributes(this, imageItemAttrs);
            // The root size is the item size minus the margins, with X and Z taken from the width
            // and Y and W from the height. A 400×300 item with margin (10, 20, 30, 40) gets a root
            // at (10, 20) sized 360×240. Without both values the root keeps its previous place and
            // size.
            if (imageItemAttrs.rootMargin != null && imageItemAttrs.Size != null)
            {
                Vector4 m = imageItemAttrs.rootMargin;
                rootView.Position = new Position(m.X, m.Y, 0);
                rootView.Size = new Size(imageItemAttrs.Size.Width - m.X - m.Z, imageItemAttrs.Size.Height - m.Y - m.W, 0);
            }
            ApplyAttributes(backgroundView, imageItemAttrs.BGImageAttrs);
            // Follows the root after it is resized, so the background covers the inset area.
            backgroundView.Size = rootView.Size;

            mainImage = ApplyImage(mainImage, imageItemAttrs.MainImageAttrs);
            // The default colour is set only when a main image exists, whether new or kept from an
            // earlier update.
            if (mainImage != null && imageItemAttrs.mainImageBgDefaultColor != null)
            {
                mainImage.BackgroundColor = imageItemAttrs.mainImageBgDefaultColor;
            }
            inlineBGImage = ApplyImage(inlineBGImage, imageItemAttrs.InlineBGImageAttrs);
            subImage = ApplyImage(subImage, imageItemAttrs.SubImageAttrs);
            subIcon = ApplyImage(subIcon, imageItemAttrs.SubIconAttrs);
            mainText = ApplyText(mainText, imageItemAttrs.MainTextAttrs);
            subText1 = ApplyText(subText1, imageItemAttrs.SubText1Attrs);
            subText2 = ApplyText(subText2, imageItemAttrs.SubText2Attrs);

            // The bar is made once, on the first update that has progress-bar view attributes,
            // then reused.
            if (imageItemAttrs.ProgressBarViewAttrs != null)
            {
                if (progressBar == null)
                {
                    progressBar = new ProgressBar();
                    rootView.Add(progressBar);
                }
                ApplyAttributes(progressBar, imageItemAttrs.ProgressBarViewAttrs);
                // The bar's own attributes are applied only when given.
                if (imageItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs != null)
                {
                    progressBar.Update(imageItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs);
                }
            }
            // Runs last so the state-dependent background and text colours follow the new
            // attributes without waiting for a focus change.
            ApplyState();
        }

        private ImageView ApplyImage(ImageView view, ImageAttributes attrs)
        {
            // With no attributes the view is returned as it was, which may be null.
            if (attrs == null)
            {
                return view;
            }
            if (view == null)
            {
                view = new ImageView();
                rootView.Add(view);
            }
            ApplyAttributes(view, attrs);
            // height is a fallback used only when no Size is given: with Size null and height 120,
            // SizeHeight becomes 120 and the width is not touched here.
            if (attrs.Size == null && attrs.height != null)
            {
                view.SizeHeight = (float)attrs.height;
            }
            return view;
        }

        /// <summary>
        /// A text stands at its [1] size and position beside a sub image, at [0] otherwise.
        /// </summary>
        private TextLabel ApplyText(TextLabel view, TextAttributes attrs)
        {
            if (attrs == null)
            {
                return view;
            }
            if (view == null)
            {
                view = new TextLabel();
                rootView.Add(view);
            }
            ApplyAttributes(view, attrs);
            // Layout index is 1 when the item has a sub image and 0 otherwise; both arrays always
            // hold two entries.
            int layout = imageItemAttrs.SubImageAttrs != null ? 1 : 0;
            // A size for the layout wins over height; with a sub image and size[1] null, height
            // applies only if Size is also null.
            if (attrs.size[layout] != null)
            {
                view.Size2D = attrs.size[layout];
            }
            else if (attrs.Size == null && attrs.height != null)
            {
                view.SizeHeight = (float)attrs.height;
            }
            // A null position for the layout leaves the label's position as it is.
            if (attrs.position[layout] != null)
            {
                view.Position = attrs.position[layout];
            }
            return view;
        }

        /// <summary>
        /// The background takes the focused image (URLArray[1]) while the item has focus and the
        /// normal one (URLArray[0]) otherwise; styled texts take the colours of that state.
        /// </summary>
        private void ApplyState()
        {
            // Before the first update there is nothing to apply, so focus changes are ignored.
            if (imageItemAttrs == null)
            {
                return;
            }
            string state = IsFocused ? Utility.Focused : Utility.Normal;
            BGImageAttributes bg = imageItemAttrs.BGImageAttrs;
            if (bg != null)
            {
                // Index 1 is the focused image and 0 the normal one; the third entry is never read
                // here.
                int index = IsFocused ? 1 : 0;
                // A missing URL leaves the current image; with no focused image the normal one
                // stays while focused.
                if (bg.URLArray[index] != null)
                {
                    backgroundView.ResourceUrl = bg.URLArray[index];
                }
            }
            ApplyTextStyle(mainText, imageItemAttrs.mainTextStyle, state);
            ApplyTextStyle(subText1, imageItemAttrs.subText1Style, state);
            ApplyTextStyle(subText2, imageItemAttrs.subText2Style, state);
        }

        private void ApplyTextStyle(TextLabel label, string style, string state)
        {
            // A text takes state colours only when its label exists and it names a font style.
            if (label == null || style == null)
            {
                return;
            }
            // The enlarge and high-contrast flags come from the stored attributes.
            ApplyAttributes(label, FontStyle.GetAttribute(style, state, imageItemAttrs.enlargeState, EnlargeType, imageItemAttrs.highContrastState));
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Only an explicit dispose frees the parts: children go first and rootView last, and
            // parts never created are skipped by the null check.
            if (type == DisposeTypes.Explicit)
            {
                foreach (View view in new View[] { progressBar, subText2, subText1, mainText, subIcon, subImage, inlineBGImage, mainImage, backgroundView, rootView })
                {
                    view?.Dispose();
                }
                progressBar = null;
                subText2 = subText1 = mainText = null;
                subIcon = subImage = inlineBGImage = mainImage = backgroundView = null;
                rootView = null;
            }
            // Reached for both dispose types.
            base.Dispose(type);
        }

        /// <summary>
        /// The background images: URLArray holds the normal, focused and selected images, and
        /// borderArrayFor9Patch their nine-patch borders.
        /// </summary>
        public class BGImageAttributes : ViewAttributes
        {
            /// <summary>
            /// Three slots: normal, focused and selected. The copy constructor copies exactly
            /// three, so neither array may be shorter.
            /// </summary>
            public string[] URLArray = new string[3];
            public Vector4[] borderArrayFor9Patch = new Vector4[3];

            public BGImageAttributes()
            {
            }

            public BGImageAttributes(BGImageAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                // The copy gets its own arrays, but the Vector4 borders are the same objects as in
                // the source.
                Array.Copy(attrs.URLArray, URLArray, 3);
                Array.Copy(attrs.borderArrayFor9Patch, borderArrayFor9Patch, 3);
            }

            public override ViewAttributes Clone()
            {
                return new BGImageAttributes(this);
            }
        }

        /// <summary>
        /// An image of the item; URL is its resource.
        /// </summary>
        public class ImageAttributes : Tizen.TV.NUI.ImageAttributes
        {
            public ImageAttributes()
            {
            }

            public ImageAttributes(ImageAttributes attrs) : base(attrs)
            {
                // Null-safe because the copy constructor accepts a null source.
                height = attrs?.height;
            }

            /// <summary>
            /// The image's height where no size is given.
            /// </summary>
            public float? height = null;

            public string URL
            {
                // Same storage as ResourceURL, so setting either changes both.
                get => ResourceURL;
                set => ResourceURL = value;
            }

            public override ViewAttributes Clone()
            {
                return new ImageAttributes(this);
            }
        }

        /// <summary>
        /// A text of the item.
        /// </summary>
        public class TextAttributes : Tizen.TV.NUI.TextAttributes
        {
            public TextAttributes()
            {
            }

            public TextAttributes(TextAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                height = attrs.height;
                // New arrays, but the Size2D and Position objects inside are the source's own.
                Array.Copy(attrs.size, size, 2);
                Array.Copy(attrs.position, position, 2);
            }

            /// <summary>
            /// The text's height where no size is given.
            /// </summary>
            public float? height = null;

            /// <summary>
            /// The text's size and position without a sub image ([0]) and beside one ([1]).
            /// </summary>
            public Size2D[] size = new Size2D[2];
            public Position[] position = new Position[2];

            public override ViewAttributes Clone()
            {
                return new TextAttributes(this);
            }
        }

        /// <summary>
        /// The four information icons.
        /// </summary>
        public class InformationIconAttributes
        {
            /// <summary>
            /// Every slot starts with an empty ImageAttributes.
            /// </summary>
            public ImageAttributes[] IconAttributesArray = new ImageAttributes[4];

            public InformationIconAttributes()
            {
                for (int i = 0; i < 4; i++)
                {
                    IconAttributesArray[i] = new ImageAttributes();
                }
            }

            public InformationIconAttributes Clone()
            {
                InformationIconAttributes clone = new InformationIconAttributes();
                for (int i = 0; i < 4; i++)
                {
                    // A null slot in the source stays null in the clone, replacing the empty
                    // default.
                    clone.IconAttributesArray[i] = IconAttributesArray[i]?.Clone() as ImageAttributes;
                }
                return clone;
            }
        }

        /// <summary>
        /// The view the loading animation stands on.
        /// </summary>
        public class LoadingViewAttributes : ViewAttributes
        {
        }

        /// <summary>
        /// Where the progress bar stands and its own attributes.
        /// </summary>
        public class ProgressBarViewAttributes : ViewAttributes
        {
            public ProgressBar.Attributes ProgressBarAttrs = null;

            public ProgressBarViewAttributes()
            {
            }

            public ProgressBarViewAttributes(ProgressBarViewAttributes attrs) : base(attrs)
            {
                // Shares the bar attributes object with the source instead of cloning it, so a
                // change to it shows through both.
                ProgressBarAttrs = attrs?.ProgressBarAttrs;
            }

            public override ViewAttributes Clone()
            {
                return new ProgressBarViewAttributes(this);
            }
        }

        /// <summary>
        /// Where the check box stands and its own attributes.
        /// </summary>
        public class CheckBoxViewAttributes : ViewAttributes
        {
            public CheckBox.Attributes CheckBoxAttrs = null;

            public CheckBoxViewAttributes()
            {
            }

            public CheckBoxViewAttributes(CheckBoxViewAttributes attrs) : base(attrs)
            {
                // Shared with the source, as with ProgressBarAttrs.
                CheckBoxAttrs = attrs?.CheckBoxAttrs;
            }

            public override ViewAttributes Clone()
            {
                return new CheckBoxViewAttributes(this);
            }
        }

        /// <summary>
        /// The dim in/out motion: its durations and the opacities it goes to.
        /// </summary>
        public class AnimationAttributes
        {
            /// <summary>
            /// Null means the value was not given.
            /// </summary>
            public uint? DimInDuration = null;
            public float? DimInOpacity = null;
            public uint? DimOutDuration = null;
            public float? DimOutOpacity = null;

            public AnimationAttributes Clone()
            {
                // All fields are value types, so the memberwise copy is fully independent.
                return MemberwiseClone() as AnimationAttributes;
            }
        }

        /// <summary>
        /// The attributes of ImageItem.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            internal TypeState? typeState = null;
            /// <summary>
            /// Margins in the order left, top, right, bottom, as OnUpdate reads them.
            /// </summary>
            internal Vector4 rootMargin = null;
            public BGImageAttributes BGImageAttrs = null;
            public ImageAttributes MainImageAttrs = null;
            public ImageAttributes InlineBGImageAttrs = null;
            internal Vector4 inlineBGImageBorderFor9Patch = null;
            public ImageAttributes SubImageAttrs = null;
            public ImageAttributes SubIconAttrs = null;
            public TextAttributes MainTextAttrs = null;
            public TextAttributes SubText1Attrs = null;
            public TextAttributes SubText2Attrs = null;
            internal string mainTextStyle = null;
            internal string subText1Style = null;
            internal string subText2Style = null;
            public InformationIconAttributes InformationIconAttrs = null;
            public LoadingViewAttributes LoadingViewAttrs = null;
            internal string loadingStyle = null;
            internal string progressCircleStyle = null;
            internal Size2D[] progressCircleSizeArray = null;
            public ProgressBarViewAttributes ProgressBarViewAttrs = null;
            public CheckBoxViewAttributes CheckBoxViewAttrs = null;
            internal string checkBoxStyle = null;
            public AnimationAttributes AnimationAttrs = null;
            /// <summary>
            /// Passed with the text style to FontStyle.GetAttribute when the state is applied.
            /// </summary>
            internal bool enlargeState = false;
            internal bool highContrastState = false;
            internal Color mainImageBgDefaultColor = null;
            internal float gap1ForMultiline03 = 0.0f;
            internal float gap2ForMultiline03 = 0.0f;
            internal float subIconYForMultiline03 = 0.0f;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                typeState = attrs.typeState;
                // A reference copy: the margin Vector4 is shared with the source, while the
                // sub-attribute objects below that have a Clone are copied.
                rootMargin = attrs.rootMargin;
                BGImageAttrs = attrs.BGImageAttrs?.Clone() as BGImageAttributes;
                MainImageAttrs = attrs.MainImageAttrs?.Clone() as ImageAttributes;
                InlineBGImageAttrs = attrs.InlineBGImageAttrs?.Clone() as ImageAttributes;
                inlineBGImageBorderFor9Patch = attrs.inlineBGImageBorderFor9Patch;
                SubImageAttrs = attrs.SubImageAttrs?.Clone() as ImageAttributes;
                SubIconAttrs = attrs.SubIconAttrs?.Clone() as ImageAttributes;
                MainTextAttrs = attrs.MainTextAttrs?.Clone() as TextAttributes;
                SubText1Attrs = attrs.SubText1Attrs?.Clone() as TextAttributes;
                SubText2Attrs = attrs.SubText2Attrs?.Clone() as TextAttributes;
                mainTextStyle = attrs.mainTextStyle;
                subText1Style = attrs.subText1Style;
                subText2Style = attrs.subText2Style;
                InformationIconAttrs = attrs.InformationIconAttrs?.Clone();
                // Shared with the source, not cloned.
                LoadingViewAttrs = attrs.LoadingViewAttrs;
                loadingStyle = attrs.loadingStyle;
                progressCircleStyle = attrs.progressCircleStyle;
                // The array itself is shared, so edits to its entries show in both.
                progressCircleSizeArray = attrs.progressCircleSizeArray;
                ProgressBarViewAttrs = attrs.ProgressBarViewAttrs?.Clone() as ProgressBarViewAttributes;
                CheckBoxViewAttrs = attrs.CheckBoxViewAttrs?.Clone() as CheckBoxViewAttributes;
                checkBoxStyle = attrs.checkBoxStyle;
                AnimationAttrs = attrs.AnimationAttrs?.Clone();
                enlargeState = attrs.enlargeState;
                highContrastState = attrs.highContrastState;
                mainImageBgDefaultColor = attrs.mainImageBgDefaultColor;
                gap1ForMultiline03 = attrs.gap1ForMultiline03;
                gap2ForMultiline03 = attrs.gap2ForMultiline03;
                subIconYForMultiline03 = attrs.subIconYForMultiline03;
            }

            /// <summary>
            /// Returns the copy typed as Control.Attributes; OnUpdate casts it back to Attributes.
            /// </summary>
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
