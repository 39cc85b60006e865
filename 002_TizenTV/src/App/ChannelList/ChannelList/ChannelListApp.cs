/*
 * Runs a channel list screen that shows one of two layouts: horizontal at index 0 in landscape, or
 * vertical at index 1 in portrait. It wires each layout's lists and buttons to the channel,
 * category and antenna view models. CreateView must run before LoadData, because it builds the
 * layout, the antenna view model and the category view model that LoadData uses. Window resizes
 * swap the layout and rebind the view models, and window key events handle exit, back and digit
 * keys. An entered number or an activated channel item goes to TuneChannel, which raises ExitApp
 * when tuning succeeds.
 */
using TextResources = Tizen.TV.App.ChannelList.ChannelListTextResources.TextResources;
using System;
using System.Globalization;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.App.ChannelList.ChannelList;
using Tizen.TV.FLUX;
using KeyEventArgs = Tizen.NUI.Window.KeyEventArgs;
using Component = Tizen.TV.FLUX.Component.Component;
using ListBase = Tizen.TV.FLUX.Component.ListBase;

namespace Tizen.TV.App.ChannelList.ChannelList
{
    public class ChannelListApp
    {
        /// <summary>
        /// Raised with this instance as sender for the exit and back keys, and with a null sender
        /// from the static TuneChannel after a successful tune.
        /// </summary>
        public static event EventHandler ExitApp;

        /// <summary>
        /// Returns null until CreateViews has built a layout for the current index, so callers
        /// check for null or use the null-conditional operator.
        /// </summary>
        private IChannelListLayout GetChannelListLayout()
        {
            return channelListLayout[currentChannelListLayout];
        }

        /// <summary>
        /// Each slot is filled once and then kept, so a layout whose orientation returns is shown
        /// again instead of being rebuilt.
        /// </summary>
        private IChannelListLayout[] channelListLayout = new IChannelListLayout[2];
        /// <summary>
        /// Starts at 0 while slot 0 is still empty, so the first landscape CreateViews finds null
        /// rather than a HorizontalChannelListLayout and builds one.
        /// </summary>
        private int currentChannelListLayout = 0;

        /// <summary>
        /// ChannelViewModel
        /// </summary>
        private ChannelViewModel channelViewModel = new ChannelViewModel();

        /// <summary>
        /// CategoryViewModel
        /// </summary>
        private CategoryViewModel categoryViewModel = null;

        /// <summary>
        /// AntennaViewModel of each layout, by the index of channelListLayout
        /// </summary>
        private AntennaViewModel[] antennaViewModel = new AntennaViewModel[2];

        /// <summary>
        /// Created on the first key-down event in WindowKeyEvent, so it is null before any key is
        /// pressed.
        /// </summary>
        private NumberInput numberInput = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelListApp()
        {
            Logger.Debug($"------------- start");
            Window.Instance.Resized += WindowResized;
            Window.Instance.KeyEvent += WindowKeyEvent;
            // NumberEntered is a static event, so this handler receives numbers raised by any
            // NumberInput instance.
            NumberInput.NumberEntered += NumberEntered;
            Logger.Debug($"------------- end");
        }


        /// <summary>
        /// Create the view
        /// </summary>
        public void CreateView()
        {
            Logger.Debug($"------------- start");
            // The antenna view model is created in CreateViews, with the layout whose antenna button
            // it needs.
            CreateAntenna();
            // Create root layer
            CreateViews();
            // An activated channel item reloads the categories and then tunes that channel.
            channelViewModel.ChannelItemActivated += ChannelItemActivatedEvent;

            // The category view model exists only from this point on, so LoadData and
            // AntennaChangedEvent rely on CreateView having run first.
            categoryViewModel = new CategoryViewModel();

            // This local hides the integer field of the same name for the rest of the method.
            IChannelListLayout currentChannelListLayout = GetChannelListLayout();
            if (currentChannelListLayout == null)
            {
                Logger.Error("channelListLayout is null.");
                return;
            }

            SetViews();
            Logger.Debug($"------------- end");
        }

        /// <summary>
        /// Binds the antenna, sort and edit buttons of a layout; runs once for each layout, as
        /// CreateViews builds it, so a layout shown again after a turn keeps its one binding.
        /// </summary>
        private void SetButtons(IChannelListLayout layout)
        {
            // CreateViews sets the index to this layout's slot before calling here, so each layout
            // keeps its own antenna view model in the matching slot.
            antennaViewModel[currentChannelListLayout] = new AntennaViewModel(layout.AntennaButton);
            antennaViewModel[currentChannelListLayout].AntennaChanged += AntennaChangedEvent;
            layout.SortButton.KeyEvent += SortButtonClicked;
            layout.EditButton.KeyEvent += EditButtonClicked;
            layout.EditButton.Text = TextResources.Resources.TV_SID_EDIT_CHANNELS;
        }


