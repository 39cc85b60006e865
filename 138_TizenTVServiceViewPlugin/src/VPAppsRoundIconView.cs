/*
 * Home icon view that uses the base icon view's setup and then switches it to a round look. After
 * base.Create it sets the round shape and, if the "AdditionalInfo2" element is an ImageTileBasic
 * with a UIPlate child, gives that plate the "RoundRect" type.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPAppsRoundIconView : VPAppsIconView
    {
        public static readonly string CLASS_ID = "AppsRoundPreview";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display RoundIconView in Home.";

        public VPAppsRoundIconView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC();
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPAppsRoundIconView(parent, CLASS_ID, instanceId);
        }
        
        public override string Doxygen()
        {
            return DOXYGEN;
        }
        
        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);

            Shape = ShapeManager.Shape.Round;

            // Both type checks must pass; if either element is missing or of another type, the
            // plate keeps its default type.
            if (imageTile.GetElement("AdditionalInfo2") is ImageTileBasic item)
            {
                if (item.GetElement("UIPlate") is UIPlate uiplate)
                {
                    uiplate.PlateType = "RoundRect";
                }                
            }
        }
    }
}
