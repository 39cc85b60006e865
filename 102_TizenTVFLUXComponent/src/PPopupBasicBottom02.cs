using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Application;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// common popup preset. (basic popup style, not title)
    /// </summary>
    public class PPopupBasicBottom02 : PPopupBasicBottom01
    {
        /// <summary>
        /// PPopupBasicBottom02 constructor
        /// </summary>
        public PPopupBasicBottom02()
        {
            // Runs after the base constructor has built the full tree, so Title already exists.
            Initialize();
        }

        void Initialize()
        {
            // Hides the title; it still takes part in the layout tree.
            Title?.Hide();
        }
    }
}
