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
            // Names the ViewPlugin page (140) uses.
            Live = Behind, BlurImage = Overall,
        }

        public enum BlurViewStyle
        {
            PRI_D20,
            BackgroundDark,
            // Names the ViewPlugin page (140) uses.
            CARD_DARK = BackgroundDark, DarkStyle2 = BackgroundDark,
        }

        public BlurView(BlurViewType type, BlurViewStyle style)
        {
            Type = type;
            Style = style;
        }

        public BlurViewType Type { get; private set; }

        /// <summary>The type under the name the ViewPlugin page (140) sets it by.</summary>
        public BlurViewType BlurType { get => Type; set => Type = value; }

        /// <summary>The dim colour laid over the blur where the blur is not drawn.</summary>
        public Tizen.NUI.Color AlternativeDimColor { get; set; }

        /// <summary>A live blur follows what lies under it; otherwise the capture taken at activation is kept.</summary>
        public bool Live { get; private set; }

        public bool Paused { get; private set; }

        /// <summary>True once the stored capture is shown in place of a running blur.</summary>
        public bool ShowingStoredCapture { get; private set; }

        public BlurViewStyle Style { get; }

        public string AlphaMaskUrl { get; set; }

        public bool Activated { get; private set; }

        public void Activate()
        {
            Activated = true;
        }

        public void Activate(bool live)
        {
            Live = live;
            Activate();
        }

        public void Pause()
        {
            Paused = true;
        }

        public void Resume()
        {
            Paused = false;
            ShowingStoredCapture = false;
        }

        public void ShowStoredCapture()
        {
            ShowingStoredCapture = true;
        }

        public void Deactivate()
        {
            Activated = false;
        }
    }
}
