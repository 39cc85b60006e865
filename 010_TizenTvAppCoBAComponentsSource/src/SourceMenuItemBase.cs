/*
 * Base for source menu items; it adds to the common menu item a menu type that only subclasses can
 * set.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using static Tizen.Tv.App.CoBA.Components.Source.SourceMenuCreator;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public abstract class SourceMenuItemBase : Core.CommonMenuItem
    {
        public MenuItemType SourceMenuType { get; protected set; }

        protected SourceMenuItemBase() { }
    }
}
