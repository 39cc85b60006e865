/*
 * A menu entry that removes one recent search, identified by the instance id it is given.
 * Selecting it opens a confirm box whose message names that entry. Only the confirm button asks
 * SearchManager to delete that id.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    using ResourceSearch = global::ResourceSearch.ResourceSearch;

    public sealed class RemoveMenuItem : CommonMenuItem
    {
        private string id = null;
        private Component parentComponent = null;

        public RemoveMenuItem(string instanceId, Component parentComponent)
        {
            VoiceType = MenuItem.VoiceMenuType.Remove;
            // Kept so the entry can be looked up again when the message is built and removed on
            // confirm.
            this.id = instanceId;
            this.parentComponent = parentComponent;
        }

        public override void Update()
        {
            this.Title = ResourceSearch.Text((ResourceSearch.TextType.REMOVE));
        }
        
        public override void OnSelected()
        {
            base.OnSelected();
            // Deletion is deferred to the confirm button, so a cancel leaves the cache untouched.
            ShowConfirmMessageBox();
        }

        private void ShowConfirmMessageBox()
        {
            string removeButton = ResourceSearch.Text(ResourceSearch.TextType.REMOVE_BUTTON);
            string cancelButton = ResourceSearch.Text(ResourceSearch.TextType.CANCEL_BUTTON);

            List<MessageBox.Button> buttonList = new List<MessageBox.Button>()
            {
                new MessageBox.Button(removeButton, OnConfirmButtonSelected),
                new MessageBox.Button(cancelButton, null)
            };
            // The box title reuses the remove-button text rather than a separate title string.
            string title = ResourceSearch.Text((ResourceSearch.TextType.REMOVE_BUTTON));
            string contents = ContentsText();
            var messageBox = new MessageBox(title, contents,  buttonList, 1, DimType.DefaultDim);
            messageBox.Show();
        }

        /// <summary>
        /// Builds the message from the localized DELETE_MESSAGE template. The display name is the
        /// entry's name, or its title when the name is null or empty, or "" when both are missing.
        /// For example, name null and title "Weather" insert "Weather".
        /// </summary>
        private string ContentsText()
        {
            string contents = ResourceSearch.Text((ResourceSearch.TextType.DELETE_MESSAGE));
            // The entry is fetched fresh here, so the text reflects the cache at the moment the
            // box opens.
            var searchData = SearchManager.GetInstance().SearchDataById(id);
            FSLogger.Debug("Name: {0} /Title: {1}", searchData?.name, searchData?.title);
            string trigger_name =  searchData?.name;
            if (trigger_name == null || trigger_name == "") {
                trigger_name = searchData?.title;
            }
            if (trigger_name == null) {
                trigger_name = "";
            }
            contents = string.Format(contents, trigger_name);
            return contents;
        }

        private void OnConfirmButtonSelected()
        {
            // RemoveSearchData raises a Remove event after the cache call even if no entry had
            // this id.
            SearchManager.GetInstance().RemoveSearchData(id);
        }
    }
}
