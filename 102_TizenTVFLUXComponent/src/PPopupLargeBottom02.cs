/*
 * Same large bottom popup as PPopupLargeBottom01 but without a title: once both base constructors
 * finish, Initialize hides Title if there is one.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class PPopupLargeBottom02 : PPopupLargeBottom01
    {
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupLargeBottom02()
        {
            Initialize();
        }
        private void Initialize()
        {
            Title?.Hide();
        }
    }
}
