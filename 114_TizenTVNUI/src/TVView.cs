using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TV's view extensions: the effects put on a view (kept per view, in the order applied).
    /// </summary>
    public static class TVView
    {
        private static readonly ConditionalWeakTable<View, List<object>> effects = new ConditionalWeakTable<View, List<object>>();

        public static void ApplyEffect(View view, object effect)
        {
            if (view == null || effect == null)
            {
                return;
            }
            List<object> list = effects.GetOrCreateValue(view);
            if (!list.Contains(effect))
            {
                list.Add(effect);
            }
        }

        public static void RemoveEffect(View view, object effect)
        {
            if (view != null && effects.TryGetValue(view, out List<object> list))
            {
                list.Remove(effect);
            }
        }

        /// <summary>
        /// The effects on a view.
        /// </summary>
        public static IReadOnlyList<object> GetEffects(View view)
        {
            return view != null && effects.TryGetValue(view, out List<object> list) ? list.ToArray() : new object[0];
        }
    }
}
