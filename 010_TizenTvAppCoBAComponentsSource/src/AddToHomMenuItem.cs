/*
 * Defines the AddToHome source menu item. The constructor sets its ID, voice type and menu type
 * and loads its localized title. Selecting it runs the base selection handling, then calls the
 * delegate given by its creator.
 */
using BPI = Tizen.TV.Service.CoBA.BPI;
using Core = Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;

using Tizen.TV.Service.CoBA.Common;
using static Tizen.Tv.App.CoBA.Components.Source.SourceMenuCreator;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public sealed class AddToHomMenuItem : SourceMenuItemBase
    {
        public DelegateAddToHome Handler { get; set; }

        public AddToHomMenuItem(DelegateAddToHome handler)
        {
            ID = "AddToHome";
            VoiceType = BPI.MenuItem.VoiceMenuType.AddToHome;
            Handler = handler;
            SourceMenuType = MenuItemType.AddToHome;

            Update();
        }

        public override void OnSelected()
        {
            base.OnSelected();
            // The delegate is not null-checked here, so a null handler throws on selection.
            Handler();
        }

        public override void Update()
        {
            Title = ResourceSource.MenuTitle(ResourceSource.MenuItem.AddToHome);
        }
    }
}
