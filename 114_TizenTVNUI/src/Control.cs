using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The base of the TV UI components: a control made from Attributes, given directly or looked
    /// up by style name in StyleSet. The attributes reach the derived control through OnUpdate, when
    /// the control is put on the window or when Update is called; ApplyAttributes puts view, image
    /// and text attributes on a child view.
    /// </summary>
    public class Control : ControlBase
    {
        /// <summary>
        /// The attributes of a control; each control derives its own.
        /// </summary>
        public class Attributes : ViewAttributes
        {
            /// <summary>
            /// The constructor
            /// </summary>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// The copy constructor
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
            }

            /// <summary>
            /// Create copy of the attributes
            /// </summary>
            public override Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        /// <summary>
        /// The attributes OnUpdate has taken; null until the first OnUpdate.
        /// </summary>
        protected Attributes attrs;

        /// <summary>
        /// The style name the control was made with, or null.
        /// </summary>
        protected string style;

        private Attributes pendingAttrs;
        private string pendingStyle;
        private EnlargeType enlargeType = EnlargeType.TextOnly;
        private string[] voiceTexts;
        private string[] translatableVoiceTexts;
        private Control focusedControl;
        private Animation showHideAnimation;
        private bool showAnimationStarted;

        public Control() : this((Attributes)null, null)
        {
        }

        public Control(Attributes attrs) : this(attrs, null)
        {
        }

        public Control(string style) : this(style, null)
        {
        }

        public Control(string style, string name) : this((Attributes)null, style)
        {
            pendingStyle = style;
            if (name != null)
            {
                Name = name;
            }
        }

        public Control(Attributes attrs, string style) : base()
        {
            this.style = style;
            pendingAttrs = attrs;
            AccessibilityManager.Instance.EnlargeChanged += OnEnlargeChanged;
            AddedToWindow += OnAddedToWindowUpdate;
        }

        /// <summary>
        /// The style name the control was made with, or null.
        /// </summary>
        public string StyleName => style;

        /// <summary>
        /// The style name the control was made with, or an empty string.
        /// </summary>
        public string ControlStyle => style ?? "";

        /// <summary>
        /// What grows when the accessibility enlargement is on.
        /// </summary>
        public EnlargeType EnlargeType
        {
            get => enlargeType;
            set => enlargeType = value;
        }

        /// <summary>
        /// The texts the voice service says for the control.
        /// </summary>
        public string[] VoiceTexts
        {
            get => voiceTexts;
            set => voiceTexts = value;
        }

        /// <summary>
        /// The translatable ids of the texts the voice service says for the control.
        /// </summary>
        public string[] TranslatableVoiceTexts
        {
            get => translatableVoiceTexts;
            set => translatableVoiceTexts = value;
        }

        /// <summary>
        /// Whether the control grows with the accessibility enlargement.
        /// </summary>
        public bool EnlargeEnable { get; set; } = true;

        /// <summary>
        /// Whether the control keeps the focus to itself and its children (a modal control).
        /// </summary>
        public bool StateModalEnable { get; set; }

        /// <summary>
        /// Whether a touch on the control moves the focus to it.
        /// </summary>
        public bool StateFocusableOnTouchMode { get; set; } = true;

        /// <summary>
        /// Whether a touch on the control lets a focused LinearView select.
        /// </summary>
        public bool StateLinearViewSelect { get; set; }

        /// <summary>
        /// Whether the voice service and touch reach the control.
        /// </summary>
        public bool StateVoiceTouchEnable { get; set; } = true;

        /// <summary>
        /// Where the control stands for the voice service.
        /// </summary>
        public VoiceIndex VoiceIndex { get; } = new VoiceIndex();

        /// <summary>
        /// The child control that shows the focus while this control holds it: setting another
        /// one takes the focus look from the old one (OnFocusLost) and gives it to the new one
        /// (OnFocusGained); null gives it back to the control itself.
        /// </summary>
        public Control FocusedControl
        {
            get => focusedControl;
            set
            {
                if (focusedControl == value)
                {
                    return;
                }
                Control old = focusedControl;
                focusedControl = value;
                old?.NotifyFocus(false);
                value?.NotifyFocus(true);
            }
        }

        /// <summary>
        /// Gives new attributes to the control at once.
        /// </summary>
        public void Update(Attributes attributes)
        {
            pendingAttrs = null;
            pendingStyle = null;
            OnUpdate(attributes);
        }

        /// <summary>
        /// Called with the attributes the control is to take.
        /// </summary>
        protected virtual void OnUpdate(Attributes attributes)
        {
            attrs = attributes;
        }

        /// <summary>
        /// Shows the control, fading its opacity and scaling it from the start to the end values
        /// (the curves are the TV's motion curves by name; the motion ends at the end values).
        /// </summary>
        public virtual void ShowWithAnimation(string opacityMotionCurve = "SinInOut70",
            int opacityStartTime = 0,
            int opacityDuration = 1000,
            float opacityStart = 0f,
            float opacityEnd = 1f,
            string scaleMotionCurve = "SinInOut70",
            int scaleStartTime = 0,
            int scaleDuration = 1000,
            float scaleStart = 0.96f,
            float scaleEnd = 1f)
        {
            showHideAnimation?.Stop();
            showAnimationStarted = true;
            Opacity = opacityStart;
            Scale = new Vector3(scaleStart, scaleStart, 1f);
            Show();
            showHideAnimation = new Animation(Math.Max(opacityStartTime + opacityDuration, scaleStartTime + scaleDuration));
            showHideAnimation.AnimateTo(this, "Opacity", opacityEnd, opacityStartTime, opacityStartTime + opacityDuration);
            showHideAnimation.AnimateTo(this, "Scale", new Vector3(scaleEnd, scaleEnd, 1f), scaleStartTime, scaleStartTime + scaleDuration);
            showHideAnimation.Play();
        }

        /// <summary>
        /// Fades and scales the control from the start to the end values, then hides it (and
        /// disposes it when autoDestroy).
        /// </summary>
        public virtual void HideWithAnimation(string opacityMotionCurve = "Basic",
            int opacityStartTime = 0,
            int opacityDuration = 1000,
            float opacityStart = 1f,
            float opacityEnd = 0f,
            string scaleMotionCurve = "Out",
            int scaleStartTime = 0,
            int scaleDuration = 1000,
            float scaleStart = 1f,
            float scaleEnd = 0.96f,
            bool autoDestroy = false)
        {
            showHideAnimation?.Stop();
            showAnimationStarted = false;
            Opacity = opacityStart;
            Scale = new Vector3(scaleStart, scaleStart, 1f);
            showHideAnimation = new Animation(Math.Max(opacityStartTime + opacityDuration, scaleStartTime + scaleDuration));
            showHideAnimation.AnimateTo(this, "Opacity", opacityEnd, opacityStartTime, opacityStartTime + opacityDuration);
            showHideAnimation.AnimateTo(this, "Scale", new Vector3(scaleEnd, scaleEnd, 1f), scaleStartTime, scaleStartTime + scaleDuration);
            showHideAnimation.Finished += (s, e) =>
            {
                Hide();
                if (autoDestroy)
                {
                    Dispose();
                }
            };
            showHideAnimation.Play();
        }

        /// <summary>
        /// Whether the animation ShowWithAnimation started is still playing.
        /// </summary>
        protected bool IsShowAnimationPlaying()
        {
            return showAnimationStarted && showHideAnimation?.State == Animation.States.Playing;
        }

        /// <summary>
        /// Whether the animation HideWithAnimation started is still playing.
        /// </summary>
        protected bool IsHideAnimationPlaying()
        {
            return !showAnimationStarted && showHideAnimation?.State == Animation.States.Playing;
        }

        /// <summary>
        /// Called when the accessibility enlargement changes.
        /// </summary>
        protected virtual void OnEnlargeChanged(object sender, EventArgs e)
        {
        }

        private void OnAddedToWindowUpdate(object sender, EventArgs e)
        {
            // A style name is looked up here, with the size the caller has given the control by
            // now (none yet: the style's own default), not in the constructor, which runs before.
            if (pendingStyle != null)
            {
                pendingAttrs = StyleSet.GetAttribute(pendingStyle, Size.Width != 0 || Size.Height != 0 ? Size : null);
                pendingStyle = null;
            }
            if (pendingAttrs != null)
            {
                Attributes a = pendingAttrs;
                pendingAttrs = null;
                OnUpdate(a);
            }
        }

        /// <summary>
        /// Puts the attributes on a view: each set field replaces the view's value, an unset one
        /// leaves it. Image attributes also set the image, text attributes the text.
        /// </summary>
        public static void ApplyAttributes(View view, ViewAttributes attributes)
        {
            if (view == null || attributes == null)
            {
                return;
            }
            if (attributes.Position != null) view.Position = attributes.Position;
            if (attributes.Position2D != null) view.Position2D = attributes.Position2D;
            if (attributes.Size != null) view.Size = attributes.Size;
            if (attributes.Size2D != null) view.Size2D = attributes.Size2D;
            if (attributes.BackgroundColor != null) view.BackgroundColor = attributes.BackgroundColor;
            if (attributes.PositionUsesPivotPoint != null) view.PositionUsesPivotPoint = attributes.PositionUsesPivotPoint.Value;
#pragma warning disable CS0618
            else if (attributes.PositionUsesAnchorPoint != null) view.PositionUsesPivotPoint = attributes.PositionUsesAnchorPoint.Value;
            if (attributes.ParentOrigin != null) view.ParentOrigin = attributes.ParentOrigin;
            if (attributes.PivotPoint != null) view.PivotPoint = attributes.PivotPoint;
            else if (attributes.AnchorPoint != null) view.PivotPoint = attributes.AnchorPoint;
#pragma warning restore CS0618
            if (attributes.WidthResizePolicy != null) view.WidthResizePolicy = attributes.WidthResizePolicy.Value;
            if (attributes.HeightResizePolicy != null) view.HeightResizePolicy = attributes.HeightResizePolicy.Value;
            if (attributes.Opacity != null) view.Opacity = attributes.Opacity.Value;

            if (attributes is ImageAttributes image && view is ImageView imageView)
            {
                if (image.ResourceURL != null) imageView.ResourceUrl = image.ResourceURL;
                if (image.Border != null) imageView.Border = image.Border;
            }
            if (attributes is TextAttributes text && view is TextLabel label)
            {
                if (text.Text != null) label.Text = text.Text;
                if (text.FontFamily != null) label.FontFamily = text.FontFamily;
                if (text.PointSize != null) label.PointSize = text.PointSize.Value;
                if (text.TextColor != null) label.TextColor = text.TextColor;
                else if (text.ColorChip != null && Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip(text.ColorChip))
                    label.TextColor = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.GetColor(text.ColorChip);
                if (text.HorizontalAlignment != null) label.HorizontalAlignment = text.HorizontalAlignment.Value;
                if (text.VerticalAlignment != null) label.VerticalAlignment = text.VerticalAlignment.Value;
                if (text.EnableAutoScroll != null) label.EnableAutoScroll = text.EnableAutoScroll.Value;
                if (text.MultiLine != null) label.MultiLine = text.MultiLine.Value;
                if (text.Ellipsis != null) label.Ellipsis = text.Ellipsis.Value;
                if (text.AutoScrollSpeed != null) label.AutoScrollSpeed = text.AutoScrollSpeed.Value;
                if (text.AutoScrollLoopDelay != null) label.AutoScrollLoopDelay = text.AutoScrollLoopDelay.Value;
                if (text.AutoScrollStopMode != null) label.AutoScrollStopMode = text.AutoScrollStopMode.Value;
                if (text.AutoScrollGap != null) label.AutoScrollGap = text.AutoScrollGap.Value;
                if (text.AutoScrollLoopCount != null) label.AutoScrollLoopCount = text.AutoScrollLoopCount.Value;
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            AccessibilityManager.Instance.EnlargeChanged -= OnEnlargeChanged;
            AddedToWindow -= OnAddedToWindowUpdate;
            base.Dispose(type);
        }
    }
}
