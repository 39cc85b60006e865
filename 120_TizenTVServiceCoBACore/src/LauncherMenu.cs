/*
 * Menu items for launcher tiles: one moves the tile, the other removes it after a confirmation
 * popup. Both go through the CoBA 1 APIs (BPIFactory, AppListManager) or the CoBA 2 ones
 * (BPIFactory2, LauncherListManager), as CoBAVersionManager selects. Remove first sorts the tile
 * into web app, TV Plus or source and works out a display title. It then shows a popup whose
 * buttons call OnOk and OnCancel, plus OnDisable for TV Plus only. OnDisable saves a flag in Vdb,
 * and once that flag is set, choosing Remove on TV Plus shows a restoring toast instead of the
 * popup.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.Hybridcast.TVPlus;
using Tizen.TV.Broadcast.Hybridcast;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class LauncherMenuMove : MenuItem
    {
        private Component component = null;
        public LauncherMenuMove(Component comp)
        {
            component = comp;
            VoiceType = VoiceMenuType.Move;
        }

        public override void Update()
        {
            // The title is read from resources each time Update runs.
            Title = ResourceBaseComponent.Text(ResourceBaseComponent.TextType.MenuMove);
        }
        public override void OnSelected()
        {
			if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
			{
				// CoBA 1 moves the tile by its node, CoBA 2 by the component itself.
				BPIFactory.GetInstance().RequestMove(component.Node, false);
			}
			else
			{
				Tizen.TV.Service.CoBA2.BPI.BPIFactory2.GetInstance().RequestMove(component, false);
			}


            // The base handler runs after the move request has been made.
            base.OnSelected();
        }
    }

    internal class LauncherMenuRemove : MenuItem
    {
        /* To disable TV Plus (Hybridcast TV-Plus) , VDB must be used */
        private const string VDB_TVPLUS_DISABLED = "TVPlusDisabled";
        /// <summary>
        /// This value is written to Vdb when TV Plus is disabled, and CheckExceptionCase compares
        /// against it exactly.
        /// </summary>
        private const string TVPLUS_DISABLED = "1";

        /// <summary>
        /// The mode name given by AttachMenu; only CoBA 2 removal uses it.
        /// </summary>
        private string launcherType;

        private Component component = null;
        /// <summary>
        /// Title for the popup, filled by SetRemoveTitle before each popup; it can be null.
        /// </summary>
        private string removeTitle = null;



        public LauncherMenuRemove(Component comp, string launcherType)
        {
            component = comp;
            VoiceType = VoiceMenuType.Remove;
            this.launcherType = launcherType;
		}

        /// <summary>
        /// Runs from the Remove button: both logs are sent while the component is still listed,
        /// then it is removed and a toast is shown.
        /// </summary>
        protected void OnOk()
        {
            // send certification log
            KPIManager.SendDeleteLauncher(component);
            // send KPI log
            Dictionary<string, string> logKpi = new Dictionary<string, string>();
            logKpi.Add("ComponentID", component.ID);
            Singleton<ServiceManager>.GetInstance().InvokeService("removed_by_user", logKpi);


            
            if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
            {
                // remove component
                AppListManager.GetInstance().RemoveComponent(component.ID);
            }
            else
            {
                Singleton<LauncherListManager>.GetInstance().Remove(launcherType, component.ID);
            }

            FSLogger.Debug("%s RemoveComponent Done", component.ID);

            // toast popup
            ToastPopup toastPopup = new ToastPopup(ResourceBaseComponent.ToastPopupMessage(ResourceBaseComponent.MessageType.RemoveTile));
            toastPopup.Show();
        }

        protected void OnCancel() { }

        /// <summary>
        /// Runs from the Disable button, which only the TV Plus popup has.
        /// </summary>
        protected void OnDisable()
        {
            // set TV-Plus to disabled-mode
            ITVPlus TVPlusApi = HybridcastAPIFactory.GetTVPlusAPI();
            // Without the TV Plus API nothing else happens, and the tile stays.
            if (TVPlusApi == null)
            {
                FSLogger.Error("HybridcastAPIFactory.GetTVPlusAPI() returned NULL");
                return;
            }

            // Only when TV Plus is really turned off are the flag saved, the KPI sent and the tile
            // removed; on failure everything stays as it was.
            if (TVPlusApi.SetTVPlusOnOff(false))
            {
                // Save the status for restore to tv-plus into VDB
                Singleton<Vdb>.GetInstance().SetCustomKey(VDB_TVPLUS_DISABLED, TVPLUS_DISABLED);
                // send KPI log
                KPIManager.SendDisableTVPlus(component);
                // remove TV-Plus icon from the launcher
                if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
                {
                    // remove component
                    AppListManager.GetInstance().RemoveComponent(component.ID);
                }
                else
                {
                    Singleton<LauncherListManager>.GetInstance().Remove(launcherType, component.ID);
                }
                FSLogger.Debug("%s RemoveComponent Done", component.ID);

                // toast popup
                ToastPopup toastPopup = new ToastPopup(ResourceBaseComponent.ToastPopupMessage(ResourceBaseComponent.MessageType.DisableTile));
                toastPopup.Show();
            }
            else
            {
                FSLogger.Error("Failed to SetTVPlusOnOff");
            }
        }

        public override void OnSelected()
        {
            // Order: sort the tile, check the TV Plus restoring case, then resolve the title and
            // show the popup; the base handler runs in every case.
            ResourceBaseComponent.AppType type = ComponentAppType();
            if (!CheckExceptionCase(type))
            {
                SetRemoveTitle(type);
                ShowRemoveTilePopup(type);
            }
            base.OnSelected();
        }

        public override void Update()
        {
            Title = ResourceBaseComponent.Text(ResourceBaseComponent.TextType.MenuRemove);
        }

        private ResourceBaseComponent.AppType ComponentAppType()
        {
            // The class id is checked first, so a web app whose instance id is "TVPLUS" is still a
            // web app; the TV Plus match ignores case under invariant culture.
            if (component.ClassID == CompWebApp.CLASS_ID)
            {
                return ResourceBaseComponent.AppType.FSWebApp;
            }
            else if (string.Compare(component.InstanceID, "TVPLUS", global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                return ResourceBaseComponent.AppType.TvPlus;
            } else
                return ResourceBaseComponent.AppType.Source;
        }

        private void SetRemoveTitle(ResourceBaseComponent.AppType type)
        {
            if (type == ResourceBaseComponent.AppType.FSWebApp)
            {
                // The instance id is the fallback title; a non-blank "title" in the preview JSON
                // replaces it, and a parse failure returns with the instance id kept.
                removeTitle = component.InstanceID;

                PreviewManager pm = new PreviewManager();
                String preview = pm.Data(removeTitle);
                if (preview != null)
                {
                    JObject data = null;
                    try
                    {
                        data = JObject.Parse(preview);
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                        return;
                    }

                    // get web title from preview data
                    string[] titles = { "title" };
                    // The keys are tried in order and a later non-blank value wins; the list holds
                    // one key.
                    foreach (string str in titles)
                    {
                        FSLogger.Debug("PARSING: %s", str);
                        string web_title = data.Value<string>(str);
                        if (!string.IsNullOrWhiteSpace(web_title))
                        {
                            removeTitle = web_title;
                        }
                    }
                }
            }
            else
            {
                try
                {
                    // Non-web tiles take their title from the current element's UI JSON; a missing
                    // element, bad JSON or a missing title leaves the title null.
                    string ui_json = component.CurrentElement.UIJson;
                    JObject jui = JObject.Parse(ui_json);
                    removeTitle = jui["title"].ToString();
                }
                catch(Exception e)
                {
                    FSLogger.Exception(e);
                    removeTitle = null;
                }
            }
        }

        private bool CheckExceptionCase(ResourceBaseComponent.AppType type)
        {
            if (type == ResourceBaseComponent.AppType.TvPlus)
            {
                // if you already disabled tv-plus, restoring..
                string isDisableTVPlus = Singleton<Vdb>.GetInstance().DataCustomKey(VDB_TVPLUS_DISABLED)?.ToString();
                // Only the exact value "1" shows the restoring toast, and returning true skips the
                // remove popup.
                if (!string.IsNullOrEmpty(isDisableTVPlus))
                {
                    if (isDisableTVPlus == TVPLUS_DISABLED)
                    {
                        ToastPopup toastPopup = new ToastPopup(ResourceBaseComponent.ToastPopupMessage(ResourceBaseComponent.MessageType.RestoringTvPlus));
                        toastPopup.Show();
                        return true;
                    }
                }
            }
            return false;
        }
        private void ShowRemoveTilePopup(ResourceBaseComponent.AppType type)
        {
            List<MessageBox.Button> btns = null;
            int btnNum = 0;
            String btnRemove = ResourceBaseComponent.Text(ResourceBaseComponent.TextType.BtnRemove);
            String btnDisable = ResourceBaseComponent.Text(ResourceBaseComponent.TextType.BtnDisable);
            String btnCancel = ResourceBaseComponent.Text(ResourceBaseComponent.TextType.BtnCancel);
            // TV Plus gets an extra Disable button; btnNum is passed to MessageBox as it stands.
            switch (type)
            {
                case ResourceBaseComponent.AppType.FSWebApp:
                case ResourceBaseComponent.AppType.Source:
                    btns = new List<MessageBox.Button>() {
                        new MessageBox.Button(btnRemove, OnOk),
                        new MessageBox.Button(btnCancel, OnCancel)
                    };
                    btnNum = 1;
                    break;
                case ResourceBaseComponent.AppType.TvPlus:
                    btns = new List<MessageBox.Button>() {
                        new MessageBox.Button(btnRemove, OnOk),
                        new MessageBox.Button(btnDisable, OnDisable),
                        new MessageBox.Button(btnCancel, OnCancel)
                    };
                    btnNum = 2;
                    break;
                case ResourceBaseComponent.AppType.WebApp:
                default:
                    FSLogger.Debug("Need to set type!");
                    break;
            }

            var urlFromDB = component.InstanceID;
            if (component.ClassID == "org.tizen.browser")
            {
                urlFromDB = component.ClassID;
            }
            FSLogger.Debug("remove TILE : [%s | %s]", FSLogger.GetEnumName(type), removeTitle);
            MessageBox m = new MessageBox(ResourceBaseComponent.MessageBoxTitle(ResourceBaseComponent.MessageType.RemoveTile),
                    ResourceBaseComponent.MessageBoxContent(type, ResourceBaseComponent.MessageType.RemoveTile, removeTitle),
                    btns, btnNum, DimType.AppsDim);

            // The popup image is chosen by tile type.
            String imageUrl = ResourceBaseComponent.ImagePath(type);
            m.SetImage(imageUrl);
            m.Show();
        }
    }
}
