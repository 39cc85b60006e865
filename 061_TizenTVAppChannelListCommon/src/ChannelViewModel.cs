/*
 * Keeps the channel list for a TV channel list screen in step with the category menu. The
 * constructor subscribes to the static category events and starts a background task that loads the
 * current category's service ids and their items. LoadChannels then waits for that task and fills
 * the shared channelItems list. SetListView must run before any category is focused, because the
 * focus handler and the key handler use the view without a null check. Focus changes move a
 * progress bar between tiles, clicks are raised as ChannelItemActivated with the item's service
 * id, and the channel up/down keys page the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.System;

namespace Tizen.TV.App.ChannelList.Common
{
    /// <summary>
    /// Carries the service id of the clicked channel item to ChannelItemActivated subscribers.
    /// </summary>
    public class ChannelItemEventArgs : EventArgs
    {
        public ChannelItemEventArgs(ulong _serviceId)
        {
            ServiceId = _serviceId;
        }
        public ulong ServiceId { get; set; }
    }

    /// <summary>
    /// Keeps one list of channel items that is both the list view's ItemsSource and the target of
    /// category changes; a category change refills it and hands it to the view again.
    /// </summary>
    public class ChannelViewModel
    {
        /// <summary>
        /// Stays null until SetListView runs; only SetFocusToCurrentChannel checks it before use.
        /// </summary>
        private ListBase channelListView = null;
        /// <summary>
        /// The code only clears and adds to this instance and never replaces it, so the list the
        /// view got in SetListView stays the same object.
        /// </summary>
        private List<ChannelItemData> channelItems = new List<ChannelItemData>();
        /// <summary>
        /// Last category loaded on focus; compared with Category's ==, so an equal id and subID on
        /// a different instance still counts as already shown.
        /// </summary>
        private Category previewCategory = null;
        /// <summary>
        /// Started once in the constructor, so its ids belong to the category that was current at
        /// construction time.
        /// </summary>
        private Task<List<ulong>> preloadServiceDataTask;

        public event EventHandler<ChannelItemEventArgs> ChannelItemActivated;

        public ChannelViewModel()
        {
            Logger.Debug("--- begin");

            // These are static events, so category changes from anywhere reach this instance for
            // as long as it stays subscribed.
            CategoryViewModel.CategoryFocused += CategoryFocusedEvent;
            CategoryViewModel.CategorySelected += CategorySelectedEvent;

            // Starting the lookup here lets it overlap view setup; LoadChannels blocks on its
            // result.
            preloadServiceDataTask = PreLoadChannelsAsync();
            Logger.Debug("--- end");
        }

        public void SetListView(ListBase _channelListView)
        {
            Logger.Debug($"_channelListView={_channelListView}");
            channelListView = _channelListView;
            channelListView.SetBridge(new ChannelItemBridge());
            // The view receives the same list object that LoadChannels and the category handler
            // later fill in place.
            channelListView.ItemsSource = channelItems;
            channelListView.ListEvent += ChannelListFocusedEvent;
            channelListView.ItemClickEvent += ChannelListClickEvent;
            channelListView.KeyEvent += ChannelListKeyEvent;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The item list fetched here is not returned: only the ids
        /// go back, and LoadChannels asks ChannelCache again with those ids.
        /// </summary>
        private Task<List<ulong>> PreLoadChannelsAsync()
        {
            return Task.Run(() =>
            {
                Logger.Performance("[BEGIN] PreLoadChannelsAsync::GetCurrentCategory");
                var category = TVSUtil.GetCurrentCategory();
                Logger.Performance("[END] PreLoadChannelsAsync::GetCurrentCategory");
                Logger.Debug("------------- start GetServices");
                Logger.Performance("[BEGIN] PreLoadChannelsAsync::GetServices");
                var serviceIds = TVSUtil.GetServices(category);
                Logger.Performance("[END] PreLoadChannelsAsync::GetServices");

                // retrieve the channel items and cached
                Logger.Performance("[BEGIN] PreLoadChannelsAsync::GetChannelItemData");
                List<ChannelItemData> items = ChannelCache.GetChannelItemData(serviceIds);
                Logger.Performance("[END] PreLoadChannelsAsync::GetChannelItemData");

                return serviceIds;
            });
        }

        /// <summary>
        /// Blocks the calling thread on the preload task; a failure inside the task surfaces here
        /// as an AggregateException. It appends without clearing, so calling it twice lists every
        /// item twice.
        /// </summary>
        public void LoadChannels()
        {
            Logger.Performance("[BEGIN] LoadChannels");
            Logger.Debug("------------- start");

            Logger.Debug("------------- start GetServices");
            Logger.Performance("[BEGIN] LoadChannels::GetServices");
            var serviceIds = preloadServiceDataTask.Result;
            Logger.Performance("[END] LoadChannels::GetServices");
            Logger.Debug("------------- end GetServices");

            {
                Logger.Debug("------------- before GetChannelItemData");
                Logger.Performance("[BEGIN] LoadChannels::GetChannelItemData");
                List<ChannelItemData> items = ChannelCache.GetChannelItemData(serviceIds);
                Logger.Performance("[END] LoadChannels::GetChannelItemData");
                Logger.Debug("------------- after GetChannelItemData");

                Logger.Debug("------------- start channelItems.Add");
                // Unlike the category refill, this loop does no Contains check, so duplicate items
                // from the cache are kept.
                foreach (var item in items)
                {
                    channelItems.Add(item);
                }
                Logger.Debug("------------- end channelItems.Add");
            }

            Logger.Debug("------------- end");
            Logger.Performance("[END] LoadChannels");
        }

        /// <summary>
        /// On a focus change, e.data must be an object array holding the tile losing focus at index
        /// 0 and the tile gaining it at index 1. The bar is hidden on the old tile first, so if the
        /// new tile fails the check below, no tile shows progress.
        /// </summary>
        private void ChannelListFocusedEvent(object sender, ListBase.ListEventArgs e)
        {
            Logger.Debug($"e.EventType={e.EventType}");
            if (e.EventType == ListBase.ListEventType.FocusChange)
            {
                Logger.Debug($"e.param={e.param}");
                foreach (var param in e.param)
                {
                    Logger.Debug($"param={param}");
                }
                Logger.Debug($"e.data={e.data}");
                foreach (var data in (object[])e.data)
                {
                    Logger.Debug($"data={data}");
                }

                TextTileBase from = (TextTileBase)(((object[])e.data)[0]);
                TextTileBase to = (TextTileBase)(((object[])e.data)[1]);
                Logger.Debug($"focusFrom={from}\t focusTo={to}");

                if (from != null)
                {
                    from.ProgressBarVisibility = false;
                }

                if (to != null)
                {
                    ChannelItemData data = to.BindingContext as ChannelItemData;
                    if (data == null)
                    {
                        Logger.Error("Not ChannelItemData");
                        return;
                    }

                    Logger.Debug($"data.Progress=data.Progress={data.Progress};");
                    to.ProgressBarVisibility = true;
                    Logger.Debug($"focusTo.ProgressBarMinValue={to.ProgressBarMinValue}; focusTo.ProgressBarCurrentValue={to.ProgressBarCurrentValue}; focusTo.ProgressBarMaxValue={to.ProgressBarMaxValue}");
                    // Only the current value is set, so Progress must already lie within the
                    // tile's existing minimum and maximum.
                    to.ProgressBarCurrentValue = (int)data.Progress;
                }
            }
        }

        /// <summary>
        /// Moves focus to the item whose service id matches the TV's current service. If that
        /// service is not in the loaded list, for example because another category is being
        /// previewed, focus goes to item 0 instead.
        /// </summary>
        public void SetFocusToCurrentChannel()
        {
            Logger.Debug("------------- start");
            if (channelListView == null)
            {
                Logger.Error("No channelListView set.");
                return;
            }
            ulong currentService = TVSUtil.GetCurrentServiceId();

            Logger.Debug($"currentService={currentService}");

            ChannelItemDataSearch search = new ChannelItemDataSearch(currentService);
            int index = FindIndex<ChannelItemData>(channelItems, 0, channelItems.Count, search.ByServiceId);
            Logger.Debug($"index={index}");

            if (index == -1)
            {
                channelListView.SetFocusTo(0, 0);
            }
            else
            {
                channelListView.SetFocusTo(0, index);
            }
            Logger.Debug("------------- end");
        }

        /// <summary>
        /// Scans from startIndex while i is below count, so count works as an exclusive end index
        /// that is clamped to the list size. With a 5-item list and count 10, it checks indexes 0
        /// to 4 and returns the first match, or -1 if none matches.
        /// </summary>
        int FindIndex<T>(List<T> ts, int startIndex, int count, Predicate<T> match)
        {
            if (startIndex < 0)
                startIndex = 0;
            if (count > ts.Count)
                count = ts.Count;
            for (int i = startIndex; i < count; i++)
            {
                if (match(ts[i]))
                    return i;
            }
            Logger.Debug("not found");
            return -1;
        }

        /// <summary>
        /// When focus moves to a category whose id or subID differs from previewCategory, the list
        /// is emptied and refilled with that category's items, and the view is then handed the list
        /// again. Refocusing an equal category does nothing.
        /// </summary>
        void CategoryFocusedEvent(object obj, CategoryEventArgs e)
        {
            Logger.Debug($"event {e.category.id}, {e.category.subID}");

            if (previewCategory == e.category)
            {
                Logger.Debug("already preview category");
                return;
            }

            Logger.Debug("Need to show different category");

            List<ulong> serviceIds = TVSUtil.GetServices(e.category);
            previewCategory = e.category;

            List<ChannelItemData> items = ChannelCache.GetChannelItemData(serviceIds);
            channelItems.Clear();
            foreach (var item in items)
            {
                // Contains uses ChannelItemData's equality and scans the whole list for each added
                // item, so duplicates returned by the cache are dropped.
                if (!channelItems.Contains(item))
                    channelItems.Add(item);
            }
            // A plain list raises no change events, so the view is reset to it by handing it over again.
            channelListView.ItemsSource = channelItems;
        }

        /// <summary>
        /// Selection makes the category current in the TV system and then refocuses. It does not
        /// reload the list, so the focus works on whatever the last category focus or LoadChannels
        /// put there.
        /// </summary>
        void CategorySelectedEvent(object obj, CategoryEventArgs e)
        {
            Logger.Debug($"event {e.category.id}, {e.category.subID}");
            TVSUtil.SetCurrentCategory(e.category);

            SetFocusToCurrentChannel();
        }

        void ChannelListClickEvent(object sender, ListBase.ItemClickEventArgs arg)
        {
            Logger.Debug($"arg.ItemIndex = {arg.ItemIndex}, arg.Type={arg.Type}");

            // Only these two click types activate a channel; any other type is ignored.
            if (arg.Type == "Execute" || arg.Type == "Click")
            {
                Logger.Debug("");
                // The index is checked against the current list because a category refill can
                // shrink it.
                if (arg.ItemIndex >= 0 && arg.ItemIndex < channelItems.Count)
                {
                    ChannelItemData data = channelItems[arg.ItemIndex];
                    Logger.Debug($"Tuning channel: {data.ServiceId}, {data.ChannelNumber}");
                    ChannelItemActivated?.Invoke(this, new ChannelItemEventArgs(data.ServiceId));
                }
            }
        }

        /// <summary>
        /// Returning true marks the key as consumed. Only key-down events of the two channel keys
        /// are consumed; releases and all other keys pass on.
        /// </summary>
        bool ChannelListKeyEvent(object source, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "XF86LowerChannel")
                {
                    Logger.Debug("page down");
                    channelListView.MoveNextPage();
                    return true;
                }
                else if (e.Key.KeyPressedName == "XF86RaiseChannel")
                {
                    Logger.Debug("page up");
                    channelListView.MovePreviousPage();
                    return true;
                }
            }
            return false;
        }
    }
}
