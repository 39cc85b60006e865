/*
 * Each class fills the inherited ColorPresetSet table in its constructor, mapping widget states
 * (normal, selected or disabled, each optionally focused and checked) to named color keys. In
 * every class but FSColorPresetSystemIcon, each checked state gets the same key as its unchecked
 * counterpart, so the checked flag never changes the result. In FSColorPresetInfo330, 430, 530 and
 * FSIconOverlayColor, Normal and Disabled without focus share one key, while Selected and every
 * focused state share another. FSColorPresetInfo1100 gives disabled states their own keys, and
 * FSColorPresetSystemIcon takes its unfocused keys from the caller.
 */
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Uses only two keys. CC_Eden_Info_330 covers Normal, Disabled and their checked forms, and
    /// CC_Eden_Info_3100 covers every selected or focused state, so a disabled item that gains
    /// focus switches to the second key just as a normal one does.
    /// </summary>
    public class FSColorPresetInfo330 : ColorPreset
    {
        public FSColorPresetInfo330()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_3100";
        }
    }

    /// <summary>
    /// Has the same state-to-key layout as FSColorPresetInfo330, using CC_Eden_Info_430 and
    /// CC_Eden_Info_4100; the two classes differ only in the key strings.
    /// </summary>
    public class FSColorPresetInfo430 : ColorPreset
    {
        public FSColorPresetInfo430()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_4100";
        }
    }

    /// <summary>
    /// Again follows the FSColorPresetInfo330 layout, using CC_Eden_Info_530 and CC_Eden_Info_5100.
    /// </summary>
    public class FSColorPresetInfo530 : ColorPreset
    {
        public FSColorPresetInfo530()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_5100";
        }
    }

    /// <summary>
    /// Uses four keys instead of two: CC_Basic1100 for Normal, CC_Basic2100 for selected or focused
    /// non-disabled states, and separate keys for Disabled (CC_Basic120) and DisabledFocused
    /// (CC_Basic240), so disabled states never share a key with enabled ones, focused or not.
    /// </summary>
    public class FSColorPresetInfo1100 : ColorPreset
    {
        public FSColorPresetInfo1100()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Basic1100";
            ColorPresetSet[StateUtility.Selected] = "CC_Basic2100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic240";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic2100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic240";
        }
    }


    /// <summary>
    /// Follows the two-key layout of FSColorPresetInfo330 with CC_Basic1100 and CC_Basic2100, so,
    /// unlike FSColorPresetInfo1100, disabled states reuse the normal and focused keys.
    /// </summary>
    public class FSIconOverlayColor : ColorPreset
    {
        public FSIconOverlayColor()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Basic1100";
            ColorPresetSet[StateUtility.Selected] = "CC_Basic2100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic1100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic2100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic2100";
        }
    }

    public class FSColorPresetSystemIcon : ColorPreset
    {
        /// <summary>
        /// Only six states are assigned, and the checked states are never set here, so they keep
        /// whatever the ColorPreset base holds for them.
        /// </summary>
        public FSColorPresetSystemIcon(string normal, string selected, string disabled)
        {
            // A null or empty argument skips the assignment instead of storing an empty key,
            // leaving that state as the base left it; for example, passing ("CC_Basic1100", null,
            // "") sets only Normal.
            if(string.IsNullOrEmpty(normal) == false) {
                ColorPresetSet[StateUtility.Normal] = normal;
            }
            if(string.IsNullOrEmpty(selected) == false) {
                ColorPresetSet[StateUtility.Selected] = selected;
            }
            if(string.IsNullOrEmpty(disabled) == false) {
                ColorPresetSet[StateUtility.Disabled] = disabled;
            }
            // The focused keys are fixed whatever the arguments: focused normal and selected
            // states share CC_Basic2100, and DisabledFocused uses CC_Basic230.
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic2100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic230";
        }
    }

}
