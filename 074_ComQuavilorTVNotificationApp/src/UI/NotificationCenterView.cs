/*
 * Shows a notification center panel made of a background image, a header with a notification count
 * and setting and delete icons, and a body. The body holds either a ListV of notification banners
 * or a "no notifications" message with a close button. Callers change the data through
 * SetNotificationList, AddItem, UpdateItem, DeleteItem and DeleteAll, which go through
 * NotificationListBridge (the list kept as group 0 of a list of lists). Most of these then call
 * OnCountChanged, which updates the header count, switches between the list and the empty area,
 * and may move focus there. Each row is a NotiCenterItem that takes focus itself and moves a
 * highlight across its banner's buttons; rows reach back to the view through the static
 * CurrentView and share a flag that makes the next focused row start on its last button.
 */
using System;
using System.Collections.Generic;
using Com.Quavilor.TV.NotificationApp.Models;
using Tizen.Applications.NotificationEventListener;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Com.Quavilor.TV.NotificationApp.Voice;
using NotificationAppTextResources;


namespace Com.Quavilor.TV.NotificationApp.UI
{
    /// <summary>
    /// Root panel, a flex layout of 78 by 111 units, with the background image and the main linear
    /// layout as its children.
    /// </summary>
    class NotificationCenterView : Layout
    {
        /// <summary>
        /// Subscriptions are stored on the header object rather than on this view, so they go away
        /// when Dispose disposes the header.
        /// </summary>
        public event Action OnDeleteAllButtonClick
        {
            add { header.DeleteIconClick += value; }
            remove { header.DeleteIconClick -= value; }
        }
        public event Action OnSettingButtonClick
        {
            add { header.SettingIconClick += value; }
            remove { header.SettingIconClick -= value; }
        }
        /// <summary>
        /// Raised only from the empty-state close button, by its key handler or its Execute event.
        /// </summary>
        public event Action OnReturnButtonClick;

        private Layout mainLayout;
        private ImageBox bgImage;
        public NotificationCenterHeader header;
        private Layout bodyLayout;
        private Layout listAreaLayout;
        private Layout noNotificationLayout;
        private ListV notiList;
        private ButtonBasicText closeButton;
        private TextBox noNotificationText;
        private Layout closeButtonLayout;
        /// <summary>
        /// True means the next focus on the close button also reads out the "no notifications"
        /// text. It is reset whenever the empty area is rebuilt and on Dispose.
        /// </summary>
        private bool firstEnterIntoCloseButton = true;
        private FluxAnimation disappearAni;
        private FluxAnimation appearAni;
        /// <summary>
        /// Shared by all rows through CurrentView. A row sets it when Up leaves its first button
        /// and the row is not the top one, so the row above starts on its last button. It is
        /// cleared once used, or by Up on the top row or Down on a last button.
        /// </summary>
        private bool flagLastButtonInListItemShouldBeFocused = false;
        /// <summary>
        /// Also used by NotiCenterItem as the row width for image-only banners.
        /// </summary>
        private const int baseLayoutUnitWidth = 78;
        /// <summary>
        /// The most recently built view. Rows use it to reach the bridge, the item count and the
        /// focus flag, so it must be set whenever a row handles focus or keys.
        /// </summary>
        private static NotificationCenterView CurrentView { get; set; }
        public NotificationCenterView() : base(LayoutTypes.Flex)
        {
            UnitSize = new UnitSize(baseLayoutUnitWidth, 111);
            
            bgImage = new ImageBox{SynchronousLoading = true, ResourceUrl = Resource.BannerBG};
            this.Add(bgImage);

            // Main
            mainLayout = new Layout(LayoutTypes.Linear);
            // A padding of 2 units on each side of the header and body column.
            mainLayout.LayoutParam.Padding.Bottom = 2;
            mainLayout.LayoutParam.Padding.Top = 2;
            mainLayout.LayoutParam.Padding.Right = 2;
            mainLayout.LayoutParam.Padding.Left = 2;
            mainLayout.LayoutParam.ItemGap = 0;
            this.Add(mainLayout);
            // The header takes 16 of the 111 units of height; the rest of the column is the body.
            header = new NotificationCenterHeader{ UnitSizeHeight = 16};
            header.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            header.deleteAllIcon.Hide();
            mainLayout.Add(header);
            bodyLayout = new Layout(LayoutTypes.Flex);
            bodyLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bodyLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            mainLayout.Add(bodyLayout);

            // Puts the header above its siblings in drawing order.
            header.RaiseToTop();

            CurrentView = this;

            // Returns true for every touch, so no touch on the panel passes through to views
            // behind it. Only the Down state of the first point is logged.
            TouchEvent += (s, e) =>
            {
                if(e.Touch.GetState(0) == PointStateType.Down) NotiLogger.Info("Touch on Center Area");
                return true;
            };
        }
        /// <summary>
        /// Disposes the children one at a time and sets each field to null, so later calls such as
        /// ItemCount, Bridge and SetFocus see null instead of a disposed view. CurrentView is
        /// cleared only if it still points to this instance (checked by ID), so disposing an older
        /// view keeps a newer view's registration.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if(CurrentView != null && CurrentView.ID == ID)
            {
                CurrentView = null;
            }
            header?.UnparentAndDispose();
            header = null;

