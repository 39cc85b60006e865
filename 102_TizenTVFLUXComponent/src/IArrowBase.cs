/*
 * Base preset for arrow icons. Its constructor builds ArrowIcon, a frame image box that fills its
 * parent with LoopCount 1, and then calls the virtual LoadResource and UpdateOverlayColor so that
 * subclasses set the image folder and the tint.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IArrowBase : PresetBase
    {
        internal FrameImageBox ArrowIcon = null;

        public IArrowBase() : base()
        {
            Initialize();
        }

        internal virtual void LoadResource()
        {

        }

        internal virtual void UpdateOverlayColor()
        {

        }

        internal virtual void UpdateArrowDirection(string direction)
        {

        }

        internal override void Destroy()
        {
            base.Destroy();
            DestroyUtility.DestroyView(ref ArrowIcon);
        }

        private void Initialize()
        {
            ArrowIcon = new FrameImageBox()
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                LoopCount = 1,
            };

            // These calls run after ArrowIcon is assigned but before any derived constructor body,
            // because they are made from the base constructor.
            LoadResource();
            UpdateOverlayColor();
        }
    }
}
