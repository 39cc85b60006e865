using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This class is used for creating the Arrow Component.
    /// </summary>
    /// <javascriptsyntax>
    /// Arrow arrowComponent = new Arrow("SystemArrowComponent");
    /// </javascriptsyntax>
    public class Arrow : Component
    {

        /// <summary> Overlay color theme name. </summary>
        public const string OverlayThemeColor = "OverlayColor";

        /// <summary>
        /// Set only in InitializeComponent; Play, Stop, ArrowDirection and OverlayColor all
        /// dereference it without a null check, and Dispose sets it back to null.
        /// </summary>
        private IArrowBase arrowPreset;
        /// <summary>
        /// Starts at Left, and the setter ignores equal values, so assigning Left before any other
        /// direction never reaches the preset.
        /// </summary>
        private ArrowDirections iconArrowDirection = ArrowDirections.Left;


        /// <summary>
        /// Arrow initialization with preset.
        /// </summary>
        public Arrow(string preset) : base(preset, null)
        {
            Initialize();
        }

        /// <summary>
        /// Plays animation.
        /// </summary>
        public void Play()
        {
            arrowPreset.ArrowIcon?.Play();
        }
        /// <summary>
        /// Stops animation.
        /// </summary>
        public void Stop()
        {
            arrowPreset.ArrowIcon?.Stop(FrameImageBox.EndActions.Cancel);
        }

        /// <summary>
        /// Arrow direction
        /// </summary>
        /// <remarks>
        /// Depending on the direction, the graphics images will be updated.
        /// </remarks>
        public ArrowDirections ArrowDirection
        {
            get => iconArrowDirection;
            set
            {
                // Repeating the current direction returns early and does not update the preset
                // again.
                if (iconArrowDirection == value) return;
                iconArrowDirection = value;
                UpdateIconArrowDirection();
            }
        }

        /// <summary>
        /// Enumeration of Arrow direction.
        /// </summary>
        public enum ArrowDirections
        {
            /// <summary> Pointing right. </summary>
            Right,
            /// <summary> Pointing Down. </summary>
            Down,
            /// <summary> Pointing left. </summary>
            Left,
            /// <summary> Pointing Up. </summary>
            Up
        }

        /// <summary> Dispose Arrow </summary>
        protected override void Dispose(DisposeTypes type)
        {
            // Dispose sets arrowPreset to null, so a second pass without this guard would call
            // Destroy on null.
            if (disposed)
            {
                return;
            }

            // The preset is destroyed only on explicit disposal; otherwise it is just released.
            if(type == DisposeTypes.Explicit)
            {
                // free managed resource
                arrowPreset.Destroy();
            }

            // Call the base class's dispose method.
            base.Dispose(type);

            arrowPreset = null;
        }

        /// <summary> Initialize Arrow component </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            var containerBase = this as Tizen.NUI.Container;

            var newArrowPreset = preset as IArrowBase;

            //Assign
            arrowPreset = newArrowPreset;
            var presetArrowIcon = arrowPreset.ArrowIcon;

            //Add icon
            if(presetArrowIcon != null)
            {
                containerBase.Add(presetArrowIcon);
            }

        }
        internal Color OverlayColor
        {
            // Reads null when the preset has no icon, and the setter then ignores the value.
            get => arrowPreset.ArrowIcon?.OverlayColor;
            set
            {
                FrameImageBox icon = arrowPreset.ArrowIcon;
                if (icon != null)
                {
                    icon.OverlayColor = value;
                }
            }
        }

        void Initialize()
        {

        }

        void UpdateIconArrowDirection()
        {
            // The preset receives the enum member name ("Right", "Down", "Left" or "Up"), so
            // renaming a member changes the string it gets.
            arrowPreset.UpdateArrowDirection(iconArrowDirection.ToString());
        }
    }
}
