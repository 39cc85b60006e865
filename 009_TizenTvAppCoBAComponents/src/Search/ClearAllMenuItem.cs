/*
 * A context-menu entry that asks the user to confirm, then empties every stored recent search
 * through the shared SearchManager.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;


namespace Tizen.Tv.App.CoBA.Components.Search
{
    using ResourceSearch = global::ResourceSearch.ResourceSearch;

    public sealed class ClearAllMenuItem : CommonMenuItem
    {
        private Component parentComponent = null;

        public ClearAllMenuItem(Component parentComponent)
        {
            VoiceType = MenuItem.VoiceMenuType.ClearAll;
            this.parentComponent = parentComponent;
        }

        public override void Update()
        {
            // The title is re-read from the localized resources each time Update runs, so it
            // follows the current language.
            this.Title = ResourceSearch.Text((ResourceSearch.TextType.CLEAR_ALL));
        }

        public override void OnSelected()
        {
            base.OnSelected();
            // Nothing is removed at selection time; deletion waits for the confirm button in the
            // message box.
            ShowConfirmMessageBox();
        }

        private void ShowConfirmMessageBox()
        {
            string buttonTitle = ResourceSearch.Text(ResourceSearch.TextType.CLEAR_ALL);
            string cancelButton = ResourceSearch.Text(ResourceSearch.TextType.CANCEL_BUTTON);

            // The confirm button carries OnConfirmButtonSelected, while cancel has a null callback
            // and only closes the box.
            List<MessageBox.Button> buttonList = new List<MessageBox.Button>()
            {
                new MessageBox.Button(buttonTitle, OnConfirmButtonSelected),
                new MessageBox.Button(cancelButton, null)
            };
            string title = ResourceSearch.Text((ResourceSearch.TextType.CLEAR_ALL));
            string contents = ResourceSearch.Text((ResourceSearch.TextType.ARE_YOU_SURE_REMOVE_ALL));
            var messageBox = new MessageBox(title, contents, buttonList, 1, DimType.DefaultDim);
            messageBox.Show();
        }

        private void OnConfirmButtonSelected()
        {
            // RemoveAllSearchData clears the cache and then raises ClearAll to every registered
            // listener, so open views can refresh.
            SearchManager.GetInstance().RemoveAllSearchData();
        }
    }
}
