/*
 * Deprecated preset that adds nothing beyond the base root layout. Its SetComponentProperty
 * applies no properties, not even the base ones.
 */
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ButtonBasicText -> CButtonBasicText01
    /// </summary>
    [System.Obsolete("CButtonToggleText01 is deprecated, please use CButtonBasicText01 for that.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CButtonToggleText01 : ButtonBasicPreset
    {
        public CButtonToggleText01() : base() { }
        internal override void SetComponentProperty(Component component) { }
    }
}
