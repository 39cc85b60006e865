/*
 * Runs a notification screen that lists connected sources. The constructor binds XAML-generated
 * children to fields and attaches multiHDMILayout to the top area. Callers then add, update,
 * remove and stop loading source entries, and switch the bottom area between a button group and a
 * PC guide. Entries are kept in sources and matched by nSourceType.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using TextResource = Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
namespace Tizen.TV.Prism.Source
{
    public partial class ConnectedSourceNotificationScreen : RootLayout
    {

        public Layout topLayout;
        public Layout bottomLayout;
        private TextBox subtitle;

        private List<SourceLayout> sources = new List<SourceLayout>();
        private Component_L_FlexV_66676ED0 loadingLayout = new Component_L_FlexV_66676ED0();
        private Component_L_FlexV_61FF674E multiHDMILayout = new Component_L_FlexV_61FF674E();
        public Layout_1_3_L_FlexV_4A9B38CD buttonLayout = new Layout_1_3_L_FlexV_4A9B38CD();
        private Layout_1_3_L_FlexV_B7456B7B pcGuideLayout = new Layout_1_3_L_FlexV_B7456B7B();

        /// <summary>
        /// InitializeComponent must run first because Initialize reads the children it creates.
        /// InitializeAppLogic is virtual, so a derived screen's override runs after the fields are
        /// bound.
        /// </summary>
        public ConnectedSourceNotificationScreen(Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
        {
            InitializeComponent();
            Initialize();
            SetProperties();
            InitializeAppLogic();
            this.UpdateLayout();
        }


        /// <summary>
        /// Aliases generated children into topLayout, bottomLayout and subtitle, then blanks the
        /// subtitle and hides two generated children so the screen starts empty.
        /// </summary>
        private void Initialize()
        {
            FSLogger.Info("page initialize");
            topLayout = _componentL_FlexV_585FF5F3;
            subtitle = _componentC_TextBoxMultiLine_01_28AE3D99;
            bottomLayout = _layout13L_FlexV_5C3BC221;

            subtitle.Text = "";
            _componentL_FlexV_66676ED0?.Hide();
            _layout13L_FlexV_4A9B38CD?.Hide();
            sources?.Clear();

            topLayout?.Add(multiHDMILayout);
        }

        /// <summary>
        /// Empty hook for derived screens, called at the end of construction.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {

        }

        void SetProperties()
        {

        }


        /// <summary>
        /// ExitXaml runs only on explicit disposal. The Disposed check makes repeated calls do
        /// nothing.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (!Disposed)
            {
                if (type == DisposeTypes.Explicit)
                {
                    //Release your own managed resources here.
                    //You should release all of your own disposable objects here.
                    ExitXaml();
                }
                //You can release your own unmanaged resources here.
                //If type is Dispose.Explicit, you can also release your managed disposable objects here.
                base.Dispose(type);
            }
        }

        /// <summary>
        /// Adds two fixed entries with codes 13 and 14 and starts loading on the first only. They
        /// never enter sources, so DeleteSourceLayout and SetSourceLayout cannot find them.
        /// </summary>
        public void ShowMultiHDMILayout()
        {
            if (multiHDMILayout)
            {
                SourceLayout sourceLayout1 = new SourceLayout(13);
                sourceLayout1.setItem(13, "/usr/share/canalysis/Icon/Source/source_icon_ollehtv.png", "Olleh", 1);

                SourceLayout sourceLayout2 = new SourceLayout(14);
                sourceLayout2.setItem(14, "/usr/share/canalysis/Icon/Source/source_icon_skbroadband.png", "SK Broadband", 1);

                multiHDMILayout.AddSourceItem(sourceLayout1.baseLayout);
                sourceLayout1.showLoading();
                multiHDMILayout.AddSourceItem(sourceLayout2.baseLayout);
                subtitle.Text = "Olleh is successfully detected.\n Changing the source to Olleh��";
                topLayout.Add(multiHDMILayout);
            }
        }

        /// <summary>
        /// The PC guide is removed before the button group is added to bottomLayout.
        /// </summary>
        public void ShowButtons()
        {
            FSLogger.Info("ShowButtons();");
            HidePCGuide();
            if (buttonLayout)
            {
                FSLogger.Info("buttonLayout is not null ");
                bottomLayout.Add(buttonLayout);
            }
            buttonLayout.Show();
        }

        /// <summary>
        /// When subtitle fails its bool test, the text is skipped but UpdateLayout still runs.
        /// </summary>
        public void SetSubtitle(string str)
        {
            if (subtitle)
            {
                subtitle.Text = str;
            }
            UpdateLayout();
        }

        /// <summary>
        /// Sets the subtitle and the container's scanning title from text resources;
        /// HideLoadingStatus clears that title with an empty string.
        /// </summary>
        public void ShowLoadingStatus()
        {
            FSLogger.Info("Show Loading Status");
            SetSubtitle(TextResource.Resources.TV_SID_SOURCE_CAN_EASILY_CONTORL_DETECTED_DEVICES_SMART_REMOTE);
            multiHDMILayout?.SetLoadingTitle(TextResource.Resources.TV_SID_OOBE_CAJUL_REMOTE_SCANNING_DEVICE);
            UpdateLayout();
        }

        public void HideLoadingStatus()
        {
            multiHDMILayout?.SetLoadingTitle("");
            loadingLayout?.Hide();
            UpdateLayout();
            FSLogger.Info("HideLoadingStatus");
        }

        public void ShowPCGuide()
        {
            bottomLayout?.Add(pcGuideLayout);
            pcGuideLayout.Show();
            UpdateLayout();
            FSLogger.Info("ShowPCGuide");
        }

        /// <summary>
        /// Reverses ShowPCGuide: hides the guide, then detaches it from bottomLayout.
        /// </summary>
        public void HidePCGuide()
        {
            if(pcGuideLayout)
            {
                pcGuideLayout.Hide();
                bottomLayout?.Remove(pcGuideLayout);
            }

            FSLogger.Info("HidePCGuide");
        }

        /// <summary>
        /// The item is stored even when baseLayout is null; only an error is logged. A repeated
        /// nSourceType adds a second entry, and lookups by FindIndex then reach only the first.
        /// </summary>
        public void AddSourceLayout(SourceLayout item)
        {
            if (item.baseLayout == null)
                FSLogger.Error("item.baseLayout is null ;; ");

            sources?.Add(item);

            if (multiHDMILayout)
            {
                multiHDMILayout.AddSourceItem(item.baseLayout);
                item.showLoading();
            }
            UpdateLayout();
            FSLogger.Info("Add Source Item done");
        }

        public void HideButtonLayout()
        {
            buttonLayout?.Hide();
            FSLogger.Info("HideButtonLayout");
        }

        /// <summary>
        /// Matching is by nSourceType, not by reference. The view is hidden, not detached from
        /// multiHDMILayout. Example: codes [13, 14], deleting 14 gives i = 1 and leaves [13]; an
        /// unknown code returns with nothing changed.
        /// </summary>
        public void DeleteSourceLayout(SourceLayout item)
        {
            int i = sources.FindIndex(x => x.nSourceType == item.nSourceType);
            if (i == -1) return;

            sources[i].baseLayout?.Hide();
            sources.RemoveAt(i);
            UpdateLayout();
            FSLogger.Info("Delete Source Item done");
        }

        /// <summary>
        /// Entries with a null baseLayout are skipped.
        /// </summary>
        public void StopLoadingAllSourceLayout()
        {
            for (int i = 0; i < sources.Count; i++)
            {
                sources[i].baseLayout?.StopLoading();
            }
            UpdateLayout();
            FSLogger.Info("StopLoadingAllSourceLayout");
        }

        /// <summary>
        /// Rewrites the first entry with a matching nSourceType. With no match it logs and returns
        /// before UpdateLayout.
        /// </summary>
        public void SetSourceLayout(int nSourceType, string iconPath, string sourceName, int nDeviceType)
        {
            FSLogger.Info($"nSourceType : {nSourceType}, IconPath : {iconPath}, DeviceName : {sourceName}, nDeviceType : {nDeviceType}");

            int i = sources.FindIndex(x => x.nSourceType == nSourceType);
            if (i == -1)
            {
                FSLogger.Info("There is no Item");
                return;
            }
            sources[i].setItem(nSourceType, iconPath, sourceName, nDeviceType);
            UpdateLayout();
            FSLogger.Info("SetSourceLayout");
        }
    }
}
