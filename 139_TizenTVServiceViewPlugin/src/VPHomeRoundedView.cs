/*
 * Shows a rounded card that fills the plugin view, sized from the item's unfocused icon. Create
 * runs the base creation, turns off the focus line, builds the card with the
 * "HomeRoundedViewPreset" preset, adds it to the view and then calls UpdateView, which Update also
 * calls after the base update. UpdateView resolves the icon paths, runs the size calculation on
 * the unfocused path, applies viewSize to both the view and the card, and dims the card on
 * signage. HomeRoundedViewPreset is an empty CardPresetBase subclass that GetPresetInfo reports
 * under the same name.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeRoundedView : VPFlexibleViewBase
    {
        public static readonly string CLASS_ID = "VPHomeRoundedView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display RoundedView in EdneView\n" +
            "@Required Item : focused_icon. Unfosuced_icon\n";

        /// <summary>
        /// Created in Create and disposed in Destroy, so UpdateView is valid only between them.
        /// </summary>
        protected RoundedCard roundCard = null;
        /// <summary>
        /// Local icon paths, both overwritten by GetLocalPath on every UpdateView.
        /// </summary>
        protected string unfocusedIcon = null;
        protected string focusedIcon = null;

        public VPHomeRoundedView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC();
        }

        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);

            // Set after base.Create, so it overrides any focus line the base chose.
            FocusLine = ViewPluginBase.FocusLineEffect.NONE;
            roundCard = new RoundedCard("HomeRoundedViewPreset", true, RoundedCard.ScaleType.Equal);
            // The card fills its parent, and UpdateView also sets its UnitSize to viewSize.
            roundCard.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            roundCard.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;

            roundCard.InputEnabler["Touch"] = false;
            roundCard.InputEnabler["Tap"] = false;

            roundCard.UpdateLayout();
            myView.Add(roundCard);

            UpdateView(entity);
        }

        public new static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);

            return new VPHomeRoundedView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// The preset name must match the string passed to the RoundedCard constructor in Create.
        /// </summary>
        public override void GetPresetInfo(out string preset, out global::System.Type presetType)
        {
            preset = "HomeRoundedViewPreset";
            presetType = typeof(HomeRoundedViewPreset);
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused {0} - {1}", ClassID, InstanceID);

            base.OnFocused(notifyEvent);
        }

        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        private void UpdateView(Entity entity)
        {
            UIData uiData = GetUIData(entity);

            rmInstance.GetLocalPath(entity, uiData.focused_icon, uiData.unfocused_icon, out focusedIcon, out unfocusedIcon);
            // Only the unfocused path is passed to the size calculation, and viewSize is read
            // right after it.
            CalculateImageSize(unfocusedIcon);

            MyFluxView.UnitSize = viewSize;

            roundCard.UnitSize = viewSize;

            // On signage, a dim value of true gives opacity 0.4, while false, null or a missing
            // extension gives 1. Off signage the opacity is not touched here.
            if (FSSystemProperty.IsSignage)
            {
                HomeExtension extension = GetHomeExtension(uiData);
                roundCard.Opacity = extension?.dim == true ? 0.4f : 1f;
            }

            roundCard.UpdateLayout();
        }

        public override void Destroy()
        {
            // The card is disposed and its field cleared before the base teardown.
            EraseUtil.DisposeAndEraseComponent(ref roundCard);
            base.Destroy();
        }

        public override string Doxygen() => DOXYGEN;
    }

    class HomeRoundedViewPreset : CardPresetBase
    {
        public HomeRoundedViewPreset():base()
        {

        }
    }
}
