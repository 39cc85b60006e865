/*
 * Shows a live-TV default-channel preview tile with the channel name as centred text inside the
 * tile's "AdditionalInfo2" element. Create sets the view size to 20x26 units before the base
 * creation, builds the text box and fills it through UpdateView, and Update repeats the base
 * update followed by the same UpdateView. Focus moves to the text box before the base focus
 * handling and leaves it after the base unfocus handling. Destroy disposes the text box before the
 * base teardown.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    class VPHomeLiveTVDefaultChView : VPHomeImageTileBottom06
    {
        /// <summary>
        /// Passed as the class id by Alloc, so every instance Alloc creates reports this id.
        /// </summary>
        public static readonly string CLASS_ID = "LiveTVDefaultChPreview";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display default channel in LiveTV. LiveTVDefaultChPreview is the Subclass of IconPreview.\n" +
            "@Required Item : focused_icon, unfocused_icon\n" +
            "@Optional Item : title, subtitle\n" +
            "@Extension : channel_name";


        protected string channelName;

        /// <summary>
        /// Fixed size in units, assigned to ViewSize in Create and copied to MyFluxView on every
        /// UpdateView.
        /// </summary>
        private UnitSize channelIconSize = new UnitSize(20, 26);
        private TextBox channelTextBox = null;

        public VPHomeLiveTVDefaultChView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC();
        }

        public new static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);
            return new VPHomeLiveTVDefaultChView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {

            FSLogger.DebugC("Create: {0} - {1}", ClassID, InstanceID);

            // Assigned before base.Create runs, so ViewSize already holds 20x26 during the base
            // creation.
            ViewSize = channelIconSize;

            base.Create(myView, entity);

            // A 12x5 unit single-line box whose pivot and parent origin are both centre, so it
            // sits in the middle of whatever element it is added to.
            channelTextBox = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = new UnitSize(12, 5),
                ThemeTextColorPreset = "CP_Info190",
                PointSize = Constant.T24,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
            };
            // Touch and tap input are turned off on the text box.
            channelTextBox.InputEnabler["Touch"] = false;
            channelTextBox.InputEnabler["Tap"] = false;

            (imageTile.GetElement("AdditionalInfo2") as ImageTileBasic)?.Add(channelTextBox);

            // Runs after the text box exists because UpdateView writes its Text. If
            // "AdditionalInfo2" is missing or not an ImageTileBasic, the null-conditional Add is
            // skipped and the box is updated without being attached.
            UpdateView(entity);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy {0} - {1}", ClassID, InstanceID);
            // The field is cleared here, so UpdateView and the focus handlers must not run after
            // Destroy.
            EraseUtil.DisposeAndErase(ref channelTextBox);
            base.Destroy();
        }

        private void UpdateView(Entity entity)
        {
            UIData uiData = GetUIData(entity);
            HomeExtension extension = GetHomeExtension(uiData);

            // ViewSize is reapplied on every update, not only at creation.
            MyFluxView.UnitSize = ViewSize;

            // A missing extension or channel_name yields an empty string, so an update without a
            // name clears the previous text instead of keeping it.
            channelName = extension?.channel_name ?? string.Empty;
            channelTextBox.Text = channelName;

            // Raises the text above its sibling views before the tile layout is refreshed.
            channelTextBox.RaiseToTop();

            imageTile.UpdateLayout();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            channelTextBox.SetFocus();
            base.OnFocused(notifyEvent);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            base.OnUnfocused(selected, notifyEvent);
            channelTextBox.KillFocus();
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update {0} - {1}", ClassID, InstanceID);
            // The base update runs first and UpdateView then rewrites the size and channel text on
            // top of it.
            base.Update(entity);
            UpdateView(entity);
        }

        public override string Doxygen() => DOXYGEN;
    }
}
