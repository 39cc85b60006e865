/*
 * Wraps a preset-built media layout so that a thumbnail image is shown while the component is idle
 * and a main content view, often a video canvas, is shown over it on request. Bindable properties
 * forward into private setters that move views in and out of the preset's MainContents,
 * AdditionalInfo and thumbnail. Any state transition hides the main content, while ShowMainContent
 * or ShowMainContentWithMorphing brings it back, the latter widening the video canvas in an
 * animation whose Finished handler restores the other parts. A focus-only common UI plate is
 * attached and detached from ApplyComponentStateSpec, and a high-contrast inner line is kept above
 * everything else.
 */
extern alias TVSystem;
extern alias TizenSystem;
using System;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using TVSystem::Tizen.TV.System;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.FLUX;
using TizenSystem::Tizen.System;
using Tizen.TV;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// media component
    /// </summary>
    public class MediaComponent : Component
    {
        /// <value>
        /// enable alternative resource fade out animation when media component get focus
        /// </value>
        public bool EnableAlternativeResourceFadeMotion { get; set; } = true;

        /// <value>
        /// UIPlate created by others
        /// </value>
        [Obsolete("UIPlateEffect is deprecated. This effect was deleted in principle. So not work")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public string UIPlateEffect { get; set; } = "";

        // UIPlateDisabledProperty
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty UIPlateDisabledProperty = BindableProperty.Create(
                            nameof(UIPlateDisabled), typeof(bool), typeof(MediaComponent), default(bool),
                            validateValue: (bindable, value) =>
                            {
                                return true;
                            },
                            propertyChanged: (bindable, oldValue, newValue) =>
                            {
                                // Forwards the new value into privateUIPlateDisabled, which
                                // attaches or detaches the common UI plate.
                                var myChart = (MediaComponent)bindable;
                                myChart.privateUIPlateDisabled = (bool)newValue;
                            },
                            propertyChanging: null,
                            defaultValueCreator: (bindable) =>
                            {
                                // Reads the live field, so a GetValue before any SetValue reports
                                // the state given to the constructor rather than false.
                                var myChart = (MediaComponent)bindable;
                                return myChart.privateUIPlateDisabled;
                            },
                            coerceValue: null);

        // UIPlateDisabled
        public bool UIPlateDisabled
        {
            get => (bool)GetValue(UIPlateDisabledProperty);
            set => SetValue(UIPlateDisabledProperty, value);
        }

#pragma warning disable CS0618 // Type or member is obsolete
        // UIPlateEffectProperty
        [Obsolete("UIPlateEffectProperty is deprecated. This effect was deleted in principle. So not work")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty UIPlateEffectProperty = null;

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MainContentViewProperty = BindableProperty.Create(
                            nameof(MainContentView), typeof(FluxView), typeof(MediaComponent), default(FluxView),
                            validateValue: (bindable, value) =>
                            {
                                return true;
                            },
                            propertyChanged: (bindable, oldValue, newValue) =>
                            {
                                // Every change goes through privateMainContentView, which
                                // unparents the old view and attaches the new one.
                                var myChart = (MediaComponent)bindable;
                                myChart.privateMainContentView = (FluxView)newValue;
                            },
                            propertyChanging: null,
                            defaultValueCreator: (bindable) =>
                            {
                                // Returns the view currently held, so the bindable value and the
                                // attached view agree even before the first set.
                                var myChart = (MediaComponent)bindable;
                                return myChart.privateMainContentView;
                            },
                            coerceValue: null);

        // MainContentView
        public FluxView MainContentView
        {
            get => (FluxView)GetValue(MainContentViewProperty);
            set => SetValue(MainContentViewProperty, value);
        }
#pragma warning restore CS0618 // Type or member is obsolete

        // AlternativeResourceURLProperty
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AlternativeResourceURLProperty = BindableProperty.Create(
                            nameof(AlternativeResourceURL), typeof(string), typeof(MediaComponent), default(string),
                            validateValue: (bindable, value) =>
                            {
                                return true;
                            },
                            propertyChanged: (bindable, oldValue, newValue) =>
                            {
                                // The URL is stored only on the thumbnail image; with no thumbnail
                                // in the preset the value is dropped.
                                var myChart = (MediaComponent)bindable;
                                myChart.privateAlternativeResourceURL = (string)newValue;
                            },
                            propertyChanging: null,
                            defaultValueCreator: (bindable) =>
                            {
                                var myChart = (MediaComponent)bindable;
                                return myChart.privateAlternativeResourceURL;
                            },
                            coerceValue: null);

        // AlternativeResourceURL
        public string AlternativeResourceURL
        {
            get => (string)GetValue(AlternativeResourceURLProperty);
            set => SetValue(AlternativeResourceURLProperty, value);
        }

        // AdditionalInfoProperty
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfoProperty = BindableProperty.Create(
                            nameof(AdditionalInfo), typeof(Layout), typeof(MediaComponent), default(Layout),
                            validateValue: (bindable, value) =>
                            {
                                return true;
                            },
                            propertyChanged: (bindable, oldValue, newValue) =>
                            {
                                // Replaces the preset's additional info layout in the root layout.
                                var myChart = (MediaComponent)bindable;
                                myChart.privateAdditionalInfo = (Layout)newValue;
                            },
                            propertyChanging: null,
                            defaultValueCreator: (bindable) =>
                            {
                                // Reading the default goes through the private getter, which
                                // creates and attaches a default layout if none exists yet.
                                var myChart = (MediaComponent)bindable;
                                return myChart.privateAdditionalInfo;
                            },
                            coerceValue: null);

        // AdditionalInfo
        public Layout AdditionalInfo
        {
            get => (Layout)GetValue(AdditionalInfoProperty);
            set => SetValue(AdditionalInfoProperty, value);
        }

        // AdditionalInfoContent
        // AdditionalInfoContentProperty
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfoContentProperty = BindableProperty.Create(
                            nameof(AdditionalInfoContent), typeof(ComponentBase), typeof(MediaComponent), default(ComponentBase),
                            validateValue: (bindable, value) =>
                            {
                                return true;
                            },
                            propertyChanged: (bindable, oldValue, newValue) =>
                            {
                                // Each change appends the new component to the AdditionalInfo
                                // layout; nothing is removed when the value changes again.
                                var myChart = (MediaComponent)bindable;
                                myChart.privateAdditionalInfoContent = (ComponentBase)newValue;
                            },
                            propertyChanging: null,
                            defaultValueCreator: null,
                            coerceValue: null);

        /// <summary>
        /// Set-only, since the content is added into AdditionalInfo and is not kept as a separate
        /// value.
        /// </summary>
        public ComponentBase AdditionalInfoContent
        {
            set => SetValue(AdditionalInfoContentProperty, value);
        }

		#region Public methods.
		public MediaComponent(string presetName = "C_Media_01") : base(presetName)
		{
            // mediaComponentPreset is assigned only in InitializeComponent, which keeps the preset
            // only if it casts to CMedia01; any other preset leaves it null and construction stops
            // here.
            if(mediaComponentPreset == null)
            {
                throw new ArgumentNullException( $"preset was wrong : {preset}");
            }

            // Runs after the preset check because Initiailize uses mediaComponentPreset through
            // HideMainContent.
            Initiailize();

			// Any transition, including into LongPressed, ends in OnStateChanged, which hides the
			// main content.
			State.AddStateAction(StateUtility.StateAll, OnStateChanged);
			State.AddStateAction(StateUtility.LongPressed, OnStateChanged);

			BackgroundColor = Color.Black;
        }

		public MediaComponent(string presetName, bool uIPlateDisabled) : base(presetName)
		{
            // Stored before Initiailize so that a true value stops the common UI plate from being
            // created there.
            this.uIPlateDisabled = uIPlateDisabled;
            Initiailize();

			State.AddStateAction(StateUtility.StateAll, OnStateChanged);
			State.AddStateAction(StateUtility.LongPressed, OnStateChanged);
			BackgroundColor = Color.Black;
		}
		#endregion // Public methods.

		#region Main Content View Control.
		public void ShowMainContent()
		{
			// Showing twice would restart the thumbnail fade and resume the video again, so a
			// second call only logs.
			if (mainContentVisible == true)
			{
				FluxLogger.DebugP("mainContentVisible:[%d1]", mainContentVisible?1:0);
				return;
			}

			if (fadeoutAnimation == null)
			{
				fadeoutAnimation = new FluxAnimationPlayer(MotionTypes.FadeOut_03);
			}

			// Stops a running fade or morph first, so its end values cannot overwrite the opacity
			// set below.
			StopAnimation();
			if (mediaComponentPreset.ThumbnailImage != null)
			{
				// With the fade disabled the thumbnail is hidden at once by zero opacity instead
				// of animating.
				if (EnableAlternativeResourceFadeMotion) 
				{
					fadeoutAnimation.Play(mediaComponentPreset.ThumbnailImage);
				}
				else
				{
					mediaComponentPreset.ThumbnailImage.Opacity = 0;
				}
			}

			mediaComponentPreset.MainContents?.Show();
			mediaComponentPreset.RootLayout?.UpdateLayout();

			// Only a video canvas with a body is resumed; other view types are shown without
			// further action.
			if (mainContentView is VideoCanvasView videoCanvas && videoCanvas.HasBody())
			{
				videoCanvas.Resume();
				FluxLogger.DebugP($"[%s1],[%d1]:Resume, Size:[%d2]x[%d3], [%d4]x[%d5]", videoCanvas.ID, (int)videoCanvas.SizeWidth, (int)videoCanvas.SizeHeight, videoCanvas.UnitSize.Width, videoCanvas.UnitSize.Height, videoCanvas.GetTypeName());
			}

			mainContentVisible = true;
			// Main content is added on top of the thumbnail, so the high-contrast line is raised
			// again to stay visible.
			innerLine?.RaiseToTop();
		}


		/// <summary>
		/// Unlike ShowMainContent there is no early return when already visible, so each call
		/// restarts the morph.
		/// </summary>
		public void ShowMainContentWithMorphing(int morphUnitWidth)
		{
			if (fadeoutAnimation == null)
			{
				fadeoutAnimation = new FluxAnimationPlayer(MotionTypes.FadeOut_03);
			}

			// Created once, so the Finished handler is subscribed only once; Dispose removes it.
			if (morphAnimation == null)
			{
				morphAnimation = new FluxAnimationPlayer(MotionTypes.Basic_01);
				morphAnimation.Finished += OnMorphAnimationFinished;
			}

			StopAnimation();

			if (mediaComponentPreset.ThumbnailImage != null)
			{
				if (EnableAlternativeResourceFadeMotion) 
				{
					fadeoutAnimation.Play(mediaComponentPreset.ThumbnailImage);
				}
				else
				{
					mediaComponentPreset.ThumbnailImage.Opacity = 0;
				}

				// The root layout anchors at its top-right corner in right-to-left UI and at the
				// top-left otherwise; this happens only when the preset has a thumbnail.
				if(UIDirection == UIDirection.Rtl)
				{
					mediaComponentPreset.RootLayout.PositionUsesPivotPoint = true;
					mediaComponentPreset.RootLayout.ParentOrigin = PivotPoint.TopRight;
					mediaComponentPreset.RootLayout.PivotPoint = PivotPoint.TopRight;
				}
				else
				{
					mediaComponentPreset.RootLayout.PositionUsesPivotPoint = false;
					mediaComponentPreset.RootLayout.ParentOrigin = PivotPoint.TopLeft;
					mediaComponentPreset.RootLayout.PivotPoint = PivotPoint.Center;
				}
			}

			// The UI plate and additional info are hidden during the morph and shown again in
			// OnMorphAnimationFinished.
			if (IsMyUIPlate)
			{
				commonUIplate?.Hide();
			}

			// Remembers whether additional info was visible before hiding it, so the finish
			// handler restores it only in that case.
			additionalInfoVisible = mediaComponentPreset.AdditionalInfo != null ? mediaComponentPreset.AdditionalInfo.Visibility : false;
            mediaComponentPreset.AdditionalInfo?.Hide();

            // The canvas starts at the root layout's size and only its width animates, to
            // morphUnitWidth converted from units to pixels.
            if (mainContentView is VideoCanvasView videoCanvas && videoCanvas.HasBody())
			{
				videoCanvas.SizeWidth = mediaComponentPreset.RootLayout.SizeWidth;
				videoCanvas.SizeHeight = mediaComponentPreset.RootLayout.SizeHeight;
				morphAnimation.AnimateTo(videoCanvas, "SizeWidth", (float)DisplayMetrics.Instance.UnitToPixel(morphUnitWidth));
			}
			// Played even with no video canvas, so OnMorphAnimationFinished still runs and
			// restores the hidden parts.
			morphAnimation.Play();

			mainContentVisible = true;
			innerLine?.RaiseToTop();
		}

		public void HideMainContent()
		{
			FluxLogger.DebugP($"[%s1].[%d1] mainContentVisible:[%d2]", base.ID, mainContentVisible?1:0, 9999999, 9999999, 9999999, GetTypeName().ToString());
			if (mainContentVisible == false)
			{
				return;
			}

			// Passing true makes a running morph call OnMorphAnimationFinished before it stops, so
			// the hidden additional info and plate come back before the content is hidden.
			StopAnimation(true);

			mediaComponentPreset.MainContents?.Hide();
			if (mediaComponentPreset.ThumbnailImage != null)
			{
				// Restores the thumbnail that the show methods faded or set to zero opacity.
				mediaComponentPreset.ThumbnailImage.Opacity = 1;
			}

			if (mainContentView is VideoCanvasView videoCanvas && videoCanvas.HasBody())
			{
				// The video is paused rather than detached, so a later ShowMainContent can resume
				// it.
				videoCanvas.Pause();
				FluxLogger.DebugP($"[%s1],[%d1], videoCanvasView.Pause()", videoCanvas.ID, 9999999, 9999999, 9999999, 9999999, videoCanvas.GetType()?.Name.ToString());
			}

			mainContentVisible = false;
			innerLine?.RaiseToTop();
		}

		/// <summary>
		/// True only while a plate exists, is attached to the root layout and is not disabled;
		/// every plate operation below checks this.
		/// </summary>
		private bool IsMyUIPlate
		{
			get
			{
				return commonUIplate != null && commonUIplateAdded == true && uIPlateDisabled == false;
			}
		}

		public override void UpdateLayout()
		{
			base.UpdateLayout();

			// Keeps the attached UI plate the same size as the component after each layout pass.
			UpdateRectUIPlateSize();

			innerLine?.RaiseToTop();
		}

		/// <summary>
		/// Raised from onStateChangeAnimationFinished once a state animation ends, except during a
		/// long press.
		/// </summary>
		public event EventHandler StateChangeFinished;

		#endregion // Main Content View Control.

		#region Property.

		private FluxView privateMainContentView
		{
			get { return mainContentView; }
			set
			{
				// The same view, compared by ID, is left in place instead of being detached and
				// attached again.
				if (value != null && mainContentView != null && value.ID == mainContentView.ID)
				{
					FluxLogger.DebugP($" [%d1] --> [%s1],[%d2], [%s2].[%d3]-- Same Parent. Skip", base.ID, value.ID, mainContentView.ID, 9999999, 9999999, value.GetType()?.Name.ToString(), mainContentView.GetType()?.Name.ToString());
					return;
				}
				FluxLogger.DebugP($"[%d1] MainContentView, mainContentView:[%s1], value:[%s2], ", base.ID, 9999999, 9999999, 9999999, 9999999, mainContentView != null ? mainContentView.GetType()?.Name.ToString() : "null", value != null ? value.GetType()?.Name.ToString() : "null");

				StopAnimation();
				// Clearing the view pauses a playing video before it is unparented.
				if (value == null)
				{
					if (mainContentView is VideoCanvasView videoCanvas && videoCanvas.HasBody())
					{
						videoCanvas.Pause();
						FluxLogger.DebugP("[%s1],[%d1], videoCanvasView.Pause()", videoCanvas.ID, 9999999, 9999999, 9999999, 9999999, videoCanvas.GetType()?.Name.ToString());
					}
				}

				if (mainContentView != null)
				{
					// The old view is only unparented here, not disposed, so the caller still owns
					// it.
					mainContentView.Unparent();
					mainContentView = null;
				}
				if (value != null)
				{
					mainContentView = value;

					// Makes the new view fill the MainContents container in both directions.
					mainContentView.LayoutParam = new LayoutItemParam
					{
						HeightResizePolicy = ResizePolicyTypes.MatchParent,
						WidthResizePolicy = ResizePolicyTypes.MatchParent,
					};
					
					mediaComponentPreset.MainContents?.Add(mainContentView);

					UpdateLayout();

					if (mainContentView is VideoCanvasView videoCanvas)
					{
						// A video set while the component lacks focus is paused and marked hidden,
						// so the next ShowMainContent is not skipped by its visible guard.
						if (!HasFocus())
						{
							videoCanvas.Pause();
							FluxLogger.DebugP("[%s1],[%d1], videoCanvasView.Pause()", videoCanvas.ID, 9999999, 9999999, 9999999, 9999999, videoCanvas.GetType()?.Name.ToString());
							mainContentVisible = false;
						}
					}
				}
			}
		}

		private string privateAlternativeResourceURL
		{
			get
			{
				// Returns null when the preset has no thumbnail image.
				return mediaComponentPreset.ThumbnailImage == null ? null : mediaComponentPreset.ThumbnailImage.ResourceUrl;
			}

			set
			{
				if (mediaComponentPreset.ThumbnailImage != null)
				{
					mediaComponentPreset.ThumbnailImage.ResourceUrl = value;
				}
			}
		}

		private bool privateUIPlateDisabled
		{
			get => this.uIPlateDisabled;
			set
			{
				// Setting the current value again does nothing, which keeps the plate from being
				// created or detached twice.
				if (uIPlateDisabled == value)
				{
					return;
				}

				uIPlateDisabled = value;

				if (uIPlateDisabled == false)
				{
					CreateCommonUIPlate();
					// Reapplies the current state, so a component that is already focused gets the
					// new plate attached at once.
					ApplyComponentStateSpec(State.CurrentState);
				}
				else
				{
					// Only an attached plate is unparented; the plate object itself is kept for
					// later re-enabling.
					if (commonUIplate != null && commonUIplateAdded == true)
					{
						commonUIplate.Unparent();
					}

					commonUIplateAdded = false;
				}
			}
		}

		private Layout privateAdditionalInfo
		{
			get
			{
				// Lazily creates a default layout from the preset and attaches it to the root
				// layout the first time it is read.
				if (mediaComponentPreset.AdditionalInfo == null)
				{
					mediaComponentPreset.AdditionalInfo = mediaComponentPreset.CreateAdditionalInfo();
					mediaComponentPreset.RootLayout?.Add(mediaComponentPreset.AdditionalInfo);
				}
				return mediaComponentPreset.AdditionalInfo;
			}

			set
			{
				// A default layout is created and attached first; it is then detached and the given
				// layout takes its place in the root layout.
				if(mediaComponentPreset.AdditionalInfo == null)
				{
					mediaComponentPreset.AdditionalInfo = mediaComponentPreset.CreateAdditionalInfo();
					mediaComponentPreset.RootLayout?.Add(mediaComponentPreset.AdditionalInfo);
				}
				mediaComponentPreset.AdditionalInfo.Unparent();
				mediaComponentPreset.AdditionalInfo = value;
				// A null value leaves the preset's AdditionalInfo empty, so the next read of the
				// getter creates a fresh default layout.
				if (value != null)
				{
					mediaComponentPreset.RootLayout?.Add(value);
				}
			}
		}

		private ComponentBase privateAdditionalInfoContent
		{
			// Goes through the AdditionalInfo getter, which creates the layout on demand before
			// the value is added.
			set => AdditionalInfo.Add(value);
		}

		#endregion // Property.

		#region Private methods.
		internal override void InitializeComponent(PresetBase preset)
		{
			mediaComponentPreset = preset as CMedia01;
		}

		internal override void ApplyComponentStateSpec(string currentState)
		{
			// Contains is a substring test, so any state string that includes Focused counts as
			// focused.
			if (currentState.Contains(StateUtility.Focused))
			{
				AddCommonUIPlate();
			}
			else
			{
				RemoveCommonUIPlate();
			}

			// The plate is attached or removed before the base class applies the state spec.
			base.ApplyComponentStateSpec(currentState);
		}

		internal override Color GetPlaneColor()
		{
			if (IsMyUIPlate)
			{
				// With an attached plate, the plane color comes from the plate and not from the
				// component.
				return commonUIplate.PlaneColorInternal;
			}
			else
				return base.GetPlaneColor();
		}

		internal override void SetPlaneColor(Tizen.NUI.Color color)
		{
			// Color changes are applied only while focused with an attached plate; in every other
			// case the call does nothing.
			if (State.CurrentState.Contains(StateUtility.Focused) && IsMyUIPlate)
			{
				commonUIplate.PlaneColorInternal = color;
			}
		}

		internal override void HandleHighcontrast(bool isHighcontrast)
		{
			if (isHighcontrast)
			{
				CreateHighContrastInnerLine();
			}
			else
			{
				// Leaving high contrast destroys the inner line and clears the field, so turning
				// it on again creates a new one.
				DestroyUtility.DestroyView<InnerLine>(ref innerLine);
			}
		}

		private void Initiailize()
		{
			Focusable = true;

			InputEnabler["Touch"] = true;
			InputEnabler["Tap"] = true;

			DefaultFocusMotionEnabled = true;
			DefaultSelectMotionEnabled = true;

			// Setting the flag to true first keeps HideMainContent from returning early, so its
			// full hide path runs: contents hidden, thumbnail at full opacity, flag left false.
			mainContentVisible = true;
			HideMainContent();

			// Creates the inner line at start when high contrast is already active; later changes
			// arrive through HandleHighcontrast.
			if (AccessibilityManager.Instance.HighContrast)
			{
				CreateHighContrastInnerLine();
			}

			if (uIPlateDisabled == false)
			{
				CreateCommonUIPlate();
			}
		}

		private void CreateHighContrastInnerLine()
		{
			// Does nothing when the line already exists, so repeated high-contrast notifications
			// add one line only.
			if (innerLine == null)
			{
				innerLine = new InnerLine
				{
					Name = nameof(InnerLine),
					WidthResizePolicy = ResizePolicyType.KeepSizeFollowingParent,
					HeightResizePolicy = ResizePolicyType.KeepSizeFollowingParent
				};
				this.Add(innerLine);
				// Given the current state so its look matches the component immediately, then
				// raised above all other children.
				innerLine.PropagateState(State.CurrentState);
				innerLine.RaiseToTop();
			}
		}

		private void OnStateChanged(string from, string to)
		{
			FluxLogger.DebugP($"StateChanged : [%s1].[%s2] [%s3] -> [%s4]", 9999999, 9999999, 9999999, 9999999, 9999999, this.GetTypeName().ToString(), this.Name, from, to);
			// A notification with the same from and to state leaves the main content as it is.
			if (from.Equals(to))
			{
				return;
			}
			else
				HideMainContent();
		}

		internal override void onStateChangeAnimationFinished(object sender, EventArgs e)
		{
			base.onStateChangeAnimationFinished(sender, e);
			// Listeners are not told while a key is held in a long press; the event fires after a
			// later state animation ends.
			if(RepeatKeyManager.Instance.LongPressed)
			{
				FluxLogger.DebugP($"[%s1] LongPressed:[%d1]", RepeatKeyManager.Instance.LongPressed?1:0, 9999999, 9999999, 9999999, 9999999, sender.ToString());
				return;
			}

			FluxLogger.DebugP($"[%s1]. [%s2]", 9999999, 9999999, 9999999, 9999999, 9999999, sender.ToString(), State.CurrentState);
			// Passes null event arguments to subscribers.
			StateChangeFinished?.Invoke(this, null);
		}

		private void OnMorphAnimationFinished(object sender, EventArgs e)
		{
			FluxLogger.DebugP($"");
			// Additional info is shown again only when it was visible before the morph started.
			if (additionalInfoVisible && mediaComponentPreset.AdditionalInfo != null)
			{
				mediaComponentPreset.AdditionalInfo.Show();
			}

			if (IsMyUIPlate)
			{
				commonUIplate?.Show();
			}

			mediaComponentPreset.MainContents?.Show();
			mediaComponentPreset.RootLayout?.UpdateLayout();

			// The canvas is reset from the animated width back to the root layout's full size
			// before the video resumes.
			if (mainContentView is VideoCanvasView videoCanvas && videoCanvas.HasBody())
			{
				var layout = mediaComponentPreset.RootLayout;
				if (layout != null)
				{
					videoCanvas.SizeWidth = layout.SizeWidth;
					videoCanvas.SizeHeight = layout.SizeHeight;
				}

				videoCanvas.Resume();
			}
		}

		private void AddCommonUIPlate()
		{
			// Adds the plate only once per focus; commonUIplateAdded stops a repeated focused
			// state from adding it twice.
			if (commonUIplate != null && commonUIplateAdded == false && uIPlateDisabled == false)
			{
				// Both shadows of the focused plate follow enableUIPlateShadow, which is always
				// true here.
				commonUIplate.UpdateStatePropertyInternal(StateUtility.Focused, "Shadow1Visible", enableUIPlateShadow);
				commonUIplate.UpdateStatePropertyInternal(StateUtility.Focused, "Shadow2Visible", enableUIPlateShadow);
				mediaComponentPreset.RootLayout?.Add(commonUIplate);
				commonUIplate.Show();
				// Lowered to the bottom so the plate sits behind the media content in the root
				// layout.
				commonUIplate.LowerToBottom();
				commonUIplate.PropagateState(State.CurrentState);

				commonUIplateAdded = true;
			}
			// Runs even when the plate was already attached, so its size follows the component on
			// every focused state.
			UpdateRectUIPlateSize();
		}

		private void RemoveCommonUIPlate()
		{
			if (IsMyUIPlate)
			{
				commonUIplate.Unparent();
				commonUIplateAdded = false;
			}
		}

		private void UpdateRectUIPlateSize()
		{
			if (IsMyUIPlate)
			{
				// Copies the component's current width and height onto the plate; nothing happens
				// without an attached plate.
				commonUIplate.SizeWidth = this.SizeWidth;
				commonUIplate.SizeHeight = this.SizeHeight;
			}
		}

		private void StopAnimation(bool needFinishedCallback = false)
		{
			FluxLogger.DebugP($"");
			// Only a playing animation is reset; idle or never-created players are skipped.
			if (fadeoutAnimation?.State == FluxAnimationPlayer.States.Playing)
			{
				fadeoutAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);
			}

			if (morphAnimation?.State == FluxAnimationPlayer.States.Playing)
			{
				morphAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);

				// The finish handler is called by hand only when a morph was actually interrupted
				// and the caller asks for it.
				if (needFinishedCallback)
				{
					OnMorphAnimationFinished(this, new EventArgs());
				}
			}
		}

		protected override void Dispose(DisposeTypes type)
		{
			// A second Dispose call returns without touching the already released members.
			if (disposed) return;

			if (type == DisposeTypes.Explicit)
			{
				if (mainContentView != null)
				{
					mainContentView.Unparent();
					mainContentView = null;
				}

				// The handler is removed before the player is destroyed, so it cannot fire on a
				// disposed component.
				if (morphAnimation != null)
				{
					morphAnimation.Finished -= OnMorphAnimationFinished;
				}

				DestroyUtility.DestroyView<InnerLine>(ref innerLine);

				DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref fadeoutAnimation);
				DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref morphAnimation);

				// Must come before the preset field is cleared, since the plate lives in the
				// preset's root layout.
				RemoveCommonUIPlate();

				mediaComponentPreset = null;
			}

			base.Dispose(type);
		}
		#endregion // Private methods.

		#region Member Variables.
		/// <summary>
		/// When true, no common UI plate is created or attached.
		/// </summary>
		private bool uIPlateDisabled = false;
		/// <summary>
		/// Set from InitializeComponent and cleared in Dispose; most members dereference it without
		/// a null check.
		/// </summary>
		private MediaPresetBase mediaComponentPreset;

		private FluxView mainContentView;

		/// <summary>
		/// Guards ShowMainContent and HideMainContent so each runs its body only when the
		/// visibility actually changes.
		/// </summary>
		bool mainContentVisible = false;

		FluxAnimationPlayer fadeoutAnimation;
		FluxAnimationPlayer morphAnimation;
		/// <summary>
		/// Captured in ShowMainContentWithMorphing and read in OnMorphAnimationFinished.
		/// </summary>
		bool additionalInfoVisible = false;

		readonly bool enableUIPlateShadow = true;

		/// <summary>
		/// Exists only while high contrast is on; it is raised to the top after each change to the
		/// children.
		/// </summary>
		InnerLine innerLine;

		#endregion // Member Variables.
	}
}