        /// <summary>
        /// Load channel list and category list
        /// </summary>
        public void LoadData()
        {
            Logger.Debug($"------------- start");
            Logger.Performance($"[BEGIN] LoadData");

            channelViewModel.LoadChannels();
            categoryViewModel.LoadCategories();
            // Loads only the antenna view model of the layout now shown; the other slot's model is
            // loaded when WindowResized switches to it.
            antennaViewModel[currentChannelListLayout].LoadAntenna();

            Logger.Debug($"------------- start GetChannelListLayout().RootLayout.UpdateLayout");
            Logger.Debug($"------------- end GetChannelListLayout().RootLayout.UpdateLayout");

            Logger.Debug($"------------- end");
            Logger.Performance($"[END] LoadData");
        }

        /// <summary>
        /// Points the channel view model at the current layout's channel list, and the category
        /// view model at its category and favorite lists. Runs after the first build and after each
        /// layout swap, so the view models fill the visible layout.
        /// </summary>
        private void SetViews()
        {
            Logger.Debug($"------------- start");
            IChannelListLayout currentChannelListLayout = GetChannelListLayout();
            if (currentChannelListLayout != null)
            {
                channelViewModel.SetListView(currentChannelListLayout.ChannelList);
                categoryViewModel.SetListView(currentChannelListLayout.CategoryList, currentChannelListLayout.FavoriteList);
            }
            else
            {
                Logger.Error("ChannelListLayout is null.");
                return;
            }
            Logger.Debug($"------------- end");
        }

        private void CreateAntenna()
        {
            Logger.Debug("");
        }

        /// <summary>
        /// Only logs the event; returning false leaves the key event unconsumed.
        /// </summary>
        private bool SortButtonClicked(object sender, View.KeyEventArgs e)
        {
            Logger.Debug($"e={e}");
            return false;
        }

