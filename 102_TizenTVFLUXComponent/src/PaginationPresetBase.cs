/*
 * Base pagination preset: it builds a non-rearranging horizontal root "1" and keeps created steps
 * in Steps, in creation order. Subclasses supply step visuals through CreateImage and state
 * changes through SetFocused, SetNormal and SetChecked, which do nothing here.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Base class for pagination preset
    /// </summary>
    public class PaginationPresetBase : PresetBase
    {
        internal Layout RootLayout;
        internal List<Component> Steps = new List<Component>();
        /// <summary>
        /// PaginationPresetBase constructor
        /// </summary>
        public PaginationPresetBase()
        {
            Initialize();
        }

        public string PaginationResourceURL { get; set; }

        internal virtual void CreateImage(int index)
        {
        }

        internal override void Destroy()
        {
            base.Destroy();
            // Base cleanup runs first, then the step views are destroyed and the root reference
            // dropped.
            DestroyUtility.DestroyViewList(ref Steps);
            RootLayout = null;
        }

        internal Component CreateStep()
        {
            // The current count becomes the new step's index, so the first step gets 0. An
            // override must append one step; otherwise Last returns an older step, or throws on an
            // empty list.
            CreateImage(Steps.Count);
            return Steps.Last();
        }

        internal virtual void SetFocused(Component step)
        {
        }
        internal virtual void SetNormal(Component step)
        {
        }

        internal virtual void SetChecked(Component step)
        {
        }

        void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.FlexH);
            RootLayout.LayoutParam.ItemGap = 0;
            RootLayout.LayoutParam.Align = Aligns.Center;
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            AddToElementTree("1", RootLayout, "RootLayout");
        }
    }
}
