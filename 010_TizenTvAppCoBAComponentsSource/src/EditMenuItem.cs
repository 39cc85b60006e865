/*
 * Defines the Edit source menu item. Selecting it asks the creator's delegate for a payload, turns
 * that payload into edit-popup JSON and invokes the launch_edit_source_popup service. The
 * service's result callback, OnOk, stores the edited value together with that same payload, which
 * is held in a field between request and callback.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using System.Collections.Generic;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;

using Tizen.TV.Service.CoBA.Common;
using static Tizen.Tv.App.CoBA.Components.Source.SourceMenuCreator;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public sealed class EditMenuItem : SourceMenuItemBase
    {
        public DelegateGetPayloadForEditMenu Handler { get; set; }
        private Core.Component parent = null;
        /// <summary>
        /// Set by UpdateEditInfomation and cleared in OnOk; a second selection before the callback
        /// replaces it.
        /// </summary>
        private Dictionary<string, string> payload = null;

        public EditMenuItem(Core.Component component, DelegateGetPayloadForEditMenu handler)
        {
            ID = "Edit";
            parent = component;
            Handler = handler;
            SourceMenuType = MenuItemType.Edit;

            Update();
        }

        public override void OnSelected()
        {
            base.OnSelected();
            var uiJson = UpdateEditInfomation();
            // This local dictionary only carries the JSON to the service; it is separate from the
            // payload field that OnOk reads.
            var payload = new Dictionary<string, string>();
            payload.Add("uiJson", uiJson);

            // When the service is not ready, only an error is logged. OnOk then never runs, and
            // the field keeps its payload.
            if (Singleton<Core.ServiceManager>.GetInstance().IsServiceReady("launch_edit_source_popup"))
            {
                Singleton<Core.ServiceManager>.GetInstance().InvokeService("launch_edit_source_popup", payload, OnOk);
            }
            else
            {
                FSLogger.ErrorC("launch_edit_source_popup service is not ready");
            }
        }

        public override void Update()
        {
            Title = ResourceSource.MenuTitle(ResourceSource.MenuItem.Edit);
        }

        public string UpdateEditInfomation()
        {
            Handler(out payload);
            string uiJson = ResourceSource.EditMenu(payload);

            return uiJson;
        }

        public void OnOk(object result)
        {
            // The result must be a string dictionary with a result key; otherwise the cast or
            // lookup throws before the field is cleared.
            var deserializeData = (Dictionary<string, string>)result;
            CompSourceCommon.SetEditInfo(payload, deserializeData["result"]);
            payload = null;
        }
    }
}
