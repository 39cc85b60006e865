/*
 * Base preset for buttons. Its constructor adds a Frame layout at index "1" named "RootLayout",
 * and subclass constructors then hang their own "1-x" elements beneath it. Subclasses fill the
 * shared Label, Icon, Background and LayoutFlexH fields. ApplyCapsuleType turns a capsule type
 * into a unit radius, locks the component height to twice that radius, and hands the radius to the
 * virtual ApplyVisualSpecAsSize. Overrides of that method adjust padding before the base call sets
 * Background.UnitRadius.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    public class ButtonBasicPreset : PresetBase
    {
        internal const int UnitRadiusCapsule1 = 5;
        internal const int UnitRadiusCapsule2 = 4;
        internal const int UnitRadiusCapsule3 = 3;

        internal TextBox Label = null;
        internal ImageBox Icon = null;
        internal UIPlate Background = null;
        /// <summary>
        /// Set only by presets that lay out an icon and a label in a row; text-only presets leave
        /// it null.
        /// </summary>
        internal Layout LayoutFlexH = null; // a default FlexH-styled container [ui.icon], [ui.label]

        internal readonly int smallRadius = 1;
        internal int normalRadius = Tizen.TV.UIFW.UIConfig.UIConfig.UIRadius;
        internal int SmallRadiusThreshold = 6;

        public ButtonBasicPreset() : base()
        {
            // This Initialize is private, so it always runs here, before the derived constructor
            // runs its own private Initialize. The root "1" therefore exists before any child
            // index is added.
            Initialize();
        }

        internal override void Destroy()
        {
            // Drops this preset's references to its elements, then lets the base class run its own
            // teardown.
            Label = null;
            Icon = null;
            Background = null;
            LayoutFlexH = null;
            base.Destroy();
        }

        private void Initialize()
        {
            Layout bgLayout = new Layout(LayoutTypes.Frame);
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1", bgLayout, "RootLayout");
        }

        /// <summary>
        /// Background must already be set by a subclass, because the base constructor creates none.
        /// Example: Capsule2 gives radius 4, so UnitSizeHeight becomes 8 and stays locked. A radius
        /// of 0 leaves the component untouched.
        /// </summary>
        internal void ApplyCapsuleType(Component component, ButtonBase.CapsuleTypes capsuleType)
        {
            int unitRadiusOvverride = RadiusUnitSize(capsuleType);
            if (unitRadiusOvverride > 0)
            {
                component.UnitSizeHeight = unitRadiusOvverride * 2;
                component.IsUnitSizeHeightLocked = true;

                // A plain rectangle cannot show a radius, so it is switched to a rounded one;
                // other plate types are kept.
                if (Background.PlateType == "Rect")
                {
                    Background.PlateType = "RoundRect";
                }
                ApplyVisualSpecAsSize(unitRadiusOvverride);
            }
        }

        internal virtual void ApplyVisualSpecAsSize(int unitRadius)
        {
            Background.UnitRadius = unitRadius;
        }

        /// <summary>
        /// Any capsule type without a case, including any that are not listed, yields 0, which
        /// ApplyCapsuleType treats as "no override".
        /// </summary>
        internal int RadiusUnitSize(ButtonBase.CapsuleTypes capsuleType)
        {
            int unitRadius = 0;
            switch (capsuleType)
            {
                case ButtonBase.CapsuleTypes.Capsule1:
                    unitRadius = UnitRadiusCapsule1; break;
                case ButtonBase.CapsuleTypes.Capsule2:
                    unitRadius = UnitRadiusCapsule2; break;
                case ButtonBase.CapsuleTypes.Capsule3:
                    unitRadius = UnitRadiusCapsule3; break;
            }
            return unitRadius;
        }
    }

}
