/*
 * Builds and runs a bottom settings popup: an allow-sound switch tile, a "select all" checkbox,
 * and a horizontal list of services, each with an on/off checkbox. The constructor lays out empty
 * sound and list areas, so callers then fill them with CreateAllowSoundTile and AddServices.
 * Toggling a service flips its ServiceInfo.service_onoff_option in the list bridge's data and
 * raises ServiceOptionChange, while the switch and select-all raise ConfigChange. Key handlers
 * share lastFocusedServiceIndex to move focus between the OK button, the list and the other
 * controls, and focus changes are read aloud when SystemConfig.IsTTSON is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.Voice;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using static Tizen.TV.FLUX.Component.ListBase;
using static Tizen.TV.FLUX.Component.Component;


namespace Com.Quavilor.TV.NotificationApp.UI
{
	internal class SettingPopup : PopupBottom
	{
		/// <summary>
		/// Carries which popup control changed and its checked state after the change; raised
		/// through ConfigChange.
		/// </summary>
		public class PopupEventArgs : EventArgs
		{
			public enum PopupItem
			{
				AllowSoundButton,
				SelectAllCheckBox
			}

			public PopupItem Type { get; }
			public bool Option { get; }
			public PopupEventArgs(PopupItem type, bool option)
			{
				Type = type;
				Option = option;
			}
		}
		/// <summary>
		/// IsChangedByUser is true when the user clicked an item, and false when the change was
		/// made for every item by the select-all checkbox.
		/// </summary>
		public class ServiceOptionChangedEventArgs : EventArgs
		{
			public ServiceInfo Service { get; }
			public bool IsChangedByUser { get; }
			public ServiceOptionChangedEventArgs(ServiceInfo service, bool isChangedByUser)
			{
				Service = service;
				IsChangedByUser = isChangedByUser;
			}
		}

		private Layout popupContentLayout;
		public CustomSwitchTextTile switchButton;
		private Layout listAreaLayout;
		private TextBox messageTextInListArea;
		private TextBox noServiceText;
		private TextTileSingleLine selectAllCheckBoxTile;
		private ServiceListBridge serviceListBridge;
		private ListH serviceList;
		private Layout soundTileLayout;

		/// <summary>
		/// Holds the select-all value while the checkbox tile does not exist yet; AddServices
		/// passes it to CreateCheckBox as the tile's initial state.
		/// </summary>
		private bool selectAllChecked = false;

		public event EventHandler<PopupEventArgs> ConfigChange;
		public event EventHandler<ServiceOptionChangedEventArgs> ServiceOptionChange;

		/// <summary>
		/// Cleared after the switch button is first announced, so the popup title is spoken only on
		/// that first announcement.
		/// </summary>
		public bool isFirstEntered = true;

		/// <summary>
		/// Index of the last list item that got focus, or -1 if none has; set in OnServiceListEvent
		/// and read when focus returns to the list from the OK button or the select-all tile.
		/// </summary>
		private int lastFocusedServiceIndex = -1;

		public SettingPopup() : base("P_PopupLargeBottom_01")
		{
			// "Custom" area is partially transparent to allow background playering when close popup
			// View's IsClippingEnabled doesn't work, so filled it with Transparent color.
			GetElement("Custom").BackgroundColor = Color.Transparent;
			UnitSize = new UnitSize(161, 97);
			TitleText = NotificationAppTextResources.Resources.COM_SID_SETTINGS;

			popupContentLayout = new Layout(LayoutTypes.Linear) { Name = "popupContentLayout" };
			popupContentLayout.LayoutParam.ItemGap = 2;
			popupContentLayout.LayoutParam.Padding.Top = 2;
			popupContentLayout.LayoutParam.Padding.Left = 2;
			popupContentLayout.LayoutParam.Padding.Right = 2;
			popupContentLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			popupContentLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;

			AddToCustom(popupContentLayout);

			// Stays empty until CreateAllowSoundTile adds the switch; its height of 13 matches the
			// switch tile's height.
			soundTileLayout = new Layout(LayoutTypes.Linear) { Name = "soundTileLayout", UnitSizeHeight = 13, BackgroundColor = Utility.Hex2Color(0x00000000, 0.1f) };
			soundTileLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			popupContentLayout.Add(soundTileLayout);

			// Filled later by AddServices with either the no-service message or the guide text,
			// the checkbox and the list.
			listAreaLayout = new Layout(LayoutTypes.Linear) { Name = "listAreaLayout", UnitSizeHeight = 44, BackgroundColor = Utility.Hex2Color(0x00000000, 0.1f) };
			listAreaLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			popupContentLayout.Add(listAreaLayout);

			// With one button only "Button1" exists, which is the element PopupOKButton looks up.
			ButtonCount = 1;
			FluxView okButton = PopupOKButton;
			if (okButton != null)
			{
				// The OK button announces itself on focus and sends Up to the list.
				okButton.FocusGained += OnVoiceGuide;
				okButton.KeyEvent += OnPopupButtonKeyEvent;
			}
			SetButtonText(0, NotificationAppTextResources.Resources.COM_SID_OK);
			// Popup-level handler that moves focus by arrow keys when the focused control does not
			// consume the key.
			KeyEvent += OnPopupKeyEvent;
		}

		/// <summary>
		/// Detaches the handlers attached in this class before disposing each child view, then
		/// disposes the popup itself.
		/// </summary>
		protected override void Dispose(DisposeTypes type)
		{
			FluxView okButton = PopupOKButton;
			if (okButton != null)
			{
				okButton.FocusGained -= OnVoiceGuide;
			}

			if (switchButton != null)
			{
				switchButton.FocusGained -= OnVoiceGuide;
				switchButton.KeyEvent -= OnAllowSoundButtonKeyEvent;
				switchButton.Execute -= OnAllowSoundButtonExecute;
				switchButton.UnparentAndDispose();
				switchButton = null;
			}

			if (selectAllCheckBoxTile != null)
			{
				selectAllCheckBoxTile.FocusGained -= OnVoiceGuide;
				selectAllCheckBoxTile.KeyEvent -= OnSelectAllCheckBoxTileKeyEvent;
				selectAllCheckBoxTile.Execute -= OnSelectAllCheckBoxExecute;
				selectAllCheckBoxTile.UnparentAndDispose();
				selectAllCheckBoxTile = null;
			}

			messageTextInListArea?.UnparentAndDispose();
			messageTextInListArea = null;

			noServiceText?.UnparentAndDispose();
			noServiceText = null;

			serviceList?.Dispose();
			serviceList = null;
			serviceListBridge = null;

			soundTileLayout?.UnparentAndDispose();
			soundTileLayout = null;

			listAreaLayout?.UnparentAndDispose();
			listAreaLayout = null;

			popupContentLayout?.UnparentAndDispose();
			popupContentLayout = null;
			KeyEvent -= OnPopupKeyEvent;

			base.Dispose(type);
		}

		public bool AllowSound
		{
			// Reads and writes the switch directly, so CreateAllowSoundTile must have run first or
			// switchButton is null and access throws.
			get => switchButton.Checked;
			set => switchButton.Checked = value;
		}

		/// <summary>
		/// The getter prefers the tile because user toggles change only the tile's Checked, not the
		/// backing field; the setter keeps both in step.
		/// </summary>
		public bool SelectAllNotifications
		{
			get
			{
				return (selectAllCheckBoxTile == null) ?
					selectAllChecked : selectAllCheckBoxTile.Checked;
			}
			set
			{
				selectAllChecked = value;
				if (selectAllCheckBoxTile != null)
				{
					selectAllCheckBoxTile.Checked = value;
				}
			}
		}

		/// <summary>
		/// Null when the element is missing or is not a FluxView, which is why callers check it.
		/// </summary>
		public FluxView PopupOKButton => GetElement("Button1") as FluxView;

		/// <summary>
		/// The bridge wraps the given list without copying it, so later toggles change the caller's
		/// ServiceInfo objects in place.
		/// </summary>
		public void AddServices(List<ServiceInfo> services)
		{
			CreateListArea(services, selectAllChecked);
		}

		public List<ServiceInfo> GetLoadedServiceList()
		{
			// Reads group 0 of the bridge attached to the list; when no list was built, for
			// example with no services, an empty new list is returned.
			if ((serviceList?.GetBridge() as ServiceListBridge)?.mDatas is List<List<ServiceInfo>> mDatas && mDatas.Count > 0)
			{
				return mDatas[0];
			}
			return new List<ServiceInfo>();
		}

		/// <summary>
		/// With a service id and a non-empty list, focuses that service's tile, or tile 0 when the
		/// id is not found (FindIndex gives -1, so idx becomes 0); otherwise falls back to the
		/// switch button.
		/// </summary>
		public void SetFocusTo(string serviceId = null)
		{
			if (serviceId != null && serviceList != null && serviceListBridge != null && serviceListBridge.GetItemCount(0) >= 1)
			{
				int idx = serviceListBridge.mDatas[0].FindIndex(s => s.service_id == serviceId);
				if (idx == -1)
				{
					idx = 0;
				}
				serviceList.SetFocusTo(0, idx);
			}
			else if (switchButton != null && switchButton.Focusable)
			{
				FocusManager.Instance.SetCurrentFocusView(switchButton);
			}
			else
			{
				NotiLogger.Info("currently nothing to be focused");
			}
		}

		/// <summary>
		/// Must run after the constructor because it adds to soundTileLayout; the focused state
		/// enlarges the tile by 4 percent in width and height.
		/// </summary>
		public void CreateAllowSoundTile()
		{
			switchButton = new CustomSwitchTextTile { Name = "allowsound", UnitSizeHeight = 13, Focusable = true };
			switchButton.State.ChangeStatePropertyValue(StateUtility.Focused, "Scale", new Vector3(1.04f, 1.04f, 1.0f));
			switchButton.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;

			switchButton.MainText = NotificationAppTextResources.Resources.TV_SID_NOTIFI_ALLOW_SOUND;
			switchButton.KeyEvent += OnAllowSoundButtonKeyEvent;
			switchButton.Execute += OnAllowSoundButtonExecute;
			switchButton.FocusGained += OnVoiceGuide;
			soundTileLayout.Add(switchButton);
		}

		/// <summary>
		/// An empty list shows only the no-service message, so no checkbox or ListH is made and
		/// serviceList stays null; otherwise the guide text, checkbox and list are stacked in that
		/// order.
		/// </summary>
		private void CreateListArea(List<ServiceInfo> services, bool selectAll)
		{
			if (services.Count == 0)
				CreateNoServicesText();
			else
			{
				listAreaLayout.LayoutParam.ItemGap = 0;
				listAreaLayout.LayoutParam.Padding.Top = 2;
				listAreaLayout.LayoutParam.Padding.Bottom = 3;
				listAreaLayout.LayoutParam.Padding.Left = 2;
				CreateGuideMessage();
				CreateCheckBox(selectAll);
				CreateServiceListH(services);
			}
		}

		/// <summary>
		/// The bridge supplies the tiles, and item clicks and focus events come back through the
		/// two handlers attached here.
		/// </summary>
		private void CreateServiceListH(List<ServiceInfo> services)
		{
			serviceListBridge = new ServiceListBridge(services);
			serviceList = new ListH("P_ListH_01") { Padding = new Extents(0, 0, 1, 0), ClippingOffset = new Extents(0, 0, 35, 35), Focusable = true };
			serviceList.SetBridge(serviceListBridge);
			serviceList.UnitSizeHeight = 25;
			serviceList.ItemClickEvent += OnServiceListItemCliked;
			serviceList.ListEvent += OnServiceListEvent;
			serviceList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			listAreaLayout.Add(serviceList);
		}

		/// <summary>
		/// Only focus events are handled; param[3] is taken as the focused item index and ignored
		/// when negative or past the end of the loaded list.
		/// </summary>
		private void OnServiceListEvent(object sender, ListEventArgs e)
		{
			// onFocused
			if (e.EventType == ListEventType.Focused)
			{
				int focusedIndex = e.param[3];

				if (focusedIndex < 0)
				{
					return;
				}

				List<ServiceInfo> serviceList = GetLoadedServiceList();
				if (focusedIndex >= serviceList.Count)
				{
					NotiLogger.Error("FocusedIndex is out of range");
					return;
				}

				ServiceInfo service = serviceList[focusedIndex];
				if (service == null)
				{
					return;
				}

				// Remembered so Up from the OK button and Down from select-all return to this
				// tile.
				lastFocusedServiceIndex = focusedIndex;

				if (SystemConfig.IsTTSON)
				{
					TtsHelper.Instance.PlayVoiceGuide(TtsHelper.Instance.BuildVoiceGuideSelectionText(service.GetTranslatedName(), service.service_onoff_option));
				}
			}
		}

		/// <summary>
		/// Up on the OK button returns to the list; when there is no list this returns false, so
		/// the key is not consumed here.
		/// </summary>
		private bool OnPopupButtonKeyEvent(object source, KeyEventArgs e)
		{
			if (e.Key.State == Key.StateType.Down)
			{
				if (e.Key.KeyPressedName == "Up")
				{
					return SetFocusToLastFocusedService();
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the select-all tile from a template, hiding its main image and second text line
		/// and showing only the checkbox and label.
		/// </summary>
		private void CreateCheckBox(bool selectAll)
		{
			selectAllCheckBoxTile = new TextTileSingleLine("C_TextTileSingleLine_02", true);
			selectAllCheckBoxTile.GetElement("MainImage")?.Hide();

			selectAllCheckBoxTile.Name = "selectAllCheckBoxTile";

			selectAllCheckBoxTile.UnitSizeHeight = 8;
			selectAllCheckBoxTile.CheckBoxVisibility = true;
			selectAllCheckBoxTile.Checked = selectAll;
			selectAllCheckBoxTile.MainText = NotificationAppTextResources.Resources.COM_SID_SELECT_ALL;
			selectAllCheckBoxTile.Focusable = true;

			selectAllCheckBoxTile.FocusGained += OnVoiceGuide;

			selectAllCheckBoxTile.KeyEvent += OnSelectAllCheckBoxTileKeyEvent;
			selectAllCheckBoxTile.Execute += OnSelectAllCheckBoxExecute;

			selectAllCheckBoxTile.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			selectAllCheckBoxTile.GetElement("SubText1").Hide();
			selectAllCheckBoxTile.State.ChangeStatePropertyValue(StateUtility.Focused, "Scale", new Vector3(1.04f, 1.04f, 1.0f));

			listAreaLayout.Add(selectAllCheckBoxTile);

			// Narrows spacing in the checkbox's parent layout and that layout's parent; each step
			// is null-checked, so a missing element keeps the template spacing.
			var checkBoxLayout = selectAllCheckBoxTile.GetElement("CheckBox")?.GetParent() as Layout;
			if (checkBoxLayout != null)
			{
				checkBoxLayout.LayoutParam.Padding.Left = 0;
				checkBoxLayout.LayoutParam.ItemGap = 3;
			}

			var mainTextLayout = checkBoxLayout?.GetParent() as Layout;
			if (mainTextLayout != null)
			{
				mainTextLayout.LayoutParam.Padding.Left = 0;
				mainTextLayout.LayoutParam.ItemGap = 0;
			}
		}

		/// <summary>
		/// The guide text wraps with an ellipsis and stretches to the list area's width.
		/// </summary>
		private void CreateGuideMessage()
		{
			messageTextInListArea = CreateTextBox(NotificationAppTextResources.Resources.TV_SID_NOTI_CCNOV_SELELCT_SERVICES_DEVICES_NOTI,
				new UnitSize(140, 5), Constant.T24, "CC_Basic1100", VerticalAlignment.Center, HorizontalAlignment.Begin);
			messageTextInListArea.OverflowOption = TextBox.TextOverflowOption.WrapEllipsis;
			messageTextInListArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			messageTextInListArea.SetFocus();
			listAreaLayout.Add(messageTextInListArea);
		}

		/// <summary>
		/// Shown instead of the list when there are no services; the OK button's voice guide also
		/// speaks this text in that case.
		/// </summary>
		private void CreateNoServicesText()
		{
			listAreaLayout.LayoutParam.Align = Aligns.CenterRight;

			noServiceText = new TextBox("C_TextBoxMultiLine_01")
			{
				Name = "no_service_msg",
				Text = NotificationAppTextResources.Resources.TV_SID_NOTI_SERVICE_PROVIDES_NOTI_NOT_USED,
				UnitSize = new UnitSize(140, 6),
				PointSize = Constant.T28,
				OverflowOption = TextBox.TextOverflowOption.Ellipsis,
				ThemeTextColorPreset = "CP_Info1100",
				TextWeight = "QuavilorOneUI_400",
				VerticalAlign = VerticalAlignment.Center,
				AutoHorizontalAlignmentEnabled = true
			};
			noServiceText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
			noServiceText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			listAreaLayout.Add(noServiceText);
		}

		/// <summary>
		/// Only the height of size is used, so UnitSize(140, 5) gives a height of 5 and leaves the
		/// width to the caller's resize policy.
		/// </summary>
		private TextBox CreateTextBox(string text, UnitSize size, int pointSize, string colorChip, VerticalAlignment vAlign, HorizontalAlignment hAlign)
		{
			return new TextBox("C_TextBoxSingleLine_01")
			{
				Text = text,
				UnitSizeHeight = size.Height,
				PointSize = pointSize,
				ThemeTextColorChip = colorChip,
				VerticalAlign = vAlign,
				HorizontalAlign = hAlign,
				TextWeight = "QuavilorOneUI_400",
			};
		}

		/// <summary>
		/// Toggles the item as a user change, then speaks the service's state as it is after the
		/// toggle.
		/// </summary>
		private void OnServiceListItemCliked(object sender, ListBase.ItemClickEventArgs e)
		{
			ClickServiceItem(e.ItemIndex, true);
			if (SystemConfig.IsTTSON)
			{
				ServiceInfo service = serviceListBridge.mDatas[0][e.ItemIndex];
				TtsHelper.Instance.PlayVoiceGuide(TtsHelper.Instance.BuildVoiceGuideSelectionText(service.GetTranslatedName(), service.service_onoff_option));
			}
		}

		/// <summary>
		/// Down moves focus to the last focused service, or returns false when there is no list;
		/// any other press toggles select-all and consumes the key.
		/// </summary>
		private bool OnSelectAllCheckBoxTileKeyEvent(object source, KeyEventArgs e)
		{
			if ((e.Key.State == Key.StateType.Down) && (e.Key.KeyPressedName == "Down"))
			{ // move down to last focused nofication if there is
				return SetFocusToLastFocusedService();
			}
			else if (e.IsPressed() && (source is TextTileSingleLine))
			{
				OnSelectAllCheckBoxClicked();
				return true;
			}
			return false;
		}

		private void OnSelectAllCheckBoxExecute(object sender, ExecuteEventArgs e)
		{
			OnSelectAllCheckBoxClicked();
		}

		/// <summary>
		/// Returns false when there is no list so the key goes unconsumed; with no item focused
		/// yet, item 0 gets focus.
		/// </summary>
		private bool SetFocusToLastFocusedService()
		{
			if (serviceList == null)
			{
				return false;
			}
			if (lastFocusedServiceIndex == -1)
			{
				serviceList.SetFocusTo(0, 0);
			}
			else
			{
				serviceList.SetFocusTo(0, lastFocusedServiceIndex);
			}
			return true;
		}

		public void AddToCustomAfterAddingContent()
		{
			AddToCustom(popupContentLayout);
		}

		/// <summary>
		/// Updates the inner layouts before the popup's own layout.
		/// </summary>
		public override void UpdateLayout()
		{
			popupContentLayout.UpdateLayout();
			listAreaLayout.UpdateLayout();
			soundTileLayout.UpdateLayout();
			base.UpdateLayout();
		}

		/// <summary>
		/// Return only announces and reports the switch's current value without flipping it; the
		/// flip happens in OnAllowSoundButtonExecute, and returning false leaves the key
		/// unconsumed.
		/// </summary>
		private bool OnAllowSoundButtonKeyEvent(object o, KeyEventArgs e)
		{
			if (e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return")
			{
				if (SystemConfig.IsTTSON)
				{
					TtsHelper.Instance.PlayVoiceGuide(TtsHelper.Instance.BuildVoiceGuideSelectionText(switchButton.MainText, switchButton.Checked));
				}
				ConfigChange?.Invoke(this, new PopupEventArgs(PopupEventArgs.PopupItem.AllowSoundButton, switchButton.Checked));
			}
			return false;
		}

		/// <summary>
		/// Flips the switch first, so the speech and ConfigChange both carry the new value.
		/// </summary>
		private void OnAllowSoundButtonExecute(object sender, ExecuteEventArgs e)
		{
			switchButton.Checked = !switchButton.Checked;
			NotiLogger.Info($"Checked : {switchButton.Checked}");

			if (SystemConfig.IsTTSON)
			{
				TtsHelper.Instance.PlayVoiceGuide(TtsHelper.Instance.BuildVoiceGuideSelectionText(switchButton.MainText, switchButton.Checked));
			}
			ConfigChange?.Invoke(this, new PopupEventArgs(PopupEventArgs.PopupItem.AllowSoundButton, switchButton.Checked));
		}

		/// <summary>
		/// updateAllItem false is used from ClickServiceItem, where one item was turned off, so
		/// select-all is unchecked without changing the other items.
		/// </summary>
		private void OnSelectAllCheckBoxClicked(bool updateAllItem = true)
		{
			selectAllCheckBoxTile.Checked = !selectAllCheckBoxTile.Checked;
			NotiLogger.Info($"Checked : {selectAllCheckBoxTile.Checked}");

			if (updateAllItem)
			{
				ModifyAllListItemsCheckBox(selectAllCheckBoxTile.Checked);
			}

			if (SystemConfig.IsTTSON)
			{
				TtsHelper.Instance.PlayVoiceGuide(TtsHelper.Instance.BuildVoiceGuideSelectionText(selectAllCheckBoxTile.MainText, selectAllCheckBoxTile.Checked));
			}
			ConfigChange?.Invoke(this, new PopupEventArgs(PopupEventArgs.PopupItem.SelectAllCheckBox, selectAllCheckBoxTile.Checked));
		}

		/// <summary>
		/// Toggles only the items that differ from selectOption: with select-all now checked and
		/// items [on, off, off], items 1 and 2 are flipped, each raising ServiceOptionChange with
		/// IsChangedByUser false.
		/// </summary>
		private void ModifyAllListItemsCheckBox(bool selectOption)
		{
			// target = list
			NotiLogger.Info($"change a checkbox state for all items");
			for (int i = 0; i < serviceListBridge.mDatas[0].Count; i++)
			{
				ServiceInfo service = serviceListBridge.mDatas[0][i];
				NotiLogger.Info($"{service.service_id} -> {service.service_onoff_option}");
				if (service.service_onoff_option == selectOption)
				{
					continue;
				}
				ClickServiceItem(i, false);
				NotiLogger.Info($"--->{service.service_onoff_option}");
			}
		}

		/// <summary>
		/// Flips the option on the shared ServiceInfo, writes it back through UpdateData so the
		/// tile redraws, and then raises ServiceOptionChange.
		/// </summary>
		private void ClickServiceItem(int index, bool isClickedByUser)
		{
			ServiceInfo service = serviceListBridge.mDatas[0][index];
			service.service_onoff_option = !service.service_onoff_option;
			serviceListBridge.UpdateData(0, index, service);
			NotiLogger.Info($"serviceId : {service.service_id}, isAllow : {service.service_onoff_option}");
			ServiceOptionChange?.Invoke(this, new ServiceOptionChangedEventArgs(service, isClickedByUser));

			// Turning off one item unchecks select-all without cascading. During select-all
			// unchecking the tile is already unchecked, so there is no recursion; turning the last
			// item on does not check select-all.
			if (!service.service_onoff_option && selectAllCheckBoxTile.Checked)
			{
				OnSelectAllCheckBoxClicked(false);
			}
		}

		/// <summary>
		/// Shared FocusGained handler that picks the spoken text by sender and does nothing when
		/// text-to-speech is off.
		/// </summary>
		private void OnVoiceGuide(object sender, EventArgs e)
		{
			if (!SystemConfig.IsTTSON)
				return;
			if (sender.Equals(switchButton))
			{
				string line1 = TtsHelper.Instance.BuildVoiceGuideSelectionText(
					switchButton.MainText + "," + NotificationAppTextResources.Resources.TV_SID_BUTTON, switchButton.Checked);
				if (isFirstEntered)
				{
					isFirstEntered = false;
					line1 = NotificationAppTextResources.Resources.COM_SID_SETTINGS + "," + line1;
				}
				TtsHelper.Instance.PlayVoiceGuide(line1);
			}
			else if (sender.Equals(selectAllCheckBoxTile))
			{
				// The service count is placed into the guide format, for example 4 for four loaded
				// services, and the checkbox state is added after it.
				string line1 = $"{messageTextInListArea?.Text}," + string.Format(NotificationAppTextResources.Resources.COM_SID_POPUP_WIDGET_SHOW_GUIDE, GetLoadedServiceList().Count);
				TtsHelper.Instance.PlayVoiceGuide(line1 + TtsHelper.Instance.BuildVoiceGuideSelectionText(NotificationAppTextResources.Resources.COM_TV_SID_CHECKBOX, selectAllCheckBoxTile.Checked));
			}
			else if (sender.Equals(PopupOKButton))
			{
				string line1 = NotificationAppTextResources.Resources.COM_SID_OK + ", " + NotificationAppTextResources.Resources.TV_SID_BUTTON;
				// With no services, the no-service message is spoken before the OK button label.
				if (GetLoadedServiceList().Count == 0)
				{
					line1 = NotificationAppTextResources.Resources.TV_SID_NOTI_SERVICE_PROVIDES_NOTI_NOT_USED + ", " + line1;
				}
				TtsHelper.Instance.PlayVoiceGuide(line1);
			}
		}

		/// <summary>
		/// Only key-down is handled; the key is consumed only when a target view is found.
		/// </summary>
		private bool OnPopupKeyEvent(object o, KeyEventArgs e)
		{
			View nextFocusableView = null;
			if (e.Key.State == Key.StateType.Down)
			{
				nextFocusableView = GetNextFocusableView(e.Key.KeyPressedName, FocusManager.Instance.GetCurrentFocusView());
			}

			if (nextFocusableView != null)
			{
				FocusManager.Instance.SetCurrentFocusView(nextFocusableView);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Up from OK goes to the last focused list tile, or to the switch when there is no list;
		/// Up from any list tile goes to select-all. Down from a list tile, or from the switch when
		/// there is no list, goes to OK; other cases return null.
		/// </summary>
		private View GetNextFocusableView(string direction, View curFocusedView)
		{
			switch (direction)
			{
				case "Up":
					if (curFocusedView == PopupOKButton)
					{
						if (HasServiceList())
						{
							if (lastFocusedServiceIndex == -1)
							{
								// Keeps 0 as the remembered index from now on.
								lastFocusedServiceIndex = 0;
							}
							return serviceList.GetLoadedItemView(0, lastFocusedServiceIndex);
						}
						else
						{
							return switchButton;
						}
					}
					else if (curFocusedView is ImageTileBottom)
					{
						return selectAllCheckBoxTile;
					}
					return null;
				case "Down":
					if (curFocusedView is ImageTileBottom ||
						(curFocusedView == switchButton && !HasServiceList()))
					{
						return PopupOKButton;
					}
					return null;
			}
			return null;
		}

		/// <summary>
		/// False both before any list is created and when the loaded service list is empty.
		/// </summary>
		private bool HasServiceList()
		{
			return serviceList != null && GetLoadedServiceList().Count != 0;
		}

		/// <summary>
		/// Adapter that maps groups of ServiceInfo to ImageTileBottom tiles; this popup uses a
		/// single group 0.
		/// </summary>
		private class ServiceListBridge : Bridge
		{
			public List<List<ServiceInfo>> mDatas;

			public ServiceListBridge(List<List<ServiceInfo>> datas)
			{
				mDatas = datas;
			}

			public ServiceListBridge(List<ServiceInfo> datas)
			{
				mDatas = new List<List<ServiceInfo>> { datas };
			}

			public void AddData(int groupIndex, ServiceInfo data)
			{
				mDatas[groupIndex].Add(data);
				NotifyDataAdded(groupIndex, 1);
			}

			public void AddData(int groupIndex, List<ServiceInfo> datas)
			{
				mDatas[groupIndex].AddRange(datas);
				NotifyDataAdded(groupIndex, datas.Count);
			}

			public void RemoveData(int groupIndex, int fromIndex, int removeNum)
			{
				// Out-of-range removals are ignored: with 5 items, removing 3 from index 3 needs 6
				// > 5 and does nothing.
				if (fromIndex < 0 ||
					fromIndex + removeNum > GetItemCount(groupIndex))
				{
					return;
				}

				mDatas[groupIndex].RemoveRange(fromIndex, removeNum);
				NotifyDataRemoved(groupIndex, fromIndex, removeNum);
			}

			/// <summary>
			/// Out-of-range indexes are ignored; data that is not a ServiceInfo is stored as null
			/// by the as cast.
			/// </summary>
			public void UpdateData(int groupIndex, int index, object data)
			{
				if (index < 0 || index >= GetItemCount(groupIndex))
				{
					return;
				}

				mDatas[groupIndex][index] = data as ServiceInfo;
				NotifyDataChanged(groupIndex, index, 1);
			}

			/// <summary>
			/// Clears the old outer list before swapping it, so any other holder of that list sees
			/// it empty.
			/// </summary>
			public void ResetData(List<List<ServiceInfo>> datas)
			{
				mDatas.Clear();
				mDatas = datas;
				NotifyDataReset();
			}

			/// <summary>
			/// Every tile starts blank and unchecked; OnBindItemView fills it from the data, and
			/// 17x25 matches GetItemSize.
			/// </summary>
			public override Component OnCreateItemView(string viewType)
			{
				ImageTileBottom tile = new ImageTileBottom("C_ImageTileBottom_01")
				{
					UnitSize = new UnitSize(17, 25),
					CheckBoxVisibility = true,
					Checked = false,
					MainText = " ",
				};
				return tile;
			}

			/// <summary>
			/// Binds name, icon and checked state from the item's ServiceInfo.
			/// </summary>
			public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
			{
				if (itemView is ImageTileBottom tile)
				{
					var service = mDatas[groupIndex][itemIndex];
					tile.MainText = service.GetTranslatedName();
					tile.MainImageResourceURL = service.service_icon;
					tile.Checked = service.service_onoff_option;
				}
			}

			public override void OnDestroyItemView(Component tile)
			{
				if (tile != null)
				{
					tile.Dispose();
				}
			}

			public override int GetGroupCount()
			{
				return mDatas.Count;
			}

			public override int GetItemCount(int groupIndex)
			{
				return mDatas[groupIndex].Count;
			}

			public override string GetTitleText(int groupIndex)
			{
				return null;
			}

			/// <summary>
			/// Every item has the same 17x25 size, whatever its state.
			/// </summary>
			public override UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
			{
				return new UnitSize(17, 25);
			}
		}
	}
}
