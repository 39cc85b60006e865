namespace Tizen.TV.FLUX
{
    /// <summary>
    /// A view that blurs what lies under it (Behind) or the whole screen (Overall), shaped by an
    /// alpha mask; the blur runs between Activate and Deactivate.
    /// </summary>
    public class BlurView : FluxView
    {
        public enum BlurViewType
        {
            Overall,
            Behind,
        }

        public enum BlurViewStyle
        {
            PRI_D20,
            BackgroundDark,
        }

        public BlurView(BlurViewType type, BlurViewStyle style)
        {
            Type = type;
            Style = style;
        }

        public BlurViewType Type { get; }

        public BlurViewStyle Style { get; }

        public string AlphaMaskUrl { get; set; }

        public bool Activated { get; private set; }

        public void Activate()
        {
            Activated = true;
        }

        public void Deactivate()
        {
            Activated = false;
        }
    }
}
