/*
 * Extends the vertical scroll view preset with fixed scrolling and an extra vertical layout for
 * animated content. Construction runs ScrollViewPresetBase first, then CScrollViewV01's setup,
 * then Initialize here, which adds AnimatableLayout at key 1-1-1-1-1.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CScrollViewV02
    /// Up and down navigation isn't available between scroll contents.(ex) security app)
    /// </summary>
    internal class CScrollViewV02 : CScrollViewV01
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CScrollViewV02()
        {
            Initialize();
        }


        /// <summary>
        /// The base settings are applied first. Only a ScrollView also gets FixedScrollEnabled; any
        /// other component receives the base settings alone.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            if (component is ScrollView scrollview)
            {
                scrollview.FixedScrollEnabled = true;
            }
        }

        private void Initialize()
        {
            // Animatable Layout for applying animation
            AnimatableLayout = new Layout(LayoutTypes.FlexV);
            AnimatableLayout.LayoutParam.ItemGap = 0;
            AnimatableLayout.LayoutParam.Align = Aligns.TopLeft;
            AnimatableLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // Wrap height lets the layout grow with its children while it matches the parent's
            // width.
            AnimatableLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            AddToElementTree("1-1-1-1-1", AnimatableLayout, "AnimatableScrollLayout");
        }
    }
}
