/*
 * A button built as a frame root layout holding a background plate, onto which an icon and/or a
 * text box are added on demand when Style is set. Focus is driven from outside through OnSetFocus.
 * That call toggles focus on the plate, icon and text, shows or swaps the label, and plays one of
 * two prebuilt scale animations on the whole button. The constructor fixes the part sizes and the
 * focus-in scale. Text and IconURL write to parts that exist only after a matching Style has been
 * set, so Style must come first. Dispose tears the parts down child-first.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.VirtualRemote
{
    public class CustomButton : Component
    {
        public enum Align
        {
            Vertical = 0,
            Horizontal = 1
        }

        /// <summary>
        /// Selects which parts exist; NULL, the initial value, means none have been created yet.
        /// </summary>
        public enum Styles
        {
            NULL = 0,
            ICON,
            TEXT,
            ICONTEXT,
        }
        /// <summary>
        /// Starts at 1.3 but the constructor always overwrites it before the focus-in animation is
        /// built. The animation captures the value at that point, so later assignments do not
        /// change the focus-in size.
        /// </summary>
        public float FOCUS_IN_SCALE { get; set; } = 1.3f;
        /// <summary>
        /// Duration of both scale animations, in milliseconds.
        /// </summary>
        readonly int ANIMATION_DURATION = 300;
        readonly float FOCUS_OUT_SCALE = 1.0f;

        /// <summary>
        /// Kept so that CreateIcon and CreateText, which run later when Style is set, can size the
        /// parts created on demand.
        /// </summary>
        int text_width;
        int text_height;
        int text_size;
        int icon_width;
        int icon_height;

        Layout rootLayout;
        UIPlate backgroundPlate;
        ImageBox icon;
        TextBox text;
        Animation focusInAni;
        Animation focusOutAni;
        Styles style;
        /// <summary>
        /// Used only by the done button: OnSetFocus writes focusText into the label on focus-in and
        /// normalText on focus-out.
        /// </summary>
        string normalText = null;
        string focusText = null;
        /// <summary>
        /// Chooses between two layouts: a centered label that stays visible, or a hidden label
        /// below the plate that appears only on focus.
        /// </summary>
        bool isDoneBtn = false;
        /// <summary>
        /// FOCUS_IN_SCALE is assigned before Initialize because CreateFocusInAnimation reads it
        /// while building the animation; radius becomes the plate's PlateType.
        /// </summary>
        public CustomButton(string radius, Align align, int imgWidth, int imgHeight, int textWidth, int textHeight, int textSize, float focusInScale, bool isDone = false)
        {
            CommLogger.Error("<< CustomButton >>");
            this.FOCUS_IN_SCALE = focusInScale;
            Initialize(radius, align, imgWidth, imgHeight, textWidth, textHeight, textSize, isDone);
        }

        ~CustomButton()
        {
            CommLogger.Error("<< ~CustomButton >>");
        }
        /// <summary>
        /// Skips the update while the button has no positive size yet, for example 0x0 before the
        /// parent lays it out; otherwise it copies the size to the root layout and relays it out.
        /// </summary>
        public override void UpdateLayout()
        {
            if (Size2D.Width <= 0 || Size2D.Height <= 0)
                return;

            rootLayout.Size2D = Size2D;
            rootLayout.UpdateLayout();
        }

        public Styles Style
        {
            get { return style; }
            // Assigning the current style does nothing. Otherwise UpdateStyle only adds missing
            // parts and never removes any, so going from ICONTEXT to ICON keeps the text box.
            set
            {
                if (style == value)
                    return;

                style = value;
                UpdateStyle();
            }
        }
        public string Text
        {
            // Write-only, and it writes straight into the text box, which exists only once Style
            // is TEXT or ICONTEXT.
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
            set {
                focusText = value;
            }
        }
        public string NormalText
        {
            get
            {
                return normalText;
            }
            set {
                normalText = value;
            }
        }
        public string IconURL
        {
            set
            {
                // Ignores null or empty URLs and the URL already shown, so the image is not
                // reloaded; the icon must already exist through Style ICON or ICONTEXT.
                if (!string.IsNullOrEmpty(value) && icon.ResourceUrl != value)
                {
                    icon.ResourceUrl = value;
                }
            }
        }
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
            set
            {
                if (backgroundPlate != null)
                {
                    // Rejects null, empty and single-space values, leaving the plate's current
                    // preset in place.
                    if (value != null && value != "" && value != " ")
                    {
                        backgroundPlate.ThemeBackgroundPlaneColorPreset = value;
                    }
                }
            }
        }
        public string IconPreset
        {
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

        /// <summary>
        /// Animations go first, then text and icon are detached from the plate, then the plate from
        /// the root layout, then the root layout from this button. DestoryUIPlate reads rootLayout,
        /// so it has to run before DestroyRootLayout.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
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
            // The button never takes NUI key focus itself; callers drive its focus look through
            // OnSetFocus.
            Focusable = false;
            style = CustomButton.Styles.NULL;
            icon_width = iconWidth;
            icon_height = iconHeight;
            text_width = textWidth;
            text_height = textHeight;
            text_size = textSize;
            isDoneBtn = isDone;

            CreateRootLayout();
            CreateUIPlate(radius);
            CreateFocusInAnimation();
            CreateFocusOutAnimation();
        }

        private void CreateRootLayout()
        {
            rootLayout = new Layout(LayoutTypes.FrameLayout)
            {
                Name = "btnRootLayout",
            };
            Add(rootLayout);
            // In portrait mode with the option view, the content is shrunk to 75% by scale only,
            // so Size2D and layout sizes are unchanged.
            if (!KeyPadCheck.IsLandScapeMode && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                rootLayout.Scale = new Vector3(0.75f, 0.75f, 1f);
            }
        }

        private void CreateUIPlate(string radius)
        {
            backgroundPlate = new UIPlate()
            {
                Name = "backgroundPlate",
                PlateType = radius,
            };
            rootLayout.Add(backgroundPlate);
        }
        private void CreateIcon()
        {
            // The null guard makes repeated style changes harmless: a second ICON or ICONTEXT does
            // not add a second icon.
            if (icon != null)
                return;

            icon = new ImageBox()
            {
                Name = "icon",
                UnitSize = new UnitSize(icon_width, icon_height),
            };
            // Regular buttons center the icon on the plate; the done button leaves the icon at its
            // default placement.
            if (!this.isDoneBtn)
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
                return;

            // EnableMarkup lets the done button's color tags in FocusText and NormalText take
            // effect instead of showing as literal text.
            text = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = new UnitSize(text_width, text_height),
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = text_size,
                OverflowOption = 4,
                EnableMarkup = true,
            };
            // The regular label hangs just below the plate, with its top-center pinned to the
            // plate's bottom-center. It starts fully transparent and is shown only on focus, and
            // enlarge mode moves it up by one unit.
            if (!this.isDoneBtn)
            {
                text.ThemeTextColorChip = "CC_Basic1100";
                text.PositionUsesPivotPoint = true;
                text.ParentOrigin = ParentOrigin.BottomCenter;
                text.PivotPoint = ParentOrigin.TopCenter;
                if (KeyPadCheck.GetEnlargeModeFlag())
                {
                    text.UnitPosition = new UnitPosition(0, -1);
                }
                text.Opacity = 0f;
            }
            else
            {
                // The done button's label sits centered inside the plate and stays visible; only
                // its text changes on focus.
                text.PositionUsesPivotPoint = true;
                text.ParentOrigin = ParentOrigin.Center;
                text.PivotPoint = ParentOrigin.Center;
            }
            backgroundPlate.Add(text);
        }
        private void CreateFocusInAnimation()
        {
            if (focusInAni != null)
                return;

            // Grows the whole button to FOCUS_IN_SCALE in x and y, for example 1.1 for the done
            // button created by FilterInputBox.
            focusInAni = new Animation(ANIMATION_DURATION);
            CommLogger.Error(string.Format("Focus In scale: {0}", FOCUS_IN_SCALE));
            focusInAni.AnimateTo(this, "Scale", new Vector3(FOCUS_IN_SCALE, FOCUS_IN_SCALE, 0f));
        }

        private void CreateFocusOutAnimation()
        {
            if (focusOutAni != null)
                return;

            focusOutAni = new Animation(ANIMATION_DURATION);
            focusOutAni.AnimateTo(this, "Scale", new Vector3(FOCUS_OUT_SCALE, FOCUS_OUT_SCALE, 0f));
        }
        /// <summary>
        /// NULL matches no branch, so setting it back creates nothing and removes nothing.
        /// </summary>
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
        /// The button argument is raised to the top so that the enlarged button draws over its
        /// neighbours; callers in this document pass the button itself.
        /// </summary>
        public void OnSetFocus(CustomButton button, bool isFocusOn = true)
        {
            if (isFocusOn)
            {
                if (text != null && !isDoneBtn)
                {
                    // In portrait option view the label is shrunk to 75% to match the scaled root
                    // layout.
                    if (!KeyPadCheck.IsLandScapeMode && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
                    {
                        text.Scale = new Vector3(0.75f, 0.75f, 1f);
                    }
                    text?.SetFocus();
                    text.Opacity = 1f;
                }
                else if (text != null && isDoneBtn)
                {
                    text.Text = focusText;
                }
                backgroundPlate?.SetFocus();
                icon?.SetFocus();
                button.RaiseToTop();
                // The opposite animation is stopped first so that the two do not drive Scale at
                // the same time.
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
                // Focus-out mirrors focus-in: a regular label is hidden again, and the done label
                // returns to normalText.
                if (text != null && !isDoneBtn)
                {
                    text?.KillFocus();
                    text.Opacity = 0f;
                }
                else if (text != null && isDoneBtn)
                {
                    text.Text = normalText;
                }
                if (focusInAni != null && focusInAni.State == Animation.States.Playing)
                {
                    focusInAni?.Stop();
                }
                focusOutAni?.Play();
            }
        }
        private void DestroyFocusInAnimation()
        {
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

        /// <summary>
        /// The text box is detached from the plate while the plate still exists, then disposed and
        /// cleared so that a repeated call does nothing.
        /// </summary>
        private void DestroyText()
        {
            if (text != null)
            {
                if (backgroundPlate != null)
                {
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
        /// <summary>
        /// Assumes rootLayout is still set, which the order in Dispose ensures.
        /// </summary>
        private void DestoryUIPlate()
        {
            if (backgroundPlate != null)
            {
                rootLayout.Remove(backgroundPlate);
                backgroundPlate.Dispose();
                backgroundPlate = null;
            }
        }
        private void DestroyRootLayout()
        {
            if (rootLayout != null)
            {
                Remove(rootLayout);
                rootLayout.Dispose();
                rootLayout = null;
            }
        }

    }
}
