/*
 * Narrows the wide progress bar preset to the bar alone. The base constructor's call to
 * CreateElements reaches the override here, which registers only a full-width ProgressBar at key
 * 1-1, so CurrentValue and TotalValue stay null. The constructor then sets the row's item gap to
 * zero.
 */
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ProgressBar Wide 02
    /// </summary>
    public class CProgressBarWide02 : CProgressBarWide01
    {
        /// <summary>
        /// CProgressBarWide02 Constructor
        /// </summary>
        public CProgressBarWide02()
        {
            Initialize();
        }

        internal override void CreateElements()
        {
            ProgressBar = new ProgressBar()
            {
                UnitSizeHeight = 1,
            };
            ProgressBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-1", ProgressBar, "ProgressBar");
        }

        private void Initialize()
        {
            RootLayout.LayoutParam.ItemGap = 0;
        }
    }
}
