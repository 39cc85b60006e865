/*
 * Adjusts a PListH01 list after its constructor has built it. It enables FixedFocusScrollEnabled,
 * switches long press to Type02 motion, and changes the subtitle motion from None to PushKeep. The
 * null check skips all three if List was not created.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PList Horizontal 02
    /// Language selector, device selector (Fix focus state)
    /// </summary>
    internal class PListH02 : PListH01
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PListH02()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (List != null)
            {
                List.FixedFocusScrollEnabled = true;

                List.LongPressMotionType = Component.LongPressMotionTypes.Type02;
                List.SubtitleMotionType = "PushKeep";
            }
        }
    }
}
