/*
 * Builds a button component from a root layout holding a background plate, into which an icon and
 * a text box are added lazily when Style is set. Construction stores the sizes, creates the layout
 * and plate, and builds the scale-up and scale-down animations. Because CreateIcon and CreateText
 * return early when the child already exists, changing Style only ever adds children and never
 * removes them. OnSetFocus switches the focused look by toggling child focus, text opacity or text
 * content, recording the button in CacheButtons and swapping the two scale animations. Dispose
 * tears the children down from the innermost outward.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class CustomButton : Component
    {
        public enum Align
        {
            Vertical,
            Horizontal,
        }

        /// <summary>
        /// NULL is the state set by Initialize; UpdateStyle does nothing for it, so no icon or text
        /// exists until another value is assigned.
        /// </summary>
        public enum Styles
        {
            NULL,
            ICON,
            TEXT,
            ICONTEXT
        }

        /// <summary>
        /// Read only by CreateText for non-done buttons; Mid and None both fall to its centered
        /// branch.
        /// </summary>
        public enum TextAlign
        {
            None,
            Left,
            Mid,
            Right
        }

        private int text_width;
        private int text_height;
        private int text_size;
        private int icon_width;
        private int icon_height;
        private Layout rootLayout;
        private UIPlate backgroundPlate;
        private ImageBox icon;
        private TextBox text;
        private Animation focusInAni;
        private Animation focusOutAni;
        private Styles style;
        /// <summary>
        /// normalText and focusText matter only for done buttons, whose label OnSetFocus swaps
        /// between them instead of fading the text.
        /// </summary>
        private string normalText = null;
        private string focusText = null;
        /// <summary>
        /// Chooses between a centered, always visible label and a label placed below the plate that
        /// stays hidden until focus.
        /// </summary>
        private bool isDoneBtn = false;
        private readonly int ANIMATION_DURATION = 300;
        /// <summary>
        /// Read once, when Initialize builds the focus-in animation; a later change has no effect
        /// because CreateFocusInAnimation returns early once the animation exists.
        /// </summary>
        public float FOCUS_IN_SCALE { get; set; } = 1.3f;
        private readonly float FOCUS_OUT_SCALE = 1.0f;
        public TextAlign textAlign { get; set; } = TextAlign.Mid;

        public CustomButton(string radius, Align align, int imgWidth, int imgHeight, int textWidth, int textHeight, int textSize, float focusInScale, TextAlign txtAlign = TextAlign.Mid, bool isDone = false)
        {
            // Set before Initialize because the focus-in animation is built there from
            // FOCUS_IN_SCALE.
            this.FOCUS_IN_SCALE = focusInScale;
            this.textAlign = txtAlign;
            Initialize(radius, align, imgWidth, imgHeight, textWidth, textHeight, textSize, isDone);
        }

        ~CustomButton()
        {
        }

        public override void UpdateLayout()
        {
            // Skips the update while either dimension is zero or negative, for example before a
            // size has been assigned.
            if (this.Size2D.Width <= 0 || this.Size2D.Height <= 0)
            {
                return;
            }

            // Copies this component's size to the root layout so that the plate inside it is laid
            // out against the button's area.
            rootLayout.Size2D = Size2D;
            rootLayout.UpdateLayout();
        }

        public Styles Style
        {
            get
            {
                return style;
            }
            set
            {
                // Assigning the current style again returns here and does not rerun UpdateStyle.
                if (style == value)
                {
                    return;
                }

                style = value;
                UpdateStyle();
            }
        }

        /// <summary>
        /// Reads and writes the text box directly, so it is usable only after Style has been set to
        /// TEXT or ICONTEXT.
        /// </summary>
        public string Text
        {
            get
            {
                return text.Text;
            }
            set
            {
                text.Text = value;
            }
        }

        public string FocusText
        {
            get
            {
                return focusText;
            }
            set
            {
                focusText = value;
            }
        }

        public string NormalText
        {
            get
            {
                return normalText;
            }
            set
            {
                normalText = value;
            }
        }

        public string PlateImageSet
        {
            set
            {
                backgroundPlate.PlaneImageResourceURL = value;
            }
        }

        public string IconURL
        {
            get
            {
                return icon.ResourceUrl;
            }
            set
            {
                // Null or empty URLs are ignored, so this setter cannot clear the icon; an
                // unchanged URL is not reassigned.
                if (!string.IsNullOrEmpty(value) && icon.ResourceUrl != value)
                {
                    this.icon.ResourceUrl = value;
                }
            }
        }

        /// <summary>
        /// Both properties act directly on the icon, so they need Style set to ICON or ICONTEXT
        /// first.
        /// </summary>
        public int IconWidth { get => icon.UnitSizeWidth; set => icon.UnitSizeWidth = value; }
        public int IconHeight { get => icon.UnitSizeHeight; set => icon.UnitSizeHeight = value; }

        public Vector3 UIPlateScale
        {
            set
            {
                if (backgroundPlate != null)
                {
                    backgroundPlate.Scale = value;
                }
            }
        }

        public string PlatePreset
        {
            get
            {
                return backgroundPlate.ThemeBackgroundPlaneColorPreset;
            }
            set
            {
                if (backgroundPlate != null)
                {
                    // Null, empty and a single space are ignored; a value of two spaces would
                    // still be passed through.
                    if (value != null && value != "" && value != " ")
                    {
                        backgroundPlate.ThemeBackgroundPlaneColorPreset = value;
                    }
                }
            }
        }

        public string IconPreset
        {
            get
            {
                return icon.ThemeOverlayColorPreset;
            }
            set
            {
                if (icon != null)
                {
                    if (value != null && value != "" && value != " ")
                    {
                        icon.ThemeOverlayColorPreset = value;
                    }
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {

            // The animations go first because they target this component; the text and icon are
            // removed while the plate still exists, and the plate before the root layout it sits
            // in.
            DestroyFocusInAnimation();
            DestroyFocusOutAnimation();

            DestroyText();
            DestroyIcon();
            DestoryUIPlate();
            DestroyRootLayout();

            base.Dispose(type);
        }

        private void Initialize(string radius, Align align, int iconWidth, int iconHeight, int textWidth, int textHeight, int textSize, bool isDone)
        {
            // Style starts at NULL and only the layout and plate are created here; the icon and
            // text wait for the Style setter.
            Focusable = false;
            style = Styles.NULL;
            icon_width = iconWidth;
            icon_height = iconHeight;
            text_width = textWidth;
            text_height = textHeight;
            text_size = textSize;
            isDoneBtn = isDone;

            // The root layout must exist before the plate, since CreateUIPlate adds the plate to
            // it.
            CreateRootLayout();
            CreateUIPlate(radius);
            CreateFocusInAnimation();
            CreateFocusOutAnimation();
        }

        private void CreateRootLayout()
        {
            this.rootLayout = new Layout(LayoutTypes.None) { Name = "btnRootLayout" };
            this.Add(rootLayout);
        }

        private void CreateUIPlate(string radius)
        {
            this.backgroundPlate = new UIPlate() { Name = "backgroundPlate" };
            // The radius string from the constructor becomes the plate type.
            backgroundPlate.PlateType = radius;
            rootLayout.Add(backgroundPlate);
        }

        private void CreateIcon()
        {
            if (icon != null)
            {
                return;
            }

            this.icon = new ImageBox() { Name = "icon", UnitSize = new Tizen.TV.FLUX.UnitSize(icon_width, icon_height) };
            // Non-done buttons center the icon in the plate; done buttons keep the icon's default
            // placement.
            if (isDoneBtn == false)
            {
                icon.ParentOrigin = ParentOrigin.Center;
                icon.PivotPoint = PivotPoint.Center;
                icon.PositionUsesPivotPoint = true;
            }
            backgroundPlate.Add(icon);
        }

        private void CreateText()
        {
            if (text != null)
            {
                return;
            }

            this.text = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = new Tizen.TV.FLUX.UnitSize(text_width, text_height),
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = text_size,
                OverflowOption = 4,
                EnableMarkup = true
            };

            if (isDoneBtn == false)
            {
                text.ThemeTextColorChip = "CC_Basic1100";
                text.PositionUsesPivotPoint = true;
                // With a BottomCenter parent origin and a TopCenter pivot, the label's top edge
                // sits on the plate's bottom edge, so it hangs below the button.
                text.ParentOrigin = ParentOrigin.BottomCenter;
                CommLogger.Info($"{textAlign} {this.UIDirection}");
                if (textAlign == TextAlign.Left)
                {
                    // Left and Right anchor the label to the matching bottom corner with a
                    // matching top corner pivot; the horizontal alignment is swapped when the UI
                    // direction is RTL.
                    text.ParentOrigin = ParentOrigin.BottomLeft;
                    text.PivotPoint = ParentOrigin.TopLeft;
                    text.HorizontalAlign = HorizontalAlignment.Begin;
                    if (this.UIDirection == UIDirection.RTL)
                    {
                        text.HorizontalAlign = HorizontalAlignment.End;
                    }
                }
                else if (textAlign == TextAlign.Right)
                {
                    text.ParentOrigin = ParentOrigin.BottomRight;
                    text.PivotPoint = ParentOrigin.TopRight;
                    text.HorizontalAlign = HorizontalAlignment.End;
                    if (this.UIDirection == UIDirection.RTL)
                    {
                        text.HorizontalAlign = HorizontalAlignment.Begin;
                    }
                }
                else
                {
                    text.PivotPoint = ParentOrigin.TopCenter;
                }
                // Hidden until OnSetFocus sets the opacity to 1.
                text.Opacity = 0.0f;
            }
            else
            {
                // A done button's label is centered inside the plate and stays visible.
                text.OverflowOption = 3;
                text.PositionUsesPivotPoint = true;
                text.ParentOrigin = ParentOrigin.Center;
                text.PivotPoint = PivotPoint.Center;
            }

            backgroundPlate.Add(text);
        }

        private void CreateFocusInAnimation()
        {
            if (focusInAni != null)
            {
                return;
            }

            this.focusInAni = new Animation(ANIMATION_DURATION);
            // Animates this component's Scale over 300 ms to FOCUS_IN_SCALE in x and y, with z
            // held at 1.
            focusInAni.AnimateTo(this, "Scale", new Vector3(FOCUS_IN_SCALE, FOCUS_IN_SCALE, 1.0f));
        }

        private void CreateFocusOutAnimation()
        {
            if (focusOutAni != null)
            {
                return;
            }

            this.focusOutAni = new Animation(ANIMATION_DURATION);
            // Animates Scale back to 1 in every axis, undoing the focus-in scale.
            focusOutAni.AnimateTo(this, "Scale", new Vector3(FOCUS_OUT_SCALE, FOCUS_OUT_SCALE, 1.0f));
        }

        private void UpdateStyle()
        {
            if (style == Styles.ICON)
            {
                UpdateIconState();
            }
            else if (style == Styles.TEXT)
            {
                updateTextState();
            }
            else if (style == Styles.ICONTEXT)
            {
                updateIconTextState();
            }
        }

        private void UpdateIconState()
        {
            CreateIcon();
        }

        private void updateTextState()
        {
            CreateText();
        }

        private void updateIconTextState()
        {
            CreateIcon();
            CreateText();
        }

        /// <summary>
        /// The button argument, not this instance, is raised to the top and stored as CacheButtons'
        /// current focus, while the child focus changes and animations act on this instance.
        /// </summary>
        public void OnSetFocus(CustomButton button, bool isFocusOn = true)
        {
            if (isFocusOn)
            {
                if (text != null && isDoneBtn == false)
                {
                    if (!KeyPadCheck.IsLandScapeMode)
                    {
                        // The 0.75 label scale applies only outside landscape mode and only in the
                        // option view; the focus-out branch leaves the scale as it was set.
                        if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                        {
                            text.Scale = new Vector3(0.75f, 0.75f, 1.0f);
                        }
                    }
                    text?.SetFocus();
                    text.Opacity = 1.0f;
                }
                else if (text != null && isDoneBtn == true)
                {
                    // A done button shows focusText on focus and normalText after focus leaves,
                    // assigning each as it stands, null included.
                    text.Text = focusText;
                }

                backgroundPlate?.SetFocus();
                icon?.SetFocus();
                button.RaiseToTop();
                CacheButtons.Instance.CurrentFocus = button;
                // The running opposite animation is stopped before the new one plays, so the two
                // never drive Scale at the same time.
                if (focusOutAni != null && focusOutAni.State == Animation.States.Playing)
                {
                    focusOutAni?.Stop();
                }
                focusInAni?.Play();
            }
            else
            {
                backgroundPlate?.KillFocus();
                icon?.KillFocus();
                if (text != null && isDoneBtn == false)
                {
                    text?.KillFocus();
                    text.Opacity = 0.0f;
                }
                else if(text != null && isDoneBtn == true)
                {
                    text.Text = normalText;
                }

                // Mirrors the focus-in branch: a running scale-up is stopped before the scale-down
                // plays.
                if (this.focusInAni != null && focusInAni.State == Animation.States.Playing)
                {
                    this.focusInAni?.Stop();
                }
                focusOutAni?.Play();
            }
        }

        private void DestroyFocusInAnimation()
        {
            // Each Destroy method nulls its field after disposing, so calling it a second time
            // does nothing.
            if (focusInAni != null)
            {
                focusInAni.Dispose();
                focusInAni = null;
            }
        }

        private void DestroyFocusOutAnimation()
        {
            if (focusOutAni != null)
            {
                focusOutAni.Dispose();
                focusOutAni = null;
            }
        }

        private void DestroyText()
        {
            if (text != null)
            {
                if (backgroundPlate != null)
                {
                    // The text is detached from the plate before disposal; the plate check allows
                    // this to run after the plate is gone.
                    backgroundPlate.Remove(text);
                }
                text.Dispose();
                text = null;
            }
        }

        private void DestroyIcon()
        {
            if (icon != null)
            {
                if (backgroundPlate != null)
                {
                    backgroundPlate.Remove(icon);
                }
                icon.Dispose();
                icon = null;
            }
        }

        private void DestoryUIPlate()
        {
            if (backgroundPlate != null)
            {
                // The root layout is used without a null check, so this must run before
                // DestroyRootLayout, as Dispose orders it.
                rootLayout.Remove(backgroundPlate);
                backgroundPlate.Dispose();
                backgroundPlate = null;
            }
        }

        private void DestroyRootLayout()
        {
            if (rootLayout != null)
            {
                // Detaches the layout from this component before disposing it.
                Remove(rootLayout);
                rootLayout.Dispose();
                rootLayout = null;
            }
        }
    }
}
