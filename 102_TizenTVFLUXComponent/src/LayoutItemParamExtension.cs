using System.Runtime.CompilerServices;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Gives every FluxView that is no component (a video canvas or image view placed in a
    /// layout) the LayoutParam its layout sizes it by; a component's own LayoutParam hides this one.
    /// </summary>
    public static class LayoutItemParamExtension
    {
        private static readonly ConditionalWeakTable<FluxView, LayoutItemParam> viewParams = new ConditionalWeakTable<FluxView, LayoutItemParam>();

        extension(FluxView view)
        {
            /// <summary>
            /// Null until set.
            /// </summary>
            public LayoutItemParam LayoutParam
            {
                get => viewParams.TryGetValue(view, out LayoutItemParam param) ? param : null;
                set => viewParams.AddOrUpdate(view, value);
            }
        }
    }
}
