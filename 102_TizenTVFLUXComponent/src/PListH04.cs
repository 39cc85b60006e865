using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PList Horizontal 04
    /// Background Image (Fix focus state with loop)
    /// </summary>
    internal class PListH04 : PListH02
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PListH04()
        {
            // Adds looping on top of the PListH02 fixed-focus settings.
            Initialize();
        }

        private void Initialize()
        {
            if (List != null)
            {
                List.LoopEnabled = true;
            }
            // As with any looping list, mouse arrows are turned off regardless of pointing mode.
            MouseArrowEnabled = false;
        }
    }
}
