/*
 * Describes plate backgrounds: shadow visibility per state, color preset names, and a plate type
 * that selects a native or vector plate shape. The basic state shows only the inner shadow, and
 * unless pointing mode is Apart, the focused state swaps it for both outer shadows. The three
 * subclasses only set PlateType.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class UIPlatePreset : PresetBase
    {
        internal string PlateType { get; set; } = "Rect";
        internal bool ShaderRoundCorner = false;
        internal string PlaneColorPreset = "CP_Plane220";
        internal string StrokeColorPreset = "CP_Internal_UIPlateStroke";
        internal string Shadow1ColorChip = "CC_Basic230";
        internal string Shadow2ColorChip = "CC_Basic220";

        public UIPlatePreset()
        {
            ComponentState[StateUtility.Basic].SetPropertyValue("Shadow1Visible", false);
            ComponentState[StateUtility.Basic].SetPropertyValue("Shadow2Visible", false);
            ComponentState[StateUtility.Basic].SetPropertyValue("InnerShadowVisible", true);
            // When pointing mode is Apart, the focused state gets none of these overrides.
            if (UIConfig.SupportPointingMode != UIConfig.PointingMode.Apart)
            {
                ComponentState[StateUtility.Focused].SetPropertyValue("Shadow1Visible", true);
                ComponentState[StateUtility.Focused].SetPropertyValue("Shadow2Visible", true);
                ComponentState[StateUtility.Focused].SetPropertyValue("InnerShadowVisible", false);
            }
        }

        /// <summary>
        /// nativeShape true yields PlateNative and false yields PlateVector, both built for
        /// plateType.
        /// </summary>
        internal PlateShape CreatePlateShape(string plateType, bool nativeShape = false)
        {
            if (nativeShape)
            {
                return new PlateNative(plateType);
            }

            return new PlateVector(plateType);
        }

        /// <summary>
        /// Builds a new shape on every read: native for Rect or when ShaderRoundCorner is set,
        /// vector otherwise; for example, Round with ShaderRoundCorner false gives PlateVector.
        /// </summary>
        internal PlateShape GetPlate
        {
            get => CreatePlateShape(PlateType, (PlateType == "Rect" |  ShaderRoundCorner));
        }
    }

    internal class UIPlateRect : UIPlatePreset
    {
        internal UIPlateRect()
        {
            PlateType = "Rect";
        }
    }

    internal class UIPlateRound : UIPlatePreset
    {
        internal UIPlateRound()
        {
            PlateType = "Round";
        }
    }

    internal class UIPlateRoundRect : UIPlatePreset
    {
        internal UIPlateRoundRect()
        {
            PlateType = "RoundRect";
        }
    }
}
