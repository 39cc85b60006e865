/*
 * Media preset that keeps the layout MediaPresetBase builds unchanged; its own Initialize adds
 * nothing.
 */
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    internal class CMedia01 : MediaPresetBase
    {
        public CMedia01()
        {
            Initialize();
        }

        private void Initialize()
        {
        }
    }
}
