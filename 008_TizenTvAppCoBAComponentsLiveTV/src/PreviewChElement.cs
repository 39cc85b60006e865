using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Renders a preview-channel tile from data its component owns. The same object is shared, so
    /// changes made by the component show on the next Update.
    /// </summary>
    class PreviewChElement : Element
    {
        private UIDataPreviewCh PreviewChData = null;

        public PreviewChElement(Entity parent, UIDataPreviewCh data) : base(parent)
        {
            PreviewChData = data;
        }

        //
        // Description:
        //  - Do not get data in here because this function should be called quickly.
        //    Calling this function multiple times is a normal case. Any operation that has high cost for performance will degrade response time to user input.
        //    Get the data in constructor function of its component.
        //
        public override void Update()
        {
            if (Parent is CompPreviewChLiveTV)
            {
                CompPreviewChLiveTV parentComp = Parent as CompPreviewChLiveTV;
                if (parentComp.HasProgressBar())
                {
                    // Clamps the progress position to display_until. If the current time stamp is
                    // 1200 and display_until is "1000", display_current becomes "1000". Only
                    // LiveTV preview components with a progress bar do this. A missing or
                    // non-numeric display_until counts as 0, as in the component.
                    Int32.TryParse(PreviewChData.extension.display_until, global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture, out int displayUntil);
                    PreviewChData.extension.display_current = Math.Min(LiveTVUtil.GetCurrentTimeStamp(), displayUntil).ToString();
                }
            }
            UIJson = ResourcePreviewCh.GeneratePreviewCh(PreviewChData);
        }
    }
}
