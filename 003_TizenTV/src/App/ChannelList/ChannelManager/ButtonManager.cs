/*
 * Lays out a row of caller-supplied buttons for the channel manager according to which features
 * the current category supports. SetButtons must run first; UpdateButtonVisibility then fills
 * slots from index 0 upward in a fixed order (ChangeNumber, Delete, Lock, Copy or Rename, Search,
 * RestoreTVPlus), giving each button its text and showing it. Leftover slots are hidden, and the
 * last slot always becomes Exit. buttonsMap records which physical button currently holds each
 * role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;
using TextResources = Tizen.TV.App.ChannelList.ChannelManagerTextResources.TextResources;
using Tizen.TV.FLUX;

namespace Tizen.TV.App.ChannelList.ChannelManager
{
    public class ButtonManager
    {
        /// <summary>
        /// Physical button slots, owned by the caller; the last entry is reserved for Exit.
        /// </summary>
        List<ButtonBasicText> buttons;
        /// <summary>
        /// Role-to-button lookup filled during visibility updates; a role keeps the entry it got in
        /// an earlier call until another call assigns it again.
        /// </summary>
        Dictionary<ButtonType, ButtonBasicText> buttonsMap = new Dictionary<ButtonType, ButtonBasicText>();

        /// <summary>
        /// Display text for each role; assigned to a button whenever that button takes the role.
        /// </summary>
        Dictionary<ButtonType, string> buttonsText = new Dictionary<ButtonType, string>() {
			{ButtonType.ChangeNumber, TextResources.Resources.COM_CHANGE_NUMBER_ABBR_13},
			{ButtonType.ChannelSearch, TextResources.Resources.SID_SEARCH},
			{ButtonType.Exit, TextResources.Resources.TV_SID_CH_SAVE_AND_EXIT},
			{ButtonType.RestoreTVPlus, TextResources.Resources.TV_SID_RESOTRE_QUAVILOR_TV_PLUS},
			{ButtonType.Copy, TextResources.Resources.TV_SID_COPY_CHANNEL},
			{ButtonType.Rename, TextResources.Resources.TV_RENAME_CHANNEL},
			{ButtonType.RestoreDelete, TextResources.Resources.COM_SID_RESTORE_KR_CHANNEL},
			{ButtonType.LockUnlock, TextResources.Resources.SID_LOCK},
			{ButtonType.AddFavorite, TextResources.Resources.TV_SID_CH_ADD_CHANNELS},
			{ButtonType.RemoveFavorite, TextResources.Resources.UID_REMOVE},
			{ButtonType.ChangeOrder, TextResources.Resources.TV_SID_CHANGE_ORDER_ABBR_12},
			{ButtonType.RenameFavoriteList, TextResources.Resources.COM_TV_RENAME_FAVORITES}
		};

        public ButtonManager() {
            
        }

        /// <summary>
        /// Must be called before UpdateButtonVisibility, which reads buttons without a null check.
        /// </summary>
        public void SetButtons(List<ButtonBasicText> buttonList)
        {
            buttons = buttonList;
            Logger.Debug("buttons.size=" + buttons.Count);
        }

        public void UpdateButtonVisibility()
        {
            UpdateButtonVisibilityForChannels();
        }

        /// <summary>
        /// Needs at least one button, because Exit uses buttons.Count - 1, and enough slots for
        /// every supported feature plus Exit, or the list index goes out of range. Example with 5
        /// buttons where only ChangeNumber and Lock are supported: slot 0 ChangeNumber, slot 1
        /// Lock, slots 2 and 3 hidden, slot 4 Exit.
        /// </summary>
        private void UpdateButtonVisibilityForChannels()
        {
            Category category = TVSUtil.GetCurrentCategory();
            // Next free slot; it rises by one per supported feature, so shown buttons stay packed
            // from the left with no gaps.
            int visibleButtonIndex = 0;
			if(TVSUtil.IsSupport(Feature.ChangeNumber, category))
			{
				Logger.Debug("show ChangeNumber, button " + visibleButtonIndex);
                buttonsMap[ButtonType.ChangeNumber] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.ChangeNumber];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;
			}
			if(TVSUtil.IsSupport(Feature.Delete, category))
			{
				Logger.Debug("show Delete, button " + visibleButtonIndex);
                buttonsMap[ButtonType.RestoreDelete] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.RestoreDelete];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;
			}
			if(TVSUtil.IsSupport(Feature.Lock, category))
			{
				Logger.Debug("show Lock, button " + visibleButtonIndex);
                buttonsMap[ButtonType.LockUnlock] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.LockUnlock];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;
			}
			if (TVSUtil.IsSupport(Feature.CopyChannel, category))
			{
				Logger.Debug("show CopyChannel, button " + visibleButtonIndex);
                buttonsMap[ButtonType.Copy] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.Copy];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;		
			}
			else if (TVSUtil.IsSupport(Feature.RenameChannel, category))
			{
				Logger.Debug("show RenameChannel, button " + visibleButtonIndex);
                buttonsMap[ButtonType.Rename] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.Rename];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;
			}
			if(TVSUtil.IsSupport(Feature.Search, category))
			{
				Logger.Debug("show Search, button " + visibleButtonIndex);
                buttonsMap[ButtonType.ChannelSearch] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.ChannelSearch];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;
			}
			if(TVSUtil.IsSupport(Feature.RestoreTVPlusChannel, category))
			{
				Logger.Debug("show RestoreTVPlus, button " + visibleButtonIndex);
                buttonsMap[ButtonType.RestoreTVPlus] = buttons[visibleButtonIndex];
                buttons[visibleButtonIndex].Text = buttonsText[ButtonType.RestoreTVPlus];
                buttons[visibleButtonIndex].Show();
				visibleButtonIndex++;
			}

			// Stops one short of the end so the last slot is never hidden; if the features filled
			// every slot but the last, nothing is hidden.
			while (visibleButtonIndex < buttons.Count - 1) {
				// unset the rest of the buttons, excluding Exit button
				Logger.Debug($"unset button {visibleButtonIndex}");
                buttons[visibleButtonIndex++].Hide();
			}
            
			Logger.Debug("show Exit, button " + (buttons.Count - 1));
			// The last slot is the Exit button regardless of how many features were shown.
			buttonsMap[ButtonType.Exit] = buttons[buttons.Count - 1];
			buttons[buttons.Count - 1].Text = buttonsText[ButtonType.Exit];
			buttons[buttons.Count - 1].Show();
		}
    }
}