            notiList?.UnparentAndDispose();
            notiList = null;

            noNotificationText?.UnparentAndDispose();
            noNotificationText = null;

            closeButton?.UnparentAndDispose();
            closeButton = null;

            closeButtonLayout?.UnparentAndDispose();
            closeButtonLayout = null;

            noNotificationLayout?.UnparentAndDispose();
            noNotificationLayout = null;

            bodyLayout?.UnparentAndDispose();
            bodyLayout = null;

            listAreaLayout?.UnparentAndDispose();
            listAreaLayout = null;

            firstEnterIntoCloseButton = true;
            
            bgImage?.UnparentAndDispose();
            bgImage = null;

            mainLayout?.UnparentAndDispose();
            mainLayout = null;

            if(appearAni != null)
            {
                appearAni.Dispose();
                appearAni = null;
            }
            if (disappearAni != null)
            {
                disappearAni.Dispose();
                disappearAni = null;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Reads the count that OnCountChanged stores in the header. It is 0 once Dispose has
        /// cleared the header.
        /// </summary>
        public int ItemCount { get => header == null ? 0 : header.NotificationCount; }

        /// <summary>
        /// Null when no list exists or when the list's bridge is not a NotificationListBridge.
        /// </summary>
        private NotificationListBridge Bridge => notiList?.GetBridge() as NotificationListBridge;
        private bool IsListVisible => !(notiList == null) && notiList.Visibility;
        public Action OnAnimationFinishedAction { get; private set; }

        /// <summary>
        /// A null list is ignored. A non-empty list replaces any existing list, for example 3 items
        /// build a new list and the header shows 3. An empty list creates nothing, but
        /// OnCountChanged(0) then removes any existing list and shows the empty area.
        /// </summary>
        public void SetNotificationList(List<NotificationInfo> value)
        {
            if (value == null) return;
            if (value.Count != 0)
            {
                CreateListArea(value);
                this.UpdateLayout();
            }
            OnCountChanged(value.Count);
        }

        /// <summary>
        /// Returns the bridge's group 0 list object itself, so changes to it bypass the ListV
        /// notifications.
        /// </summary>
        public List<NotificationInfo> GetNotificationList()
        {
            if (Bridge != null)
            {
                return Bridge.NotificationList;
            }

            return null;
        }

        /// <summary>
        /// Creates an empty list area when none exists, then inserts the item at the top. If its
        /// UniqueId is already present, the existing entry is replaced in place instead. The count
        /// is then read from group 0.
        /// </summary>
        public void AddItem(NotificationInfo info)
        {
            if (notiList == null || Bridge == null)
            {
                CreateListArea(new List<NotificationInfo>());
                this.UpdateLayout();
            }

            if (Bridge == null) return;

            Bridge.AddData(info);
            OnCountChanged(Bridge.GetItemCount(0));
        }
        /// <summary>
        /// Index 0 is updated in place. An item found lower down is removed and added again, which
        /// moves it to the top: an id at index 3 ends up at index 0. An unknown id goes through
        /// AddItem. The moved and replaced cases keep the count the same and skip OnCountChanged.
        /// </summary>
        public void UpdateItem(NotificationInfo info)
        {
            NotiLogger.Info("update. noti : " + info.UniqueId);

            if (notiList == null)
            {
                AddItem(info);
                return;
            }
            if (Bridge == null) return;

            var indexOfData = Bridge.FindIndex(info.UniqueId);
            NotiLogger.Info("returned index : " + indexOfData);
            if (indexOfData == -1)
            {
                AddItem(info);
            }
            else if (indexOfData == 0)
            {
                Bridge.UpdateData(indexOfData, info);
            }
            else
            {
                Bridge.RemoveData(indexOfData, 1);
                Bridge.AddData(info);
            }
        }
        /// <summary>
        /// An unknown id is ignored. After a removal the count is read again, and reaching 0
        /// switches to the empty area.
        /// </summary>
        public void DeleteItem(int uniqueID)
        {
            if (Bridge == null) return;

            var indexOfData = Bridge.FindIndex(uniqueID);
            NotiLogger.Info("remove at " + indexOfData);
            if (indexOfData == -1) return;
            Bridge.RemoveData(indexOfData, 1);
            OnCountChanged(Bridge.GetItemCount(0));
        }
        /// <summary>
        /// Always ends in the empty state, even when no list or bridge exists.
        /// </summary>
        public void DeleteAll()
        {
            Bridge?.RemoveAll();
            OnCountChanged(0);
        }

        /// <summary>
        /// Tries targets in order: nothing while a popup is on, then the list, then the close
        /// button of a visible empty area, then the header's setting icon. In the list case it acts
        /// only when no row is focused (itemIndex -1) and there are items. It then scrolls to the
        /// first row and focuses it.
        /// </summary>
        public void SetFocus()
        {
            NotiLogger.Info("SetFocus");

            if(NotificationApp.Instance.IsPopupOn)
            {
                NotiLogger.Error("Failed to set the focus since Popup is above the notificationCenter");
                return;
            }

            if (IsListVisible)
            {
                notiList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                NotiLogger.Info($"{groupIndex} {itemIndex}");

                if (itemIndex == -1 && ItemCount > 0)
                {
                    notiList.ScrollTo(0, 0);
                    notiList.SetFocusTo(0, 0);
                }
            }
            else if (closeButton != null && noNotificationLayout != null && noNotificationLayout.Visibility)
            {
                FocusManager.Instance.SetCurrentFocusView(closeButton);
            }
            else if (header != null && header.settingIcon != null)
            {
                FocusManager.Instance.SetCurrentFocusView(header.settingIcon);
            }
            else
            NotiLogger.Error("currently no item to be focused");
            
        }

        /// <summary>
        /// Builds the animation once and reuses it. Each call first resets the start values,
        /// opacity 0.5 and scale 0.9, which animate to 1 (opacity over 0 to 200, scale over 0 to
        /// 500 with an elastic curve).
        /// </summary>
        public void Appear()
        {
            if (appearAni == null)
            {
                appearAni = new FluxAnimation();
                appearAni.AnimateTo(this, "Opacity", 1.0f, 0, 200, Style.GetAlphaFunction(AnimationStyle.Basic));
                appearAni.AnimateTo(this, "Scale", new Size(1.0f, 1.0f, 1.0f), 0, 500, Style.GetAlphaFunction(AnimationStyle.Elastic));
            }

            Opacity = 0.5f;
            Scale = new Vector3(0.9f, 0.9f, 0.9f);
            appearAni.Play();
        }

        /// <summary>
        /// Clears focus first so no row or button keeps handling keys while the panel fades out.
        /// Each call builds a new animation. Callbacks add up through +=, so two calls made before
        /// a finish both run when the first animation finishes.
        /// </summary>
        public void Disappear(Action callback = null)
        {
            FocusManager.Instance.ClearFocus();

            disappearAni = new FluxAnimation();
            disappearAni.AnimateTo(this, "Opacity", 0.0f, 0, 200, Style.GetAlphaFunction(AnimationStyle.Basic));
            disappearAni.AnimateTo(this, "Scale", new Size(0.95f, 0.95f, 0.95f), 0, 500, Style.GetAlphaFunction(AnimationStyle.Out));
            disappearAni.Finished += OnDisappearAniFinished;
            if (callback != null)
            {
                OnAnimationFinishedAction += callback;
            }

            disappearAni.Play();
        }

        /// <summary>
        /// Runs all pending callbacks once, then drops them so a later finish does not run them
        /// again.
        /// </summary>
        private void OnDisappearAniFinished(object sender, EventArgs e)
        {
            OnAnimationFinishedAction?.Invoke();
            OnAnimationFinishedAction = null;
        }

        /// <summary>
        /// Removes the list and arms the full close-button announcement. Building the empty area
        /// does nothing if it already exists.
        /// </summary>
        private void ShowNoNotification()
        {
            NotiLogger.Info("Show");

            RemoveNotificationList();
            firstEnterIntoCloseButton = true;

            CreateNoNotificationArea();

            this.UpdateLayout();
        }

        /// <summary>
        /// Disposes the ListV before its container layout.
        /// </summary>
        private void RemoveNotificationList()
        {
            if (notiList != null)
            {
                notiList.UnparentAndDispose();
                notiList = null;
            }
            if (listAreaLayout != null)
            {
                listAreaLayout.UnparentAndDispose();
                listAreaLayout = null;
            }
        }

        /// <summary>
        /// Disposes the close button and the text before the layout that holds them.
        /// </summary>
        private void RemoveNoNotifications()
        {
            if (closeButton != null)
            {
                closeButton.UnparentAndDispose();
                closeButton = null;
            }
            if (noNotificationText != null)
            {
                noNotificationText.UnparentAndDispose();
                noNotificationText = null;
            }
            if (noNotificationLayout != null)
            {
                noNotificationLayout.UnparentAndDispose();
                noNotificationLayout = null;
            }
        }

        /// <summary>
        /// Any previous ListV is disposed first. The caller's list is sorted in place with
        /// NotificationInfo's default comparer, and that same list object becomes the bridge's
        /// group 0. Focus in the list is set to the first row as soon as the bridge is attached.
        /// </summary>
        private void CreateListArea(List<NotificationInfo> notifications)
        {
            if (notiList != null)
            {
                notiList?.UnparentAndDispose();
                notiList = null;
            }

            notiList = new ListV("P_ListV_01");
            notiList.Padding = new Extents(0, 0, 0, 0);
            notiList.Focusable = true;
            notiList.AutoFocusEnabled = true;
            notiList.ColumnGap = 0;
            notiList.RowGap = 1;
            notiList.GroupGap = 0;
            notiList.TitleGap = 0;
            notiList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            notiList.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bodyLayout.Add(notiList);

            notifications.Sort();
            NotificationListBridge bridge = new NotificationListBridge(notifications);
            notiList.SetBridge(bridge);
            notiList.SetFocusTo(0, 0);
            notiList.BounceBackEnabled = false;
            notiList.PushedBackEnabled = false;
            notiList.PressFeedbackEnabled = false;
            // Turns off the list's bounce, pushed-back, press-feedback and remind effects.
            notiList.RemindEnabled = false;
        }

        /// <summary>
        /// Returns at once if the empty area already exists, so repeated zero counts do not stack
        /// layouts. The text box is 64 by 5 units, and a 71-unit gap separates it from a 9-unit
        /// button row aligned to the bottom end.
        /// </summary>
        private void CreateNoNotificationArea()
        {
            if (noNotificationLayout != null) return;
            noNotificationLayout = new Layout(LayoutTypes.Linear);
            noNotificationLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            noNotificationLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            noNotificationLayout.LayoutParam.ItemGap = 71;
            noNotificationLayout.LayoutParam.Padding.Top = 3;
            noNotificationLayout.LayoutParam.Padding.Left = 5;
            noNotificationLayout.LayoutParam.Padding.Right = 5;
            noNotificationLayout.LayoutParam.Padding.Bottom = 3;
            bodyLayout.Add(noNotificationLayout);

            noNotificationText = new TextBox("C_TextBoxSingleLine_01")
            {
                Text = Resources.TV_SID_THERE_NO_NOTIFICATIONS,
                UnitSize = new UnitSize(64, 5),
                PointSize = Constant.T24,
                ThemeTextColorPreset = "CP_Info1100",
                TextWeight = "QuavilorOneUI_400",
                OverflowOption = 2,
            };
            noNotificationText.VerticalAlign = VerticalAlignment.Center;

            closeButtonLayout = new Layout(LayoutTypes.Linear) { UnitSizeHeight = 9 };
            closeButtonLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            closeButtonLayout.LayoutParam.Align = Aligns.BottomEnd;
            closeButtonLayout.LayoutParam.ItemGap = 0;

            closeButton = new ButtonBasicText("C_ButtonBasicText_01", null)
            {
                UnitSize = new UnitSize(39, 9),
                Text = Resources.COM_SID_CLOSE,
            };
            // The key, Execute and focus handlers all live on this button, so they go away when
            // the button is disposed.
            closeButton.KeyEvent += OnReturnButtonKeyEvent;
            closeButton.Execute += OnReturnButtonExecute;
            closeButton.FocusGained += OnReturnButtonFocusGained;
            closeButtonLayout.Add(closeButton);
            noNotificationLayout.Add(noNotificationText);
            noNotificationLayout.Add(closeButtonLayout);

        }

        /// <summary>
        /// With TTS on, the first focus (the first entry into the center, or the first since the
        /// empty area was rebuilt) reads "no notifications", then "Close, button"; later focuses
        /// read only "Close, button". Either way, the first focus clears the app-wide first-entry
        /// flag.
        /// </summary>
        private void OnReturnButtonFocusGained(object sender, EventArgs e)
        {
            if(SystemConfig.IsTTSON)
            {
                string buttonText = closeButton.Text + "," + Resources.TV_SID_BUTTON;
                //first entered into closeButton.
                if ((AppStatus.IsFirstEnterIntoNotificationCenter || firstEnterIntoCloseButton))
                {
                    TtsHelper.Instance.PlayVoiceGuide(Resources.TV_SID_THERE_NO_NOTIFICATIONS + "," + buttonText);
                    AppStatus.IsFirstEnterIntoNotificationCenter = false;
                    firstEnterIntoCloseButton = false;
                }
                else
                {
                    TtsHelper.Instance.PlayVoiceGuide(buttonText);
                }
            }
            else
            {
                if(AppStatus.IsFirstEnterIntoNotificationCenter)
                {
                    AppStatus.IsFirstEnterIntoNotificationCenter = false;
                }
            }
        }

        /// <summary>
        /// The header must not be null. The count decides which body area exists: 0 shows the empty
        /// area, any other value removes it. Focus moves here automatically only when the
        /// notification center is the current view and nothing else holds focus.
        /// </summary>
        private void OnCountChanged(int count)
        {
            header.NotificationCount = count;
            if (count == 0)
            {
                ShowNoNotification();
            }
            else
            {
                RemoveNoNotifications();
            }

            // do set focus automatically when notiCenter is shown.
            if(ViewManager.Instance.Current == ViewManager.Instance.NotiCenter && FocusManager.Instance.GetCurrentFocusView() == null)
            {
                SetFocus();
            }
        }

        /// <summary>
        /// Any pressed key on the close button raises OnReturnButtonClick and is consumed. Key
        /// releases are not handled.
        /// </summary>
        private bool OnReturnButtonKeyEvent(object source, View.KeyEventArgs e)
        {
            if (e.IsPressed())
            {
                OnReturnButtonClick?.Invoke();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises the return action only when the sender is a ButtonBasicText and someone is
        /// subscribed.
        /// </summary>
        private void OnReturnButtonExecute(object source, Component.ExecuteEventArgs e)
        {
            NotiLogger.Error("OnReturnButtonExecute!");
            if (OnReturnButtonClick != null && source as ButtonBasicText != null)
            {
                NotiLogger.Info("Invoke return action");
                OnReturnButtonClick();
            }
        }

        /// <summary>
        /// Adapts a list of groups to the ListV. Every mutator works on group 0 only and follows
        /// each change with the matching Notify call, so the ListV binds again only the rows that
        /// were affected.
        /// </summary>
        public class NotificationListBridge : Bridge
        {
            private List<List<NotificationInfo>> mDatas = null;
            /// <summary>
            /// Group 0, the only group the mutators touch.
            /// </summary>
            public List<NotificationInfo> NotificationList { get => mDatas[0]; }

            /// <summary>
            /// Keeps the caller's outer list as it is, without copying it.
            /// </summary>
            public NotificationListBridge(List<List<NotificationInfo>> datas)
            {
                mDatas = datas;
            }

            public NotificationListBridge(List<NotificationInfo> datas)
            {
                mDatas = new List<List<NotificationInfo>> { datas };
            }

            /// <summary>
            /// Ids stay unique. With ids [5,3], adding 7 gives [7,5,3]. Adding 3 instead replaces
            /// the entry at index 1 in place without moving it, which is why UpdateItem removes an
            /// entry first when it wants it moved to the top.
            /// </summary>
            public void AddData(NotificationInfo data)
            {
                var index = FindIndex(data.UniqueId);
                NotiLogger.Info("add");
                if (index != -1)
                {
                    UpdateData(index, data);
                    return;
                }

                // insert first
                mDatas[0].Insert(0, data);
                NotifyDataInserted(0, 0, 1);
            }
            /// <summary>
            /// The range must lie inside group 0. With 3 items, (2,1) is removed, while (3,1) fails
            /// because 3+1 &gt; 3 and is ignored apart from a log line.
            /// </summary>
            public void RemoveData(int fromIndex, int removeNum)
            {
                if (fromIndex < 0 || fromIndex + removeNum > GetItemCount(0))
                {
                    NotiLogger.Info("return");
                    return;
                }

                NotiLogger.Info("remove");
                mDatas[0].RemoveRange(fromIndex, removeNum);
                NotifyDataRemoved(0, fromIndex, removeNum);
            }
            /// <summary>
            /// Sends a reset instead of per-item removals because the whole group changes.
            /// </summary>
            public void RemoveAll()
            {
                mDatas[0].Clear();
                NotifyDataReset();
            }

            /// <summary>
            /// Indexes outside group 0 are ignored.
            /// </summary>
            public void UpdateData(int index, NotificationInfo data)
            {
                if (index < 0 || index >= GetItemCount(0))
                    return;

                mDatas[0][index] = data;
                NotiLogger.Info("notify " + index);
                NotifyDataChanged(0, index, 1);
            }

            /// <summary>
            /// Linear scan that returns the first index matching uniqueId, or -1. It logs every
            /// entry it passes.
            /// </summary>
            public int FindIndex(int uniqueId)
            {
                for (int i = 0; i < mDatas[0].Count; ++i)
                {
                    NotiLogger.Info($"mDatas[0][{i}] = { mDatas[0][i].UniqueId }/{ mDatas[0][i].TitleText }");
                    if (mDatas[0][i].UniqueId == uniqueId)
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// Empties the previous outer list object before replacing it, so anyone who still
            /// holds that object sees it empty.
            /// </summary>
            public void ResetData(List<List<NotificationInfo>> datas)
            {
                mDatas.Clear();
                mDatas = datas;
                NotifyDataReset();
            }

            /// <summary>
            /// There is one view type: every row is a NotiCenterItem, whatever viewType is.
            /// </summary>
            public override Component OnCreateItemView(string viewType)
            {
                NotiLogger.Info("CreateItemView : " + viewType);
                return new NotiCenterItem();
            }

            /// <summary>
            /// Rebinding a recycled row goes through Bind, which rebuilds its banner. Any other
            /// component type throws InvalidCastException.
            /// </summary>
            public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
            {
                NotiLogger.Info($"OnBindItemView... groupIndex: {groupIndex}, itemIndex: {itemIndex}");

                if (itemView is NotiCenterItem item)
                {
                    item.Bind(mDatas[groupIndex][itemIndex]);
                }
                else
                {
                    throw new InvalidCastException($"the type of item is invalid ({itemView.GetType()})");
                }
            }

            public override void OnDestroyItemView(Component tile)
            {
                NotiLogger.Info($"OnDestroyViewHolder... viewID: {tile?.ID}");

                tile?.Dispose();
            }

            public override int GetGroupCount()
            {
                return mDatas.Count;
            }

            public override int GetItemCount(int groupIndex)
            {
                return mDatas[groupIndex].Count;
            }

            /// <summary>
            /// Titles appear only with more than one group ("Group0", "Group1", ...). A single
            /// group returns null.
            /// </summary>
            public override string GetTitleText(int groupIndex)
            {
                if (mDatas.Count <= 1) return null;
                return "Group" + groupIndex;
            }


            /// <summary>
            /// One list row wrapping a BannerGUI. The row itself is the focus target and its
            /// buttons are made non-focusable. FocusedButtonIndex records which button is
            /// highlighted through FakeMotionHelper, and key events move that index.
            /// </summary>
            public class NotiCenterItem : Component
            {
                /// <summary>
                /// True means the next button announcement reads the full banner text instead of
                /// just the button name.
                /// </summary>
                private bool isFirstEnteredIntoBanner = true;
                public BannerGUI banner;
                public NotificationInfo notification;
                /// <summary>
                /// One divider per row, added again under each newly created banner.
                /// </summary>
                public Component divider = new Component();
                private int focusedButtonIndex = NotAvailable;
                private bool isFocused = false;

                private const int NotAvailable = -1;

                /// <summary>
                /// Always builds a fresh banner. A recycled row first destroys its old banner
                /// together with its handlers and highlight.
                /// </summary>
                public void Bind(NotificationInfo noti)
                {
                    notification = noti;

                    if (banner == null)
                    {
                        NotiLogger.Info("Create Banner");
                        CreateBanner(noti);
                    }
                    else
                    {
                        NotiLogger.Info("Update Banner");

                        DestroyBanner();
                        CreateBanner(noti);
                    }
                }

                /// <summary>
                /// Image-only rows use the full 78-unit width with the banner's height; other rows
                /// take the banner's size. Nothing happens, not even the base layout, while there
                /// is no banner.
                /// </summary>
                public override void UpdateLayout()
                {
                    if(banner != null)
                    {
                        banner.UpdateLayout();

                        if (banner.content.BannerType == BannerViewType.ImageOnly)
                        {
                            UnitSize = new UnitSize(NotificationCenterView.baseLayoutUnitWidth, banner.UnitSize.Height);
                        }
                        else
                        {
                            UnitSize = banner.UnitSize;
                        }

                        base.UpdateLayout();
                    }
                }

                /// <summary>
                /// The value must be a valid button index or -1. The setter removes the highlight
                /// from the old button, highlights the new one and announces it. Setting -1 only
                /// clears the highlight. It does nothing when the banner has no content or buttons.
                /// </summary>
                private int FocusedButtonIndex
                {
                    get => focusedButtonIndex;
                    set
                    {
                        if (banner == null || banner.content == null || banner.content.Buttons == null) return;

                        NotiLogger.Info($"current : {focusedButtonIndex} value: {value}");

                        if (focusedButtonIndex != NotAvailable)
                        {
                            var btn = banner.content.Buttons[FocusedButtonIndex];
                            FakeMotionHelper.FocusOut(btn);
                        }

                        focusedButtonIndex = value;

                        if (focusedButtonIndex != NotAvailable)
                        {
                            var button = banner.content.Buttons[focusedButtonIndex];
                            FakeMotionHelper.FocusIn(button);
                            OnButtonFocused(button.Text);
                        }
                    }
                }

                /// <summary>
                /// Tears down the banner before the divider and then the base component.
                /// </summary>
                protected override void Dispose(DisposeTypes type)
                {
                    DestroyBanner();

                    divider?.UnparentAndDispose();
                    divider = null;

                    base.Dispose(type);
                }

                /// <summary>
                /// Resets the focus state even when there is no banner. The click and focus
                /// handlers are removed and the highlight cleared (through FocusedButtonIndex,
                /// which needs the banner) before the banner is disposed.
                /// </summary>
                public void DestroyBanner()
                {
                    isFocused = false;
                    isFirstEnteredIntoBanner = true;

                    if (banner == null) return;
                    banner.content.ButtonClick -= OnButtonClicked;

                    DeInitializeFakeInteraction();

                    banner.UnparentAndDispose();
                    banner = null;
                }


                /// <summary>
                /// Image-only banners are centered in the row through pivot and parent origin.
                /// UpdateLayout runs before the divider is placed so that UnitSizeWidth and
                /// UnitSizeHeight already reflect the banner. A 78-unit row puts the 64-unit
                /// divider at x = (78-64)/2 = 7, with y equal to the row height, just below the
                /// banner.
                /// </summary>
                private void CreateBanner(NotificationInfo noti)
                {
                    NotiLogger.Info("Create Banner");
                    isFirstEnteredIntoBanner = true;

                    banner = new BannerGUI(noti);
                    banner.content.CreateTimestamp(noti.CreateTime);

                    if (noti.BannerType == BannerViewType.ImageOnly)
                    {
                        banner.PivotPoint = PivotPoint.Center;
                        banner.ParentOrigin = ParentOrigin.Center;
                        banner.PositionUsesPivotPoint = true;
                    }

                    Add(banner);
                    UpdateLayout();

                    divider.UnitSizeWidth = 64;
                    divider.SizeHeight = 1.0f;
                    divider.BackgroundColor = Utility.Hex2Color(0xD8D8D8, 0.2f);
                    Add(divider);
                    divider.UnitPosition = new UnitPosition((this.UnitSizeWidth - divider.UnitSizeWidth)/2, UnitSizeHeight);

                    InitializeFakeInteraction();

                    // Post-show processing of the content runs only after the row is laid out and
                    // wired.
                    banner.content.ProcessContentPostShow();
                }

                /// <summary>
                /// The buttons are made non-focusable so the focus manager moves between rows and
                /// never into a banner; this row's key handler stands in for moving between
                /// buttons. Each subscription here is matched by one in
                /// DeInitializeFakeInteraction.
                /// </summary>
                private void InitializeFakeInteraction()
                {
                    Focusable = true;
                    FocusGained += OnNotiCenterItemFocusGained;
                    FocusLost += OnNotiCenterItemFocusLost;
                    KeyEvent += OnNotiCenterItemKeyEvent;

                    foreach (var btn in banner.content.Buttons)
                    {
                        btn.Focusable = false;
                    }
                    banner.content.ButtonClick += OnButtonClicked;
                }

                private void DeInitializeFakeInteraction()
                {
                    FocusedButtonIndex = NotAvailable;

                    FocusGained -= OnNotiCenterItemFocusGained;
                    FocusLost -= OnNotiCenterItemFocusLost;
                    KeyEvent -= OnNotiCenterItemKeyEvent;
                }

                /// <summary>
                /// Acts only while the row holds focus, and only on key Down. Returning false lets
                /// the ListV move focus to the next row. With 3 buttons at index 2, Up goes to 1,
                /// then 0, and one more Up leaves the row. The row above then starts on its last
                /// button because of the shared flag, unless this is the top row.
                /// </summary>
                private bool OnNotiCenterItemKeyEvent(object source, KeyEventArgs e)
                {
                    if (!isFocused) return false;

                    bool isHandled = false;
                    if (e.Key.State == Key.StateType.Down)
                    {
                        switch (e.Key.KeyPressedName)
                        {
                            case "Up":
                                if(FocusedButtonIndex != 0)
                                {
                                    // When no button is highlighted (-1), Up is still consumed but
                                    // the index does not change.
                                    if (FocusedButtonIndex != NotAvailable) FocusedButtonIndex--;
                                    isHandled = true;
                                    NotiLogger.Info("changed focused button index" + FocusedButtonIndex);
                                }
                                else
                                {
                                    var bridge = NotificationCenterView.CurrentView.Bridge;
                                    if (bridge != null && bridge.FindIndex(this.notification.UniqueId) == 0)
                                    {
                                        NotificationCenterView.CurrentView.flagLastButtonInListItemShouldBeFocused = false;
                                        isHandled = false;
                                    }
                                    else
                                    {
                                        NotificationCenterView.CurrentView.flagLastButtonInListItemShouldBeFocused = true;
                                    }

                                }
                                break;
                            // Down on the last button is left unhandled so the list moves to the
                            // next row, which starts on its first button. With 3 buttons, index 1
                            // goes to 2 and is consumed, while index 2 passes through.
                            case "Down":
                                var isLastButtonFocused = (FocusedButtonIndex == banner.content.Buttons.Length - 1);
                                if (isLastButtonFocused)
                                {
                                    NotificationCenterView.CurrentView.flagLastButtonInListItemShouldBeFocused = false;
                                }
                                else
                                {
                                    if (FocusedButtonIndex != NotAvailable) FocusedButtonIndex++;
                                }

                                isHandled = !isLastButtonFocused;
                                break;
                            // Runs the highlighted button's action, then clears the highlight. The
                            // click may delete this notification.
                            case "Return":
                                if (FocusedButtonIndex != NotAvailable)
                                {
                                    NotiLogger.Info($"{FocusedButtonIndex} button clicked");

                                    OnButtonClicked(FocusedButtonIndex);

                                    FakeMotionHelper.FocusOut(banner.content.Buttons[FocusedButtonIndex]);
                                    FocusedButtonIndex = NotAvailable;
                                    isHandled = true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    return isHandled;
                }

                /// <summary>
                /// Clears the highlight and arms the full banner announcement for the next time the
                /// row gains focus.
                /// </summary>
                private void OnNotiCenterItemFocusLost(object sender, EventArgs e)
                {
                    NotiLogger.Info("NotiCenterItem FocusLost");
                    isFocused = false;
                    if (FocusedButtonIndex != NotAvailable)
                    {
                        FakeMotionHelper.FocusOut(banner.content.Buttons[FocusedButtonIndex]);
                        FocusedButtonIndex = NotAvailable;
                    }
                    isFirstEnteredIntoBanner = true;
                }

                /// <summary>
                /// Uses the shared flag to start on the last button, otherwise on the first.
                /// Setting the index announces it while isFirstEnteredIntoBanner is still true, so
                /// the first announcement on entry reads the full banner text.
                /// </summary>
                private void OnNotiCenterItemFocusGained(object sender, EventArgs e)
                {
                    NotiLogger.Info("NotiCenterItem FocusGained");
                    isFocused = true;

                    if(NotificationCenterView.CurrentView.flagLastButtonInListItemShouldBeFocused)
                    {
                        FocusedButtonIndex = banner.content.Buttons.Length - 1;
                        NotificationCenterView.CurrentView.flagLastButtonInListItemShouldBeFocused = false;
                    }
                    else
                    {
                        FocusedButtonIndex = 0;
                    }
                    
                    isFirstEnteredIntoBanner = false;
                }

                /// <summary>
                /// False whenever the banner, its content or its buttons are missing or empty.
                /// </summary>
                private bool IsValidButtonIndex(int index)
                {
                    if (banner == null ||
                        banner.content == null ||
                        banner.content.Buttons == null ||
                        banner.content.Buttons.Length == 0)
                    {
                        return false;
                    }
                    return index >= 0 && index < banner.content.Buttons.Length;
                }

                /// <summary>
                /// Always runs the app's button action, tagged as coming from "center". A button
                /// whose action extra data carries the remind-requested key keeps the notification;
                /// any other button sends a click event and asks the data controller to delete the
                /// notification.
                /// </summary>
                private void OnButtonClicked(int index)
                {
                    NotificationApp.Instance.PerformNotificationButtonPressedAction(notification, index, "center");

                    // The == true check treats a null notification, action or extra data as "not a
                    // remind request".
                    if (notification?.GetBtnAction(index)?.ExtraData?.TryGet("KEY_NOTIFICATION_REMIND_REQUESTED", out string _) == true)
                    {
                        //Rules : Deleting Notification item when Previewed
                        NotiLogger.Info("HiddenByUser, DisableAutoDelete");
                    }
                    else if (notification != null)
                    {
                        //Rules : Deleting Notification item when CenterShowed
                        NotificationDataController.Instance.SendEvent(notification,
                            UserEventType.NotificationCenterButtonClicked);
                        NotificationDataController.Instance.Delete(notification.AppID, notification.UniqueId);
                    }
                }

                /// <summary>
                /// The message is built before the first-entry flags are cleared, so it reflects
                /// the state before this focus.
                /// </summary>
                private void OnButtonFocused(string buttonText)
                {
                    if(SystemConfig.IsTTSON)
                    {
                        TtsHelper.Instance.PlayVoiceGuide(GetVoiceGuideMessage(FocusedButtonIndex));
                    }

                    if (AppStatus.IsFirstEnterIntoNotificationCenter)
                    {
                        AppStatus.IsFirstEnterIntoNotificationCenter = false;
                    }

                    if (isFirstEnteredIntoBanner)
                    {
                        isFirstEnteredIntoBanner = false;
                    }
                }

                /// <summary>
                /// On the first entry into a banner it reads the full banner text. On the first
                /// entry into the center, that text is preceded by a notification heading and the
                /// item count formatted into a guide string (for example with 3 items). Otherwise
                /// the prefix is null and C# concatenation gives ",&lt;banner text&gt;". Later
                /// moves read "&lt;button text&gt;,&lt;button word&gt;".
                /// </summary>
                private string GetVoiceGuideMessage(int focusedButtonIndex)
                {
                    string voiceGuideMessage;
                    if (isFirstEnteredIntoBanner)
                    {
                        string notificationCenteredGuideMessage = null;
                        string bannerTts = TtsHelper.BuildVoiceText(notification, focusedButtonIndex);

                        // first entered into notificationCenter..
                        if (AppStatus.IsFirstEnterIntoNotificationCenter && NotificationCenterView.CurrentView != null)
                        {
                            NotiLogger.Info("first entered into NotificationCenter.");

                            var notiCenterItemsCount = NotificationCenterView.CurrentView.ItemCount;
                            var notiCenterItemsCountText = string.Format(Resources.COM_SID_POPUP_WIDGET_SHOW_GUIDE, notiCenterItemsCount);
                            notificationCenteredGuideMessage = Resources.COM_SID_VOICE_NOTIFICATION + "," + notiCenterItemsCountText;
                        }

                        voiceGuideMessage = notificationCenteredGuideMessage + "," + bannerTts;
                    }
                    else
                    {
                        // Indexes Buttons directly, so focusedButtonIndex must be a valid index
                        // here, as it is when called from the setter.
                        voiceGuideMessage = banner.content.Buttons[focusedButtonIndex].Text + "," + Resources.TV_SID_BUTTON;
                    }

                    return voiceGuideMessage;
                }
            }
        }
    }

}
