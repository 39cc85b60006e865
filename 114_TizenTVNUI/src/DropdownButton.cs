/*
 * A button that adds two image children, a dropdown icon and a line, on top of the base button and
 * keeps them in step with the button's state, attributes and layout direction. Initialize builds
 * the children and four animation players. OnUpdate and SetAttribute apply sizes, positions and
 * images, mirroring X positions for right-to-left layouts. Focus, tap and Enter key handlers move
 * the button between states through UpdateState, which also picks the icon image for the new state
 * from DropdownIcons. Dispose stops and releases the four players before the base class releases
 * the rest.
 */
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// DropdownButton inherited from button has two different of UI components.
    /// Normal like button, and new dropdown icon with line.
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public class DropdownButton : Button
    {
        /// <summary>
        /// Created in Initialize before the animation players, because the dim players animate this
        /// view and need it to exist.
        /// </summary>
        ImageView dropdownIcon = null;
        ImageView dropdownLine = null;
        /// <summary>
        /// State as tracked by this class, set in UpdateState; the focus and tap handlers choose
        /// their next state from it.
        /// </summary>
        Button.States currentState = Button.States.Normal;

        /// <summary>
        /// The select players animate the whole button, while the dim players below animate only
        /// dropdownIcon.
        /// </summary>
        private AnimationPlayer selectInAniPlayer;
        private AnimationPlayer selectOutAniPlayer;

        private AnimationPlayer dimInAniPlayer;
        private AnimationPlayer dimOutAniPlayer;

        /// <summary>
        /// Set from the attributes' DropdownIcons in UpdateState; indexes 0, 1 and 4 are read
        /// there.
        /// </summary>
        private string[] dropdownIcons;

        /// <summary>
        /// Default constructor of DropdownButton class.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public DropdownButton() : base()
        {
            // Every constructor calls Initialize after the base constructor, so the children and
            // players exist before any later update or state change uses them.
            Initialize();
        }

        /// <summary>
        /// Constructor of DropdownButton class with DropdownButton.Attributes.
        /// </summary>
        /// <param name="attrs">DropdownButton style which includes attributes and theme</param>
        /// <since_tizen> 9 </since_tizen>
        public DropdownButton(DropdownButton.Attributes attrs = null) : base(attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor of DropdownButton class with style(Theme) name.
        /// </summary>
        /// <param name="style">DropdownButton style name</param>
        /// <since_tizen> 9 </since_tizen>
        public DropdownButton(string style) : base(style)
        {
            Initialize();
        }

        /// <summary>
        /// Dispose DropdownButton and all children on it.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        /// <since_tizen> 9 </since_tizen>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            // Guards against a second Dispose, which would otherwise stop and dispose the players
            // again.
            if (disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                // You should release all of your own disposable objects here.
                if (selectInAniPlayer != null)
                {
                    // Each player is cancelled and cleared before Dispose, and the field is then
                    // nulled so the null checks elsewhere skip it.
                    selectInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    selectInAniPlayer.Clear();
                    selectInAniPlayer.Dispose();
                    selectInAniPlayer = null;
                }

                if (selectOutAniPlayer != null)
                {
                    selectOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    selectOutAniPlayer.Clear();
                    selectOutAniPlayer.Dispose();
                    selectOutAniPlayer = null;
                }

                if (dimInAniPlayer != null)
                {
                    dimInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    dimInAniPlayer.Clear();
                    dimInAniPlayer.Dispose();
                    dimInAniPlayer = null;
                }

                if (dimOutAniPlayer != null)
                {
                    dimOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    dimOutAniPlayer.Clear();
                    dimOutAniPlayer.Dispose();
                    dimOutAniPlayer = null;
                }
            }

            // You must call base.Dispose(type) just before returning to make sure to release all
            // unmanaged resources in the base class.
            base.Dispose(type);
        }

        /// \internal
        /// <summary>
        /// Update Design or Attribute by new attribute, called from Control.Update(...) after processing of common attributes.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.D(String.Format("[{0}] Width: {1} Height: {2}",
                Name, this.SizeWidth, this.SizeHeight));

            // On the first update no attributes are stored yet, so they are saved, applied and the
            // dim look is set at once.
            if (this.attrs == null)
            {
                this.attrs = attrs;
                SetAttribute (attrs as DropdownButton.Attributes);
                EnsureDim();
                return;
            }
            // Later updates re-apply only when the new attributes are of this type and differ from
            // the stored ones by the != comparison; attributes of another type are ignored here.
            Attributes old = this.attrs as Attributes;
            Attributes newOne = attrs as Attributes;
            if (newOne != null && old != newOne)
            {
                // SetAttribute reads icon and line settings from newOne, while UpdateState still
                // reads DropdownIcons from this.attrs.
                SetAttribute(newOne);
            }
        }

        protected override void PlaySelectedInMotion ()
        {
            TNLog.D ("[" + Name + "] ------ enter into DropdownButton playSelectInMotion ------");

            // The focus-in motion is stopped so it does not run against the select-in motion on
            // the same button.
            StopFocusInMotion ();

            // Stop selectOut animation is playing
            if (selectOutAniPlayer != null && selectOutAniPlayer.State == AnimationPlayer.States.Playing) {
                selectOutAniPlayer.Stop (AnimationPlayer.EndActions.Cancel);
            }

            // Uses the player from Initialize without a null check.
            selectInAniPlayer.Play ();
        }

        protected override void PlaySelectedOutMotion ()
        {
            TNLog.D ("[" + Name + "] ------ enter into DropdownButton playSelectOutMotion ------");

            // Stop selectIn animation is playing
            if (selectInAniPlayer != null && selectInAniPlayer.State == AnimationPlayer.States.Playing) {
                selectInAniPlayer.Stop (AnimationPlayer.EndActions.Cancel);
            }

            selectOutAniPlayer.Play ();
        }

        protected override void StopSelectedMotion (Tizen.NUI.Animation.EndActions action = Tizen.NUI.Animation.EndActions.Cancel)
        {
            TNLog.D ("[" + Name + "] ------ enter into button StopSelectedMotion ------");

            // Each player is stopped only if it is playing, with the end action passed in, Cancel
            // by default.
            if (selectInAniPlayer != null && selectInAniPlayer.State == AnimationPlayer.States.Playing)
            {
                selectInAniPlayer.Stop (action);
            }

            if (selectOutAniPlayer != null && selectOutAniPlayer.State == AnimationPlayer.States.Playing)
            {
                selectOutAniPlayer.Stop (action);
            }
        }

        protected override void PlayDimInMotion ()
        {
            TNLog.D ("[" + Name + "] ------ enter into button PlayDimInMotion ------");

            // The base dim motion runs first, then this class dims the dropdown icon with its own
            // player after cancelling a running dim-out.
            base.PlayDimInMotion ();

            if (dimOutAniPlayer != null && dimOutAniPlayer.State == AnimationPlayer.States.Playing)
            {
                dimOutAniPlayer.Stop (AnimationPlayer.EndActions.Cancel);
            }

            dimInAniPlayer.Play ();
        }

        protected override void PlayDimOutMotion ()
        {
            TNLog.D ("[" + Name + "] ------ enter into button PlayDimOutMotion ------");

            // Mirrors PlayDimInMotion: the base motion runs, any dim-in on the icon is cancelled,
            // then dim-out plays.
            base.PlayDimOutMotion ();

            if (dimInAniPlayer != null && dimInAniPlayer.State == AnimationPlayer.States.Playing)
            {
                dimInAniPlayer.Stop (AnimationPlayer.EndActions.Cancel);
            }

            dimOutAniPlayer.Play ();
        }

        protected override void UpdateState(Button.States targetState)
        {
            TNLog.D (String.Format ("[{0}][{1}] currentState: {2} targetState: {3}",
                Name, ID, currentState, targetState));

            // The base update runs before currentState changes, so the log above shows the old and
            // the new state.
            base.UpdateState (targetState);

            Attributes attrs = this.attrs as Attributes;
            currentState = targetState;

            // The icon image changes only when the attributes carry a DropdownIcons array;
            // otherwise the current image stays.
            if (attrs != null && attrs.DropdownIcons != null)
            {
                dropdownIcons = attrs.DropdownIcons;

                if (currentState == Button.States.Focused)
                {
                    // Focused uses index 1 and Selected index 4; every other state, such as Normal
                    // or Disabled, falls back to index 0.
                    dropdownIcon.ResourceUrl = dropdownIcons [1];
                }
                else if (currentState == Button.States.Selected)
                {
                    dropdownIcon.ResourceUrl = dropdownIcons [4];
                }
                else
                {
                    dropdownIcon.ResourceUrl = dropdownIcons [0];
                }
            }
            // Raising the icon and then the line keeps both above their sibling children of this
            // button, with the line topmost.
            dropdownIcon.RaiseToTop ();
            dropdownLine.RaiseToTop ();
        }

        protected override void OnEnterKey(Button.States currentState)
        {
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);

            // The incoming state is replaced, so Enter always moves the button to Selected,
            // whatever state it was in.
            currentState = Button.States.Selected;
            UpdateState (currentState);
        }

        internal override void OnTap(Button.States currentState)
        {
            TNLog.I (String.Format ("[{0}][{1}] currentState:{2} this.currentState: {3}",
                Name, ID, currentState, this.currentState));

            // A tap toggles: Selected goes back to Focused, any other state goes to Selected. The
            // select sound plays only when entering Selected.
            if (currentState == Button.States.Selected) {
                UpdateState (Button.States.Focused);
            } else {
                AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                UpdateState (Button.States.Selected);
            }
        }

        public override void OnFocusLost ()
        {
            TNLog.I (String.Format ("[{0}][{1}] <<<<<<<<<", Name, ID));

            // Only Focused and Disabled_focused change here; a Selected button keeps its state
            // when focus leaves, but tooltips still hide.
            if (currentState == Button.States.Focused) {
                UpdateState (Button.States.Normal);
            } else if (currentState == Button.States.Disabled_focused) {
                UpdateState (Button.States.Disabled);
            }

            HideTooltips();
        }

        public override void OnFocusGained ()
        {
            TNLog.I (String.Format (">>>>>>>>> [{0}][{1}]", Name, ID));

            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);

            // Example: a Selected button that regains focus goes to Focused. For other states no
            // state change happens, but the sound and tooltips still play.
            if (currentState == Button.States.Normal) {
                UpdateState (Button.States.Focused);
            } else if (currentState == Button.States.Disabled) {
                UpdateState (Button.States.Disabled_focused);
            } else if (currentState == Button.States.Selected) {
                UpdateState (Button.States.Focused);
            }

            ShowTooltips();
        }

        internal override void EnsureDim()
        {
            base.EnsureDim ();

            // While the button is not enabled, the dropdown icon is set to the dim opacity on top
            // of what the base class dims.
            if (!StateEnable) {
                dropdownIcon.Opacity = Constants.OPACITY_DIM;
            }
        }

        private void Initialize()
        {
            // create children
            dropdownIcon = new ImageView()
            {
                Name = "Icon",
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft
            };

            // Both children start at the top-left origin and pivot, so the positions in the
            // attributes are offsets from the button's top-left corner.
            this.Add(dropdownIcon);

            dropdownLine = new ImageView()
            {
                Name = "Line",
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft
            };

            this.Add(dropdownLine);

            // UIDirection event
            UIDirectionChangedEvent += OnUIDirectionChagned;

            selectInAniPlayer = new AnimationPlayer (this, TVMotionType.SelectIn, AnimatorType.NUIAnimator);
            selectOutAniPlayer = new AnimationPlayer (this, TVMotionType.SelectOut, AnimatorType.NUIAnimator);
            dimInAniPlayer = new AnimationPlayer (dropdownIcon, TVMotionType.DimIn, AnimatorType.NUIAnimator);
            dimOutAniPlayer = new AnimationPlayer (dropdownIcon, TVMotionType.DimOut, AnimatorType.NUIAnimator);
        }

        private void SetAttribute(Attributes attrs)
        {
            TNLog.D ("[" + Name + "] ------ enter into DropdownButton SetAttributes ------");
            // The common button attributes are applied first, then the icon and line settings on
            // top of them.
            SetAttributes (attrs);

            // set DropDown Icon attributes
            if (attrs != null && attrs.DropDownIconAttrs != null)
            {
                if (attrs.DropDownIconAttrs.Size != null)
                {
                    // Size is set before Position because the right-to-left position below
                    // subtracts the icon's width.
                    dropdownIcon.Size = attrs.DropDownIconAttrs.Size;
                }

                if (attrs.DropDownIconAttrs.Position != null)
                {
                    if (SystemProperty.Instance.UIDirection == UIDirection.Rtl)
                    {
                        // Mirrors X from the right edge: with a button width of 400, an icon width
                        // of 40 and X of 20, the icon is placed at 400 - 40 - 20 = 340. Y is kept,
                        // and Z is 0.
                        dropdownIcon.Position = new Tizen.NUI.Position(this.SizeWidth - dropdownIcon.SizeWidth - attrs.DropDownIconAttrs.Position.X, attrs.DropDownIconAttrs.Position.Y, 0);
                    }
                    else
                    {
                        dropdownIcon.Position = attrs.DropDownIconAttrs.Position;
                    }
                }

                if (attrs.DropDownIconAttrs.ResourceURL != null)
                {
                    dropdownIcon.ResourceUrl = attrs.DropDownIconAttrs.ResourceURL;
                }
            }

            // set DropDown Line attributes
            if (attrs != null && attrs.DropDownLineAttrs != null)
            {
                if (attrs.DropDownLineAttrs.Size != null)
                {
                    dropdownLine.Size = attrs.DropDownLineAttrs.Size;
                }

                if (attrs.DropDownLineAttrs.Position != null)
                {
                    if (SystemProperty.Instance.UIDirection == UIDirection.Rtl)
                    {
                        // Same mirroring as the icon, using the line's own width after its Size
                        // was applied above.
                        dropdownLine.Position = new Tizen.NUI.Position(this.SizeWidth - dropdownLine.SizeWidth - attrs.DropDownLineAttrs.Position.X, attrs.DropDownLineAttrs.Position.Y, 0);
                    }
                    else
                    {
                        dropdownLine.Position = attrs.DropDownLineAttrs.Position;
                    }
                }

                if (attrs.DropDownLineAttrs.ResourceURL != null)
                {
                    dropdownLine.ResourceUrl = attrs.DropDownLineAttrs.ResourceURL;
                }
            }

            // The state is re-applied so the icon image from DropdownIcons matches the new
            // attributes.
            Button.States targetState = CurrentState;

            // Update the state
            UpdateState (targetState);
        }
        void OnUIDirectionChagned(object sender, ControlBase.DirectionChangedEventArgs e)
        {
            TNLog.D(String.Format("[{0}] e.ParentUIDirection: {1} e.OwnUIDirection: {2}",
                Name, e.ParentUIDirection, e.OwnUIDirection));

            // Nothing to reposition before the first OnUpdate has stored attributes.
            if (this.attrs == null)
            {
                return;
            }

            Attributes attrs = this.attrs as Attributes;

            if (attrs != null)
            {
                if (dropdownIcon != null && attrs.DropDownIconAttrs?.Position != null)
                {
                    // Only X is changed, from the parent's direction in the event; any other
                    // direction value leaves the position as it is.
                    if (e.ParentUIDirection == UIDirection.Rtl)
                    {
                        // Same formula as in SetAttribute, so a width 400, icon 40, X 20 case
                        // gives 340 here too.
                        dropdownIcon.PositionX = this.SizeWidth - dropdownIcon.SizeWidth - attrs.DropDownIconAttrs.Position.X;
                    }
                    else if (e.ParentUIDirection == UIDirection.Ltr)
                    {
                        dropdownIcon.PositionX = attrs.DropDownIconAttrs.Position.X;
                    }
                }

                if (dropdownLine != null && attrs.DropDownLineAttrs?.Position != null)
                {
                    if (e.ParentUIDirection == UIDirection.Rtl)
                    {
                        dropdownLine.PositionX = this.SizeWidth - dropdownLine.SizeWidth - attrs.DropDownLineAttrs.Position.X;
                    }
                    else if (e.ParentUIDirection == UIDirection.Ltr)
                    {
                        dropdownLine.PositionX = attrs.DropDownLineAttrs.Position.X;
                    }
                }
            }
        }

        /// <summary>
        /// This class provides DropdownButton attributes for setting through Theme or Json File.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public class Attributes : Button.Attributes
        {
            /// <summary>
            /// Location and size of DropdownButton icon.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            public ImageAttributes DropDownIconAttrs = new ImageAttributes();
            /// <summary>
            /// Location and size of DropdownButton line.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            public ImageAttributes DropDownLineAttrs = new ImageAttributes();

            /// <summary>
            /// Holds five image paths, indexed by UpdateState; it is internal, so only code inside
            /// this assembly fills it.
            /// </summary>
            internal string[] DropdownIcons = new string[5];

            /// <summary>
            /// initializes new instance of the Attributes.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            public Attributes() : base() {}

            /// <summary>
            /// initializes new instance of the Attributes with the specified other Attributes.
            /// </summary>
            /// <param name="attrs">The other Attributes</param>
            /// <since_tizen> 9 </since_tizen>
            public Attributes(DropdownButton.Attributes attrs) : base(attrs)
            {
                // With null, only the base copy runs and the field defaults above remain in place.
                if (attrs == null)
                {
                    return;
                }

                if (attrs.DropDownIconAttrs != null)
                {
                    // Each nested attribute set is replaced by its own Clone result, not by the
                    // other instance's reference.
                    DropDownIconAttrs = attrs.DropDownIconAttrs.Clone() as ImageAttributes;
                }

                if (attrs.DropDownLineAttrs != null)
                {
                    DropDownLineAttrs = attrs.DropDownLineAttrs.Clone() as ImageAttributes;
                }

                if(attrs.DropdownIcons != null)
                {
                    // Array Clone gives the copy its own array, so replacing an entry in one
                    // Attributes does not change the other.
                    DropdownIcons = attrs.DropdownIcons.Clone() as string[];
                }
            }

            /// <summary>
            /// Clone the Attributes.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            public override Control.Attributes Clone()
            {
                // Clone goes through the copy constructor, so the nested image attributes and icon
                // paths are copied as above.
                return new DropdownButton.Attributes(this);
            }
        }
    }
}
