/*
 * Shows a modal popup that lets the user change a source's device type and name, built from a JSON
 * payload given to the static Show method. Show parses the "uiJson" entry into an
 * EditSourceUserData, disposes any earlier popup and registers a new single instance, whose
 * constructor builds the layouts, device list, name field and OK button, focuses the list and
 * starts an idle timer. The list and input handlers share curSelectedIndex, curFocusedIndex,
 * curDeviceName and the two edited flags. The OK button turns that state into a JSON result for
 * the reply callback. OnHide calls Hide, which unregisters the widget and runs the private Dispose
 * that unhooks events, frees every component and clears the static instance.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Widget.Source
{
    /// <summary>
    /// Only one popup exists at a time through the static instance field. ITimer lets the idle
    /// timer call back into OnTimer.
    /// </summary>
    public class EditSourcePopupView : ExternalWidget, ITimer
    {
        public delegate void ButtonSelectHandler(string jsonStr);
        /// <summary>
        /// Popup and content sizes below are in the UI library's UnitSize units, not pixels.
        /// </summary>
        private static readonly int POPUP_WIDTH = 119;
        private static readonly int POPUP_HEIGHT = 89;

        private static readonly int CONTENT_LAYOUT_WIDTH = 49;
        private static readonly int CONTENT_LAYOUT_HEIGHT = 54;

        private static readonly int CONTENT_WIDTH = 49;

        /// <summary>
        /// Passed to the library timer. Each UpdateTimer call restarts it, so the popup is hidden
        /// after this much time with no navigation.
        /// </summary>
        private static readonly uint SHOW_TIME = 30000;

        /// <summary>
        /// Static, so Show and Hide can reach the live popup. Dispose sets it back to null.
        /// </summary>
        private static EditSourcePopupView instance = null;
        /// <summary>
        /// Static and overwritten on each Show call, even when parsing later fails. TryGetValue
        /// leaves it null when the key is absent, which the OK handler tolerates through its
        /// IsNullOrEmpty check.
        /// </summary>
        private static string callbackId = "";

        private ServiceManager.ReplyCallback okButtonHandler;
        private EditSourceUserData editSourceUserData;

        /// <summary>
        /// A null dictionary, a JsonException or any null converted part only logs and returns,
        /// leaving the current popup untouched, because replacement happens only after all three
        /// parts are read.
        /// </summary>
        public static void Show(Dictionary<string, string> editSourceUserData, ServiceManager.ReplyCallback okButtonHandler)
        {
            if (editSourceUserData == null)
            {
                FSLogger.ErrorC("EditSourceUserData is null");
                return;
            }
            editSourceUserData.TryGetValue("callbackId", out callbackId);

            FSLogger.InfoC("callbackId: %s1", callbackId);
            EditSourceUserData localEditSourceUserData = new EditSourceUserData();

            try
            {
                JObject jsonUIJson = JObject.Parse(editSourceUserData["uiJson"]);
                localEditSourceUserData.editSourceInfo = JsonConvert.DeserializeObject<EditSourceInfo>(jsonUIJson["editSourceInfo"].ToString());
                localEditSourceUserData.fixedInfo = JsonConvert.DeserializeObject<FixedInfo>(jsonUIJson["fixedInfo"].ToString());
                localEditSourceUserData.deviceDataList = JsonConvert.DeserializeObject<List<DeviceData>>(jsonUIJson["deviceDataList"].ToString());

                if (localEditSourceUserData.editSourceInfo == null || localEditSourceUserData.fixedInfo == null || localEditSourceUserData.deviceDataList == null)
                {
                    FSLogger.ErrorC("Converted information is null");
                    return;
                }

                // The old popup is unregistered and disposed before the new one is built. Its
                // Dispose nulls instance, which is then reassigned on the next line.
                if (instance != null)
                {
                    BPIFactory.GetInstance().UnregisterWidget(instance);
                    instance.Dispose();
                }

                instance = new EditSourcePopupView(localEditSourceUserData, okButtonHandler);
                BPIFactory.GetInstance().RegisterWidget(instance);
            }
            catch (JsonException e)
            {
                FSLogger.ErrorC(e.Message);
                return;
            }
        }

        /// <summary>
        /// Dispose also sets instance to null, so a later Show does not dispose this popup again.
        /// </summary>
        public static void Hide()
        {
            BPIFactory.GetInstance().UnregisterWidget(instance);
            instance?.Dispose();
        }

        private SourceWidgetPopupBottom editSourcePopup = null;
        private RootLayout editSourcePopupLayout = null;

        private Layout contentLayout = null;
        private Layout leftContentLayout = null;
        private Layout rightContentLayout = null;
        private Layout dividerLayout = null;
        private Layout deviceIconLayout = null;

        private SourceWidgetDivider contentDivider = null;

        private SourceWidgetTextBox leftSubTitle = null;
        private SourceWidgetTextBox rightSubTitle = null;

        private SourceWidgetInputFieldWide nameInputfield = null;

        private SourceWidgetUIPlateRound uiPlateRound = null;
        private SourceWidgetImageBox deviceIcon = null;

        private SourceWidgetListOption deviceList = null;

        private List<DeviceListItemData> dataList = null;

        private int curSelectedIndex = 0;
        private int curFocusedIndex = 0;

        private string curDeviceName = "";
        private bool firstRead = true;

        private bool isSourceNameEdited = false;
        private bool isDeviceTypeEdited = false;

        private string tts = "";
        private CSTimer timer = null;

        /// <summary>
        /// Order matters: CreatePopup makes the popup that CreateContents adds into, and
        /// CreateContents makes deviceList and nameInputfield, which SetMoveFocusPolicy links and
        /// the focus call needs.
        /// </summary>
        private EditSourcePopupView(EditSourceUserData editSourceUserData, ServiceManager.ReplyCallback okButtonHandler)
        {
            this.editSourceUserData = editSourceUserData;
            this.okButtonHandler = okButtonHandler;

            CreatePopup();
            CreateContents();
            CreateButton();

            SetMoveFocusPolicy();
            // The key grab taken here is released by SetUnGrabKey in Dispose.
            WidgetCommon.SetGrabKey();

            FocusManager.Instance.SetCurrentFocusView(deviceList);
            // Focus starts on the device list, at the row preselected in AddDeviceListView.
            BPIFactory.GetInstance().VisibleChange(true, true, DimType.BLACK, true);

            UpdateTimer();
        }

        private void CreatePopup()
        {
            editSourcePopupLayout = new RootLayout(Window.Instance.GetDefaultLayer());
            editSourcePopupLayout.LayoutParam.Align = Aligns.CENTER;

            editSourcePopup = new SourceWidgetPopupBottom("P_PopupBasicBottom_01", new UnitSize(POPUP_WIDTH, POPUP_HEIGHT), editSourceUserData.fixedInfo.popupTitle);
            editSourcePopupLayout.Add(editSourcePopup);
        }

        private void CreateContents()
        {
            /* Create layouts. */
            contentLayout = new Layout(LayoutTypes.HORIZONTAL);
            // Width is both columns plus the divider and the two gaps around it: 49 + 3 + 1 + 3 +
            // 49 = 105.
            contentLayout.UnitSize = new UnitSize((CONTENT_LAYOUT_WIDTH * 2) + 7, CONTENT_LAYOUT_HEIGHT);
            contentLayout.LayoutParam.ItemGap = 3;

            // The popup layout is laid out before CustomHeight is set and content is added to its
            // custom area.
            editSourcePopupLayout.UpdateLayout();
            editSourcePopup.CustomHeight = CONTENT_LAYOUT_HEIGHT;

            // The custom area is adjusted only when an element named "Custom" exists and is a
            // Layout. Otherwise the content is added without the background clear and centering.
            Layout customLayout = editSourcePopup.GetElement("Custom") as Layout;
            if (customLayout != null)
            {
                customLayout.ClearBackground();
                customLayout.LayoutParam.Align = Aligns.CENTER;
            }
            editSourcePopup.AddToCustom(contentLayout);

            leftContentLayout = new Layout(LayoutTypes.VERTICAL);
            leftContentLayout.UnitSize = new UnitSize(CONTENT_LAYOUT_WIDTH, CONTENT_LAYOUT_HEIGHT);
            leftContentLayout.LayoutParam.ItemGap = 2;
            contentLayout.Add(leftContentLayout);

            dividerLayout = new Layout();
            dividerLayout.UnitSize = new UnitSize(1, CONTENT_LAYOUT_HEIGHT);
            dividerLayout.LayoutParam.Padding.Top = 8;
            contentLayout.Add(dividerLayout);
            // The divider is 45 high with 8 of top padding inside the 54-high column, so it stays
            // within the column.
            contentDivider = new SourceWidgetDivider("I_DividerV", new UnitSize(1, 45));

            dividerLayout.Add(contentDivider);

            rightContentLayout = new Layout(LayoutTypes.VERTICAL);
            rightContentLayout.UnitSize = new UnitSize(CONTENT_LAYOUT_WIDTH, CONTENT_LAYOUT_HEIGHT);
            rightContentLayout.LayoutParam.ItemGap = 2;
            contentLayout.Add(rightContentLayout);
            contentLayout.UpdateLayout();
            // end of Create Layout

            /* Create components */
            leftSubTitle = AddSubTitleLabel(editSourceUserData.fixedInfo.deviceIcon, true);
            rightSubTitle = AddSubTitleLabel(editSourceUserData.fixedInfo.editName, false);

            // The list is built before the input field and icon, and both read editSourceUserData.
            // The icon layout is added after the input field, so it sits below it in the right
            // column.
            deviceList = AddDeviceListView();
            nameInputfield = AddInutField(editSourceUserData.editSourceInfo.sourceName);

            deviceIconLayout = new Layout();
            deviceIconLayout.UnitSize = new UnitSize(CONTENT_WIDTH, 30);
            deviceIconLayout.LayoutParam.Align = Aligns.CENTER;
            rightContentLayout.Add(deviceIconLayout);
            rightContentLayout.UpdateLayout();

            uiPlateRound = new SourceWidgetUIPlateRound(new UnitSize(20, 20));
            deviceIconLayout.Add(uiPlateRound);

            // The icon first shows the current source's own icon, the same item that is list row
            // 0.
            deviceIcon = new SourceWidgetImageBox(editSourceUserData.editSourceInfo.sourceData.iconPath, new UnitSize(16, 16));
            uiPlateRound.Add(deviceIcon);
        }

        private void CreateButton()
        {
            // There is only one button, at index 0, labelled with fixedInfo.ok. Its press and
            // focus events both go to ButtonEventHandler.
            editSourcePopup.ButtonCount = 1;
            editSourcePopup.ButtonEvent += ButtonEventHandler;
            editSourcePopup.KeyEvent += KeyPressedHandlerForPopup;

            editSourcePopup.SetButtonText(0, editSourceUserData.fixedInfo.ok);
        }


        private SourceWidgetTextBox AddSubTitleLabel(string text, bool isLeftLayout)
        {
            SourceWidgetTextBox subTitleComponent = new SourceWidgetTextBox("C_TextBoxSingleLine_01", new UnitSize(CONTENT_WIDTH, 6), text);
            subTitleComponent.BindStyle("R_WHITETEXT_BODY1");

            if (isLeftLayout)
            {
                leftContentLayout.Add(subTitleComponent);
            }
            else
            {
                rightContentLayout.Add(subTitleComponent);
            }

            return subTitleComponent;
        }

        private SourceWidgetInputFieldWide AddInutField(string text)
        {
            SourceWidgetInputFieldWide inputFeilds = new SourceWidgetInputFieldWide("C_InputFieldW_01", new UnitSize(CONTENT_WIDTH, 10), text);
            inputFeilds.FocusGained += InputFieldFocusGained;
            inputFeilds.KeyEvent += InputFieldKey;
            inputFeilds.Execute += InputFieldExecute;
            inputFeilds.InputPanelKey += InputPanelKey;
            inputFeilds.TextChanged += InputPanelTextChanged;

            /* Get info of inputtext */
            curDeviceName = text;

            rightContentLayout.Add(inputFeilds);
            inputFeilds.UpdateLayout();

            return inputFeilds;
        }

        /// <summary>
        /// Each handled key returns true even when its direction check fails. For example, RIGHT in
        /// left-to-right layout is consumed and focus stays in the field.
        /// </summary>
        private bool InputFieldKey(object source, View.KeyEventArgs e)
        {
            if (e?.Key?.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case WidgetKeyConst.DOWN:
                        // DOWN goes to the OK button and restarts the idle timer.
                        editSourcePopup.FocusButton();
                        UpdateTimer();

                        return true;

                    case WidgetKeyConst.RETURN:
                        // The idle timer is stopped while the on-screen keyboard is open, so the
                        // popup is not hidden while the user is typing.
                        timer?.Stop(true);
                        nameInputfield.ShowInputPanel();
                        return true;

                    case WidgetKeyConst.RIGHT:
                        // In right-to-left layout the list sits to the right of the field, so
                        // RIGHT returns to the list's last focused row. LEFT below is the
                        // left-to-right mirror of this.
                        if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
                        {
                            deviceList.SetFocusTo(curFocusedIndex);
                            UpdateTimer();
                        }
                        return true;

                    case WidgetKeyConst.LEFT:
                        if (SystemProperty.Instance.UIDirection == UIDirection.LTR)
                        {
                            deviceList.SetFocusTo(curFocusedIndex);
                            UpdateTimer();
                        }
                        return true;

                    case WidgetKeyConst.BACK:
                        // BACK hides the popup without calling the reply callback.
                        BPIFactory.GetInstance().VisibleChange(false, true, DimType.NONE, false);
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Activating the field opens the keyboard the same way RETURN does, with the timer
        /// stopped.
        /// </summary>
        private void InputFieldExecute(object sender, Tizen.TV.FLUX.Component.Component.ExecuteEventArgs e)
        {
            timer?.Stop(true);
            nameInputfield.ShowInputPanel();
        }

        /// <summary>
        /// "Cancel" throws away the typed text by restoring curDeviceName. "Select" keeps it and
        /// marks the name as edited only when it differs. Other key names are ignored.
        /// </summary>
        private void InputPanelKey(object sender, string keyName)
        {
            if (keyName == "Cancel")
            {
                nameInputfield.HideInputPanel();
                nameInputfield.Text = curDeviceName;
            }
            else if (keyName == "Select")
            {
                nameInputfield.HideInputPanel();
                if (curDeviceName != nameInputfield.Text)
                {
                    isSourceNameEdited = true;
                    curDeviceName = nameInputfield.Text;
                }
            }
        }

        /// <summary>
        /// Each text change is read aloud when TTS is enabled.
        /// </summary>
        private void InputPanelTextChanged(object sender, string text)
        {
            PlayInputFieldTts();
        }

        /// <summary>
        /// Row 0 is always the current source itself, with index 0. Rows 1..n come from
        /// deviceDataList, and each DeviceData gets index = position + 1, so a row's position
        /// equals its data index. The preselected row is the last one whose enumType equals
        /// editSourceInfo.deviceType, or row 0 when none matches. Example: a match at
        /// deviceDataList[2] gives curSelectedIndex 3.
        /// </summary>
        private SourceWidgetListOption AddDeviceListView()
        {
            SourceWidgetListOption List = new SourceWidgetListOption("P_ListOption_02", new UnitSize(CONTENT_WIDTH, 45));
            leftContentLayout.Add(List);
            leftContentLayout.UpdateLayout();

            dataList = new List<DeviceListItemData>();

            // Index 0 marks the source's own row. OnItemClickEvent and ButtonEventHandler treat
            // index 0 specially.
            editSourceUserData.editSourceInfo.sourceData.index = 0;
            dataList.Add(new DeviceListItemData(editSourceUserData.editSourceInfo.sourceData));
            List<ListOption.ItemData> itemDataList = new List<ListOption.ItemData>();
            ListOption.ItemData itemDatatypes = new ListOption.ItemData()
            {
                MainText = editSourceUserData.editSourceInfo.sourceData.name,
            };
            itemDataList.Add(itemDatatypes);

            for (int index = 0; index < editSourceUserData.deviceDataList.Count; index++)
            {
                DeviceData deviceData = editSourceUserData.deviceDataList[index];
                deviceData.index = index + 1;
                dataList.Add(new DeviceListItemData(deviceData));

                ListOption.ItemData itemDatatype = new ListOption.ItemData()
                {
                    MainText = editSourceUserData.deviceDataList[index].name,
                };
                itemDataList.Add(itemDatatype);

                if (editSourceUserData.editSourceInfo.deviceType == editSourceUserData.deviceDataList[index].enumType)
                {
                    curSelectedIndex = index + 1;
                }
            }

            // Focus and selection both start on the preselected row, and curFocusedIndex mirrors
            // it.
            List.AddData(itemDataList);
            List.UpdateLayout();
            List.SetFocusTo(curSelectedIndex);
            List.SelectItemIndex = curSelectedIndex;
            curFocusedIndex = curSelectedIndex;


            // Handlers are attached only after the initial focus and selection are set. Any event
            // raised by those calls therefore does not reach ListEventHandler, which uses
            // deviceIcon before it is created.
            List.FocusGained += ListViewFocusGained;
            List.KeyEvent += KeyEventHandlerForListVeiw;
            List.ListEvent += ListEventHandler;
            List.ItemClickEvent += OnItemClickEvent;

            return List;
        }

        /// <summary>
        /// On entering the field, the icon goes back to the selected row's icon. During list
        /// navigation it may have shown another row's icon.
        /// </summary>
        private void InputFieldFocusGained(object sender, EventArgs e)
        {
            UpdateDeviceIcon();
            PlayInputFieldTts();
            UpdateTimer();
        }

        /// <summary>
        /// Returning to the list lands on the last focused row instead of wherever the list would
        /// put focus by default.
        /// </summary>
        private void ListViewFocusGained(object sender, EventArgs e)
        {
            deviceList.SetFocusTo(curFocusedIndex);
        }

        /// <summary>
        /// UP and DOWN are reported as handled on every row, but they act only at the edges. UP on
        /// row 0 refocuses row 0, and DOWN on the last row moves to the OK button. Example: with
        /// four rows, DOWN on row 3 reaches the button.
        /// </summary>
        private bool KeyEventHandlerForListVeiw(object source, View.KeyEventArgs e)
        {
            if (e?.Key?.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case WidgetKeyConst.UP:
                        if (curFocusedIndex == 0)
                        {
                            deviceList.SetFocusTo(curFocusedIndex);
                            UpdateTimer();
                        }

                        return true;

                    case WidgetKeyConst.DOWN:
                        if (curFocusedIndex == dataList.Count - 1)
                        {
                            editSourcePopup.FocusButton();
                            UpdateTimer();
                        }
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clicking a row makes it the selection and replaces the name, so the type counts as
        /// edited and any earlier name edit is cleared. If the user then commits a different name,
        /// the flag is set again.
        /// </summary>
        private void OnItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            isDeviceTypeEdited = true;
            isSourceNameEdited = false;

            deviceList.SelectItemIndex = e.ItemIndex;
            DeviceListItemData item = dataList[deviceList.SelectItemIndex];

            // The source's own row (index 0) restores the saved sourceName when
            // isSourceNameReplaced is "T". Every other row puts in that device's default name.
            nameInputfield.Text = (editSourceUserData.editSourceInfo.isSourceNameReplaced == "T" && item.GetDeviceData().index == 0) ? editSourceUserData.editSourceInfo.sourceName : item.GetDeviceData().name;

            curDeviceName = nameInputfield.Text;
            curSelectedIndex = deviceList.SelectItemIndex;

            UpdateDeviceIcon();

            if (TtsWrapper.GetInstance().FlagEnable())
            {
                // The focused row's name is spoken, not the selected row's.
                tts = dataList[curFocusedIndex].GetDeviceData().name + ".";
                TtsWrapper.GetInstance().Play(tts);
            }
        }

        /// <summary>
        /// Runs for both pressing and focusing the OK button. An out-of-range curSelectedIndex
        /// throws before either case is handled.
        /// </summary>
        private void ButtonEventHandler(object source, PopupBase.ButtonEventArgs e)
        {
            JObject resultJson = new JObject();

            if (curSelectedIndex < 0 || dataList.Count - 1 < curSelectedIndex)
            {
                throw new Exception("curSelectedIndex is invalid");
            }
            else
            {
                DeviceListItemData deviceInfo = dataList[curSelectedIndex];

                // This comparison only logs. It does not stop the result from being built or sent.
                if (editSourceUserData.editSourceInfo.deviceType == deviceInfo.GetDeviceData().enumType.ToString())
                {
                    FSLogger.InfoC("no change : %s1", editSourceUserData.editSourceInfo.deviceType);
                }

                int sourceIndex = deviceInfo.GetDeviceData().index;

                // After a row click with no later name edit, choosing the source's own row reports
                // index -1. Example: click row 0, then OK, gives index -1. Click row 0, edit the
                // name, then OK, gives index 0.
                if (!isSourceNameEdited && isDeviceTypeEdited)
                {
                    if (sourceIndex == 0)
                    {
                        sourceIndex = -1;
                    }
                }

                resultJson.Add("deviceType", deviceInfo.GetDeviceData().enumType);
                resultJson.Add("index", sourceIndex);
                resultJson.Add("sourceName", curDeviceName);

                switch (e.EventType)
                {
                    case PopupBase.EventTypes.MAIN_BUTTON_SELECTED:

                        // The popup is hidden on every press. The callback runs only if the name
                        // or the type was edited, so an unchanged popup closes silently.
                        BPIFactory.GetInstance().VisibleChange(false, true, DimType.NONE, false);

                        if (isSourceNameEdited || isDeviceTypeEdited)
                        {
                            FSLogger.DebugC("[callbackId: %s1] :%s2", callbackId, resultJson.ToString());
                            // The result JSON holds deviceType, index and sourceName. callbackId
                            // is added only when Show received a non-empty one.
                            Dictionary<string, string> result = new Dictionary<string, string>()
                            {
                                { "result", resultJson.ToString() }
                            };

                            if (!string.IsNullOrEmpty(callbackId))
                            {
                                result.Add("callbackId", callbackId);
                            }

                            okButtonHandler?.Invoke(result);
                        }
                        break;

                    case PopupBase.EventTypes.BUTTON_FOCUSED:
                        // When focus reaches the button, the icon is reset to the selected row's
                        // icon. Text that differs from curDeviceName is committed as a name edit,
                        // for example text left in the field without pressing Select.
                        UpdateDeviceIcon();

                        if (curDeviceName != nameInputfield.Text)
                        {
                            isSourceNameEdited = true;
                            curDeviceName = nameInputfield.Text;
                        }

                        if (TtsWrapper.GetInstance().FlagEnable())
                        {
                            tts = editSourceUserData.fixedInfo.ok + ",button.";
                            TtsWrapper.GetInstance().Play(tts);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// From the OK button, UP returns to the list's last focused row. The key toward the input
        /// field moves focus there, which is RIGHT in left-to-right layout and LEFT in
        /// right-to-left layout. BACK hides the popup.
        /// </summary>
        private bool KeyPressedHandlerForPopup(object source, View.KeyEventArgs e)
        {
            if (e?.Key?.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case WidgetKeyConst.UP:
                        deviceList.SetFocusTo(curFocusedIndex);
                        UpdateTimer();

                        return true;

                    case WidgetKeyConst.RIGHT:
                        if (SystemProperty.Instance.UIDirection == UIDirection.LTR)
                        {
                            FocusManager.Instance.SetCurrentFocusView(nameInputfield);
                            UpdateTimer();
                        }
                        return true;

                    case WidgetKeyConst.LEFT:
                        if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
                        {
                            FocusManager.Instance.SetCurrentFocusView(nameInputfield);
                            UpdateTimer();
                        }
                        return true;

                    case WidgetKeyConst.BACK:
                        BPIFactory.GetInstance().VisibleChange(false, true, DimType.NONE, false);

                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only ITEM_FOCUSED is handled. param[3] is used as the focused row, and values outside
        /// 0..Count-1 are ignored.
        /// </summary>
        private void ListEventHandler(object source, ListBase.ListEventArgs e)
        {
            if (e.EventType == ListBase.ListEventType.ITEM_FOCUSED)
            {
                FSLogger.InfoC("ListEventHandler e.param[3] : %d1", e.param[3]);

                if (0 <= e.param[3] && e.param[3] <= dataList.Count - 1)
                {
                    curFocusedIndex = e.param[3];
                    DeviceListItemData item = dataList[curFocusedIndex];
                    // The icon previews the focused row, while UpdateDeviceIcon shows the selected
                    // one. Focus changes alone never change curSelectedIndex.
                    UpdateDeviceIconResourceUrl(item.GetDeviceData().iconPath);

                    if (TtsWrapper.GetInstance().FlagEnable())
                    {
                        // The first spoken focus reads the title, the list label, the item count
                        // through the mixItems format string, and the row name. Later focus
                        // changes read only the row name.
                        if (firstRead)
                        {
                            tts = editSourceUserData.fixedInfo.popupTitle + ","
                            + editSourceUserData.fixedInfo.deviceIcon + ","
                            + string.Format(editSourceUserData.fixedInfo.mixItems, deviceList.NumOfItem.ToString()) + ","
                            + dataList[curFocusedIndex].GetDeviceData().name + ".";
                            firstRead = false;
                        }
                        else
                        {
                            tts = dataList[curFocusedIndex].GetDeviceData().name + ".";
                        }
                        TtsWrapper.GetInstance().Play(tts);
                    }
                }
            }
        }

        /// <summary>
        /// Links the list and the name field horizontally so focus moves between them in the
        /// direction that matches the UI layout.
        /// </summary>
        private void SetMoveFocusPolicy()
        {
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                deviceList.LeftFocusableView = nameInputfield;
                nameInputfield.RightFocusableView = deviceList;
            }
            else
            {
                deviceList.RightFocusableView = nameInputfield;
                nameInputfield.LeftFocusableView = deviceList;
            }
        }

        /// <summary>
        /// When the field has focus, the speech includes its label before the text. Otherwise only
        /// the text is spoken.
        /// </summary>
        private void PlayInputFieldTts()
        {
            if (TtsWrapper.GetInstance().FlagEnable() == false)
            {
                return;
            }

            View view = FocusManager.Instance.GetCurrentFocusView();
            if (view == nameInputfield)
            {
                tts = editSourceUserData.fixedInfo.editName + "," + nameInputfield.Text + ".";
            }
            else
            {
                tts = nameInputfield.Text + ".";
            }

            TtsWrapper.GetInstance().Play(tts);
        }

        /// <summary>
        /// Uses the selected row, not the focused one, and throws when curSelectedIndex is out of
        /// range.
        /// </summary>
        private void UpdateDeviceIcon()
        {
            if (curSelectedIndex < 0 || dataList.Count - 1 < curSelectedIndex)
            {
                throw new Exception("curSelectedIndex is invalid");
            }
            else
            {
                DeviceListItemData item = dataList[curSelectedIndex];
                UpdateDeviceIconResourceUrl(item.GetDeviceData().iconPath);
            }
        }

        /// <summary>
        /// Assigns only on change, so the same image is not loaded again on repeated calls.
        /// </summary>
        private void UpdateDeviceIconResourceUrl(string path)
        {
            if (deviceIcon.ResourceUrl != path)
            {
                deviceIcon.ResourceUrl = path;
            }
        }

        /// <summary>
        /// Releases the key grab first. Each component's handlers are removed before it is
        /// disposed, and children are disposed before the layouts that hold them. Clearing the
        /// timer and the static instance last lets a later Show or Hide start from an empty state.
        /// </summary>
        private void Dispose()
        {
            WidgetCommon.SetUnGrabKey();

            WidgetCommon.DisposeAndEraseComponent(ref rightSubTitle);

            if (nameInputfield != null)
            {
                nameInputfield.FocusGained -= InputFieldFocusGained;
                nameInputfield.KeyEvent -= InputFieldKey;
                nameInputfield.Execute -= InputFieldExecute;
                nameInputfield.InputPanelKey -= InputPanelKey;
                nameInputfield.TextChanged -= InputPanelTextChanged;

                WidgetCommon.DisposeAndEraseComponent(ref nameInputfield);
            }
            WidgetCommon.DisposeAndEraseComponent(ref deviceIcon);
            WidgetCommon.DisposeAndEraseComponent(ref uiPlateRound);

            WidgetCommon.DisposeAndEraseLayout(ref deviceIconLayout);
            WidgetCommon.DisposeAndEraseLayout(ref rightContentLayout);

            WidgetCommon.DisposeAndEraseComponent(ref leftSubTitle);

            if (deviceList != null)
            {
                deviceList.FocusGained -= ListViewFocusGained;
                deviceList.KeyEvent -= KeyEventHandlerForListVeiw;
                deviceList.ListEvent -= ListEventHandler;
                deviceList.ItemClickEvent -= OnItemClickEvent;

                WidgetCommon.DisposeAndEraseComponent(ref deviceList);
            }

            WidgetCommon.DisposeAndEraseLayout(ref leftContentLayout);

            WidgetCommon.DisposeAndEraseComponent(ref contentDivider);
            WidgetCommon.DisposeAndEraseLayout(ref dividerLayout);

            WidgetCommon.DisposeAndEraseLayout(ref contentLayout);

            if (editSourcePopup != null)
            {
                editSourcePopup.ButtonEvent -= ButtonEventHandler;
                editSourcePopup.KeyEvent -= KeyPressedHandlerForPopup;

                WidgetCommon.DisposeAndEraseComponent(ref editSourcePopup);
            }

            WidgetCommon.DisposeAndEraseLayout(ref editSourcePopupLayout);

            tts = null;

            timer?.Stop(true);
            timer = null;
            instance = null;
        }

        /// <summary>
        /// The timer is created once from the library and then restarted by Stop followed by Start.
        /// If no library or timer is available, every timer call does nothing, and failures are
        /// only logged.
        /// </summary>
        private void UpdateTimer()
        {
            try
            {
                if (timer == null)
                {
                    timer = BPIFactory.GetInstance().GetLibrary()?.GetTimer(SHOW_TIME);
                    timer?.SetHandler(this);
                }

                timer?.Stop(true);
                timer?.Start();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't update timer %s1", e.Message);
            }
        }

        /// <summary>
        /// On timeout the popup is hidden the same way BACK hides it.
        /// </summary>
        public bool OnTimer()
        {
            BPIFactory.GetInstance().VisibleChange(false, true, DimType.NONE, false);
            return false;
        }

        public void OnShow()
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Hide disposes this popup and clears the static instance.
        /// </summary>
        public void OnHide()
        {
            FSLogger.InfoC("");
            Hide();
        }
    }
}
