/*
 * Adjusts a PListH01 list after construction by switching subtitles to PushKeep and turning
 * looping on. MouseArrowEnabled is forced to false even in Mouse pointing mode, overriding what
 * PListH01 set.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PList Horizontal 03
    /// Background Theme
    /// </summary>
    internal class PListH03 : PListH01
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PListH03()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (List != null)
            {
                List.SubtitleMotionType = "PushKeep";
                List.LoopEnabled = true;
            }
            MouseArrowEnabled = false;
        }
    }
}
