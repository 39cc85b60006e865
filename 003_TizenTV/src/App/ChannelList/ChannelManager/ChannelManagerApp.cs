/*
 * Drives the channel manager screen. It picks one of two layouts from the window orientation and
 * binds that layout's category, favorite and channel lists to the view models. It also turns
 * remote key presses into exit requests or direct channel entry. Program constructs it and must
 * then call CreateView before LoadData, because the category view model only exists after
 * CreateView. Window resizes can swap the layout and rebind the lists. A successful tune or an
 * Exit/Back key raises the static ExitApp event, which the host uses to close the application.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.CH_Manager;
using static Tizen.NUI.BaseComponents.View;
using static Tizen.NUI.Key;
using static Tizen.TV.App.ChannelList.Common.TVSUtil;

namespace Tizen.TV.App.ChannelList.ChannelManager
{
    public class ChannelManagerApp
    {
        /// <summary>
        /// Static so that the static TuneChannel can raise it. It is raised with this as sender on
        /// Exit/Back keys and with a null sender after a successful tune.
        /// </summary>
        public static event EventHandler ExitApp;

        /// <summary>
        /// Two cached layouts: slot 0 holds the vertical layout used in landscape and slot 1 the
        /// horizontal layout used in portrait. Each is created on first need and then reused.
        /// </summary>
        private IChannelManagerLayout[] channelManagerLayout = new IChannelManagerLayout[2];

        /// <summary>
        /// Index into channelManagerLayout of the layout on screen. It starts at 0 while that slot
        /// is still empty.
        /// </summary>
        private int currentChannelManagerLayout = 0;

        private IChannelManagerLayout GetChannelManagerLayout()
        {
            // Returns null until CreateViews has filled the current slot.
            return channelManagerLayout[currentChannelManagerLayout];
        }

        private ChannelViewModel channelViewModel = new ChannelViewModel();

        /// <summary>
        /// Created in CreateView after the layout exists, so SetViews and LoadData must not run
        /// before it.
        /// </summary>
        private CategoryViewModel categoryViewModel = null;

        /// <summary>
        /// Created lazily on the first key release in WindowKeyEvent.
        /// </summary>
        private NumberInput numberInput = null;

        private ButtonManager buttonManager = new ButtonManager();

        public ChannelManagerApp()
        {
            Logger.Debug("------------- start");
            Window.Instance.Resized += WindowResized;
            Window.Instance.KeyEvent += WindowKeyEvent;

            NumberInput.NumberEntered += NumberEntered;

            Logger.Debug("------------- end");
        }

        /// <summary>
        /// Order matters: CreateViews builds the layout, the category view model is constructed
        /// next, and SetViews then binds both view models to that layout's lists.
        /// </summary>
        public void CreateView()
        {
            Logger.Debug("------------- start");
            CreateViews();
            categoryViewModel = new CategoryViewModel();
            SetViews();
        }

        public void LoadData()
        {
            Logger.Debug("------------- start");

            Logger.Performance("[BEGIN] LoadData");
            channelViewModel.LoadChannels();
            categoryViewModel.LoadCategories();
            // Runs after both lists are loaded so that focus lands on a channel already in the
            // list.
            channelViewModel.SetFocusToCurrentChannel();

            Logger.Debug($"------------- test");

            Logger.Debug($"CheckSupportMinor={CheckSupportMinor()}");
            Logger.Debug($"GetMinorSeparator={GetMinorSeparator()}");

            Logger.Debug("------------- end");
        }

        private void SetViews()
        {
            Logger.Debug("");

            // Binds to whichever layout CreateViews last selected. A null layout only logs an
            // error and leaves the view models unbound.
            IChannelManagerLayout layout = GetChannelManagerLayout();
            if (layout != null)
            {
                channelViewModel.SetListView(layout.ChannelList);
                categoryViewModel.SetListView(layout.CategoryList, layout.FavoriteList);
            }
            else
            {
                Logger.Error("ChannelManagerLayout is null.");
            }
        }

        private bool SortButtonClicked(System.Object sender, KeyEventArgs e)
        {
            Logger.Debug($"e={e}");

            return false;
        }

        /// <summary>
        /// Acts only on a key-down of Return, launching the channel manager application. It returns
        /// false in every case, so the key is not marked as consumed.
        /// </summary>
        private bool EditButtonClicked(System.Object sender, KeyEventArgs e)
        {
            if (e.Key.State != StateType.Down)
            {
                return false;
            }

            if (e.Key.KeyPressedName == "Return")
            {
                Logger.Debug($"sender={sender} e={e}");
                AppLauncher.LaunchApp("org.tizen.channel-manager", null, "");
            }

            return false;
        }

        /// <summary>
        /// Selects the layout for the current orientation and returns true only when it switched
        /// layouts. On a switch the old layout is hidden, the index moves, the target layout is
        /// built if its slot is empty, and then it is shown. For example, the first call in
        /// landscape finds slot 0 empty, so the type check fails, a vertical layout is created and
        /// true is returned. A later call in the same orientation returns false. The layout update
        /// and button refresh run on every call.
        /// </summary>
        bool CreateViews()
        {
            bool reset = false;
            if (Config.IsPortrait())
            {
                Logger.Debug("Portrait");
                if (!(GetChannelManagerLayout() is HorizontalChannelManagerLayout))
                {
                    GetChannelManagerLayout()?.SetVisibility(false);
                    reset = true;
                    currentChannelManagerLayout = 1;
                    if (channelManagerLayout[currentChannelManagerLayout] == null)
                    {
                        channelManagerLayout[currentChannelManagerLayout] = new HorizontalChannelManagerLayout(Window.Instance.GetDefaultLayer());
                    }
                    GetChannelManagerLayout()?.SetVisibility(true);
                }
            }
            else
            {
                Logger.Debug("Horizontal");
                if (!(GetChannelManagerLayout() is VerticalChannelManagerLayout))
                {
                    GetChannelManagerLayout()?.SetVisibility(false);
                    reset = true;
                    currentChannelManagerLayout = 0;
                    if (channelManagerLayout[currentChannelManagerLayout] == null)
                    {
                        channelManagerLayout[currentChannelManagerLayout] = new VerticalChannelManagerLayout(Window.Instance.GetDefaultLayer());
                    }
                    GetChannelManagerLayout()?.SetVisibility(true);
                }
            }

            GetChannelManagerLayout()?.RootLayout.UpdateLayout();
            // Buttons come from the layout now selected, so a switch hands ButtonManager the other
            // layout's button list.
            buttonManager.SetButtons(GetChannelManagerLayout()?.ButtonList);
            buttonManager.UpdateButtonVisibility();

            return reset;
        }

#pragma warning disable IDE0060
        void WindowResized(System.Object sender, Window.ResizedEventArgs e)
        {
            Logger.Fatal($"e={e}");
            // Lists are rebound and focus restored only when the layout actually changed. A resize
            // within the same orientation does nothing more.
            if (CreateViews())
            {
                Logger.Debug("Changed");
                SetViews();
                channelViewModel.SetFocusToCurrentChannel();
            }
        }
#pragma warning restore IDE0060

        /// <summary>
        /// Handles only key releases. Exit always raises ExitApp. Back does so only when number
        /// entry is not in progress, so while digits are being typed Back goes to NumberInput. Any
        /// other key also goes to NumberInput.
        /// </summary>
        private void WindowKeyEvent(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == StateType.Up)
            {
                Logger.Debug("e.Key.KeyPressedName=" + e.Key.KeyPressedName);

                if (numberInput == null)
                {
                    numberInput = new NumberInput();
                }

                if (e.Key.KeyPressedName == "XF86Exit")
                {
                    Logger.Debug("Exit");
                    ExitApp?.Invoke(this, new EventArgs());
                }
                else if (e.Key.KeyPressedName == "XF86Back" &&
                         numberInput?.IsEnabled() != true)
                {
                    Logger.Debug("Back");
                    ExitApp?.Invoke(this, new EventArgs());
                }
                else
                {
                    numberInput?.ProcessKey(e.Key.KeyPressedName);
                }
            }
        }

        /// <summary>
        /// Splits the entered text at the minor separator into a major part and an optional minor
        /// part. Each part is parsed as a plain unsigned 16-bit number with no sign, spaces or
        /// thousands marks, and the matching service is then looked up and tuned. With no separator
        /// the minor stays UInt16.MaxValue, so "7" gives major 7 and minor 65535. An empty or
        /// non-numeric part, or one above 65535, logs an error and returns without tuning.
        /// </summary>
        void NumberEntered(object obj, string number)
        {
            Logger.Debug("Entered " + number);

            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.None;
            System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.InvariantCulture;

            string[] minor_major = number.Split(TVSUtil.GetMinorSeparator(), StringSplitOptions.None);
            ushort major = UInt16.MaxValue;

            if (!UInt16.TryParse(minor_major[0], styles, provider, out major))
            {
                Logger.Error("Fail to parse " + minor_major[0] + " to major");
                return;
            }

            ushort minor = UInt16.MaxValue;
            if (minor_major.Length > 1)
            {
                if (!UInt16.TryParse(minor_major[1], styles, provider, out minor))
                {
                    Logger.Error("Fail to parse " + minor_major[1] + " to minor");
                    return;
                }
            }

            Logger.Debug($"minor={minor}, major={major}");

            ulong serviceId = TVSUtil.GetChannelByMajorMinor(major, minor);
            Logger.Debug($"serviceId={serviceId}");
            // UInt64.MaxValue from the lookup means no matching channel, so nothing is tuned.
            if (serviceId != UInt64.MaxValue)
            {
                TuneChannel(serviceId);
            }
        }

        /// <summary>
        /// On a successful tune it raises ExitApp with a null sender so that the application
        /// closes. A failed tune only logs.
        /// </summary>
        public static void TuneChannel(ulong serviceId)
        {
            Logger.Debug($"serviceId={serviceId}");

            if (TVSUtil.TuneChannel(serviceId))
            {
                Logger.Debug("Tune succesfull. Exiting...");
                ExitApp?.Invoke(null, new EventArgs());
            }
            else
            {
                Logger.Error("Fail to tune");
            }
        }
    }

    /// <summary>
    /// Values run from 0 in declared order, so AddFavorite is 0 and Exit is 11.
    /// </summary>
    public enum ButtonType : int
    {
        AddFavorite = 0,
        RemoveFavorite,
        RenameFavoriteList,
        ChangeOrder,
        LockUnlock,
        RestoreDelete,
        Rename,
        Copy,
        ChangeNumber,
        ChannelSearch,
        RestoreTVPlus,
        Exit
    }
}
