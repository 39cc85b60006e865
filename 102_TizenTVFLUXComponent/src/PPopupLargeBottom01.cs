/*
 * Enlarges the bottom-button popup preset. PPopupBasicBottom01's constructor runs first, so this
 * class's private Initialize reshapes elements that already exist and skips any that are null.
 * SetComponentProperty applies the same limits as the root (121–161 wide, 97–109 high) to any
 * component passed in, after the base settings.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component{
    public class PPopupLargeBottom01 : PPopupBasicBottom01{
        /// <summary>
        /// Creates an instance of popup.
        /// </summary>
        public PPopupLargeBottom01(){
            Initialize();
        }

        internal override void SetComponentProperty(Component component)
        {
            // Base settings are applied first so these sizes replace any it set; the default is
            // 161 × 97.
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 161;
            component.UnitSizeHeight = 97;
            component.MinimumUnitSize = new UnitSize(121, 97);
            component.MaximumUnitSize = new UnitSize(161, 109);
        }

        private void Initialize(){
            var rootview = GetElement("RootLayout") as Layout;
            if (rootview != null){
                // The root may range 121–161 wide and 97–109 high, matching SetComponentProperty,
                // and it fills the parent's width.
                rootview.MinimumUnitSize = new UnitSize(121, 97);
                rootview.MaximumUnitSize = new UnitSize(161, 109);
                rootview.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                rootview.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            }

            if (Title != null){
                // A content width of 149 leaves 161 − 149 = 12 units of the full root width.
                Title.UnitSizeWidth = 149;
                Title.UnitSizeHeight = 9;
            }

            if (Message != null){
                Message.UnitSizeWidth = 149;
                Message.UnitSizeHeight = 18;
                Message.MinimumUnitSize = new UnitSize(109, 18);
                Message.MaximumUnitSize = new UnitSize(149, 36);
            }

            if (Custom != null){
                // The custom area may collapse to zero height or grow to 73, and it shares height
                // with its siblings.
                Custom.UnitSizeHeight = 41;
                Custom.MinimumUnitSize = new UnitSize(109, 0);
                Custom.MaximumUnitSize = new UnitSize(149, 73);
                Custom.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            }

            if (ButtonLayout != null){
                ButtonLayout.UnitSizeWidth = 149;
                ButtonLayout.UnitSizeHeight = 10;
            }
        }

    }
}
