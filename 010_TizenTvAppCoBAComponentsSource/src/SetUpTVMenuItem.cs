/*
 * Defines the SetUpTV source menu item. The constructor sets its ID, menu type and localized
 * title. Selecting it asks the creator's delegate for a payload and launches org.tizen.wizard with
 * it.
 */
using BPI = Tizen.TV.Service.CoBA.BPI;
using Core = Tizen.TV.Service.CoBA.Core;
using System.Collections.Generic;
using Newtonsoft.Json;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;

using Tizen.TV.Service.CoBA.Common;
using static Tizen.Tv.App.CoBA.Components.Source.SourceMenuCreator;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public sealed class SetUpTVMenuItem : SourceMenuItemBase
    {
        public DelegateGetPayloadForSetUpTVMenu Handler { get; set; }

        public SetUpTVMenuItem(DelegateGetPayloadForSetUpTVMenu handler)
        {
            ID = "SetUpTV";
            Handler = handler;
            SourceMenuType = MenuItemType.SetUpTV;

            Update();
        }

        public override void OnSelected()
        {
            base.OnSelected();
            Dictionary<string, string> payload;
            // The payload is requested fresh on each selection and passed on unchanged.
            Handler(out payload);
            CompSourceCommon.LaunchApp("org.tizen.wizard", payload, false);
        }

        public override void Update()
        {
            Title = ResourceSource.MenuTitle(ResourceSource.MenuItem.SetUpTV);
        }
    }
}