        private bool EditButtonClicked(object sender, View.KeyEventArgs e)
        {
            // Only a key-down of Return launches the channel manager, and every key returns false
            // so the event is not consumed.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Return")
                {
                    Logger.Debug($"sender={sender} e={e}");
                    AppLauncher.LaunchApp("org.tizen.channel-manager");
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when orientation calls for the other layout. Example: in portrait with
        /// the horizontal layout shown, it hides that layout, sets the index to 1, builds and binds
        /// the vertical layout if slot 1 is empty, shows it and returns true. A second call in
        /// portrait finds a VerticalChannelListLayout and returns false.
        /// </summary>
        private bool CreateViews()
        {
            Logger.Debug("------------- start");
            bool channelViewCreated = false;
            if (Config.IsPortrait())
            {
                Logger.Debug("Portrait");
                if (!(GetChannelListLayout() is VerticalChannelListLayout))
                {
                    // On the very first call there is no layout yet, so nothing is hidden.
                    GetChannelListLayout()?.SetVisibility(false);
                    channelViewCreated = true;

                    currentChannelListLayout = 1;
                    if (channelListLayout[currentChannelListLayout] == null)
                    {
                        channelListLayout[currentChannelListLayout] = new VerticalChannelListLayout(Window.Instance.GetDefaultLayer());
                        // Buttons are bound only when a layout is first built, so showing it again
                        // after a turn adds no duplicate handlers.
                        SetButtons(GetChannelListLayout());
                    }

                    GetChannelListLayout()?.SetVisibility(true);
                }
            }
            else
            {
                Logger.Debug("Horizontal");
                if (!(GetChannelListLayout() is HorizontalChannelListLayout))
                {
                    Logger.Debug($"--- start --- Hide currentLayout");
                    GetChannelListLayout()?.SetVisibility(false);
                    Logger.Debug($"--- end --- Hide currentLayout");
                    channelViewCreated = true;

                    currentChannelListLayout = 0;

                    if (channelListLayout[currentChannelListLayout] == null)
                    {
                        Logger.Debug($"--- start --- create HorizontalChannelListLayout");
                        Logger.Performance($"[BEGIN] new HorizontalChannelListLayout");
                        channelListLayout[currentChannelListLayout] =
                            new HorizontalChannelListLayout(Window.Instance.GetDefaultLayer());
                        Logger.Performance($"[END] new HorizontalChannelListLayout");
                        Logger.Debug($"--- end --- create HorizontalChannelListLayout");
                        SetButtons(GetChannelListLayout());
                    }

                    Logger.Debug($"--- start --- Show currentLayout");
                    GetChannelListLayout()?.SetVisibility(true);
                    Logger.Debug($"--- end --- Show currentLayout");
                }
            }

            Logger.Debug("------------- end");
            return channelViewCreated;
        }

        /// <summary>
        /// Any change of antenna or service mode reloads the categories.
        /// </summary>
        private void AntennaChangedEvent(object obj, AntennaChangedArgs e)
        {
            Logger.Debug($"event {e.tvMode.antennaMode}, {e.tvMode.serviceMode}");
            categoryViewModel.LoadCategories();
        }


        private void ChannelItemActivatedEvent(object obj, ChannelItemEventArgs e)
        {
            Logger.Debug($"event {e.ServiceId}");
            categoryViewModel.LoadCategories();
            TuneChannel(e.ServiceId);
        }

        /// <summary>
        /// When application window parameter is changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">The resized event information</param>
        private void WindowResized(object sender, Window.ResizedEventArgs e)
        {
            Logger.Fatal($"e={e}");

            // Only when the layout changed does it rebind the view models, reload the new layout's
            // antenna and refocus the current channel. A resize that keeps the same orientation
            // does nothing more.
            if (CreateViews())
            {
                Logger.Debug("Changed");
                SetViews();
                antennaViewModel[currentChannelListLayout].LoadAntenna();
                channelViewModel.SetFocusToCurrentChannel();
            }
        }

        /// <summary>
        /// Exit, back and number keys are handled
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">The key event information</param>
        private void WindowKeyEvent(object sender, KeyEventArgs e)
        {
            // Only key-down events are acted on; key-up events are ignored.
            if (e.Key.State == Key.StateType.Down)
            {
                Logger.Debug($"e.Key.KeyPressedName={e.Key.KeyPressedName}");
                if (numberInput == null)
                {
                    numberInput = new NumberInput();
                }

                // Exit always raises ExitApp. Back raises it only when a NumberInput exists and
                // reports itself not enabled; otherwise Back and every other key go to ProcessKey.
                if (e.Key.KeyPressedName == "XF86Exit")
                {
                    Logger.Debug("Exit");
                    ExitApp?.Invoke(this, new EventArgs());
                }
                else if (e.Key.KeyPressedName == "XF86Back" && numberInput?.IsEnabled() == false)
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

        private void NumberEntered(object obj, string number)
        {
            // Returns early only when a NumberInput exists and is not enabled. With numberInput
            // null the comparison is false and parsing goes on.
            if (numberInput?.IsEnabled() == false)
            {
                Logger.Debug($"No numberInput in progress");
                return;
            }

            Logger.Debug($"Entered " + number);
            // NumberStyles.None accepts digits only: no sign, whitespace or group separators.
            // Values above 65535 fail TryParse, and the method then returns without tuning.
            NumberStyles style = NumberStyles.None;
            var provider = CultureInfo.InvariantCulture;

            // The first part is the major number and an optional second part is the minor. For
            // example, "7" gives major 7, while "7" followed by the separator and "2" gives major
            // 7 and minor 2.
            string[] splited = number.Split(TVSUtil.GetMinorSeparator());

            ushort major = 0;
            if (!UInt16.TryParse(splited[0], style, provider, out major))
            {
                Logger.Error($"Fail to parse " + splited[0] + " to major");
                return;
            }

            // Stays 0xffff when the input has no minor part, and that value is passed to the
            // lookup.
            UInt16 minor = 0xffff;
            if (splited.Length > 1)
            {
                if (!UInt16.TryParse(splited[1], style, provider, out minor))
                {
                    Logger.Error($"Fail to parse " + splited[1] + " to minor");
                    return;
                }
            }

            Logger.Debug($"minor={minor}, major={major}");

            UInt64 serviceId = TVSUtil.GetChannelByMajorMinor(major, minor);
            Logger.Debug($"serviceId={serviceId}");

            // A lookup result of UInt64.MaxValue is not tuned; any other id is.
            if (serviceId != UInt64.MaxValue)
            {
                TuneChannel(serviceId);
            }
        }

        /// <summary>
        /// Tunes to the channel and exits on success
        /// </summary>
        /// <param name="serviceId">Service id of the channel to tune</param>
        static public void TuneChannel(UInt64 serviceId)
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

        /// <summary>
        /// Puts focus back on the current channel when the app regains focus.
        /// </summary>
        public void FocusGained()
        {
            Logger.Debug($"--------- start");
            channelViewModel.SetFocusToCurrentChannel();
            Logger.Debug($"--------- end");
        }
    }
}
