using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is UniversalRemote Menu
    /// </summary>
    public sealed class UniversalRemotMenuItemMenuItem : SourceMenuItemBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UniversalRemotMenuItemMenuItem()
        {
            // SourceMenuType must match the flag GetCurrentMenuItems derives from this class, or
            // the list is rebuilt on every call.
            ID = "UniversalRemote";
            SourceMenuType = SourceMenuCreator.MenuItemType.UniversalRemote;
            Update();
        }

        /// <summary>
        /// This method is called when this menu is selected.
        /// </summary>
        public override void OnSelected()
        {
            base.OnSelected();

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // These launch extras pass this package as the caller. The "true" value is sent as a
            // string because the extras map takes only strings.
            dic.Add("called_app", DB.PACKAGE_NAME);
            dic.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            dic.Add("__K_EX_ENABLE_HOME_RETURN", "true");
            CompSourceCommon.LaunchApp("org.tizen.mbr-app", dic, false);
        }

        /// <summary>
        /// This method updates the user-visible title.
        /// </summary>
        public override void Update()
        {
            // The title comes from the resource table, so calling Update again picks up a changed
            // display language.
            Title = ResourceSource.MenuTitle(ResourceSource.MenuItem.UniversalRemote);
        }
    }
}
