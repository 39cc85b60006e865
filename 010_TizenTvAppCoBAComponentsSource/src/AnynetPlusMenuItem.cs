/*
 * Defines the AnynetPlus source menu item, which has no voice type and no handler. The constructor
 * sets its ID, menu type and localized title. Selecting it launches org.tizen.hdmicec with a
 * payload that has one entry.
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
    public sealed class AnynetPlusMenuItem : SourceMenuItemBase
    {
        public AnynetPlusMenuItem()
        {
            ID = "AnynetPlus";
            SourceMenuType = MenuItemType.AnynetPlus;

            Update();
        }

        public override void OnSelected()
        {
            base.OnSelected();

            // A new payload with the single pair wnd=homemenu is built on each selection.
            Dictionary<string, string> payload = new Dictionary<string, string>();
            payload.Add("wnd", "homemenu");

            CompSourceCommon.LaunchApp("org.tizen.hdmicec", payload, false);
        }

        public override void Update()
        {
            Title = ResourceSource.MenuTitle(ResourceSource.MenuItem.AnynetPlus);
        }
    }
}
