/*
 * Provides a process-wide hub so parts of the virtual remote can signal each other without holding
 * direct references. One side subscribes to a typed event on EventMgr.Instance, and another side
 * calls the matching On... method. That method writes a line through CommLogger.Error and then
 * invokes every subscriber, if there are any. The singleton is created the first time Instance is
 * read; assigning null drops it and requests a garbage collection, and the next read builds a
 * fresh instance with no subscribers. OnFocusEvent is the only raiser that does more than forward:
 * it updates KeyMemory before notifying listeners. Subscribers run synchronously on the caller's
 * thread, in the order they subscribed, so a raiser returns only after all of them have finished.
 */
using Tizen.TV;
using System;
using Com.Quavilor.TV.VirtualRemote;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Holds no state apart from its event subscriber lists. Every On... method takes its arguments
    /// and passes them unchanged to one event; none of them validates or interprets the values.
    /// </summary>
    internal class EventMgr
    {
        /// <summary>
        /// Backing field for the singleton. It is null until Instance is first read, and again
        /// after null is assigned to Instance.
        /// </summary>
        private static EventMgr instance = null;

        public static EventMgr Instance
        {
            get
            {
                // The constructor is private, so this is the only place an EventMgr is created. A
                // value passed to the setter can therefore only be an instance that came from
                // here.
                if (instance == null) { instance = new EventMgr(); }
                return instance;
            }
            set
            {
                // Replacing the instance does not move any subscriptions across. Handlers
                // registered on the old object are never raised through Instance again, so every
                // component has to subscribe once more on the new one.
                instance = value;
                // Runs only when the hub is being dropped. It asks the runtime to collect now,
                // which can finalize the old EventMgr and log "<< ~EventMgr >>" if nothing else
                // still refers to it.
                if (instance == null) { GC.Collect(); }
            }
        }

        /// <summary>
        /// Passed as-is with ViewChangeEvent to tell listeners which view switch to perform. Each
        /// member names a from/to pair, for example Number2Option. EventMgr never branches on these
        /// values.
        /// </summary>
        public enum ViewChangeType
        {
            Number2Option,
            Channel2Option,
            Option2Number,
            Option2Channel,
            Color2Option,
            Secret2Number,
            Channel2Color,
            Number2Color,
            Option2Color
        }

        /// <summary>
        /// Each delegate/event pair below matches exactly one On... raiser further down. Because
        /// these are field-like events, outside code can only add or remove handlers; invoking is
        /// possible only from inside this class, which is why the raisers exist.
        /// </summary>
        public delegate void ViewChangeEventHandler(ViewChangeType type);
        public event ViewChangeEventHandler ViewChangeEvent;
        public delegate void AppPauseHandler();
        public event AppPauseHandler AppPauseHandlerEvent;
        public delegate void AppTerminateHandler();
        public event AppTerminateHandler AppTerminateHandlerEvent;
        public delegate void ChannelListCountChangeEventHandler(int count);
        public event ChannelListCountChangeEventHandler ChListCntChgEvent;
        public delegate void ChannelToggleEventHandler();
        public event ChannelToggleEventHandler ChToggleEvent;
        public delegate void ChannelFocusInEventHandler(string name);
        public event ChannelFocusInEventHandler ChFocusInEvent;
        public delegate void ChannelFocusOutEventHandler(string name);
        public event ChannelFocusOutEventHandler ChFocusOutEvent;
        public delegate void SetMbrInputBoxHandler(string num);
        public event SetMbrInputBoxHandler SetMbrInputBoxHandlerEvent;
        public delegate void LayoutRotateHandler(bool mode);
        public event LayoutRotateHandler LayoutRotateHandlerEvent;
        public delegate void AppResumeHandler();
        public event AppResumeHandler AppResumeHandlerEvent;
        public delegate void AppIdelHandler();
        public event AppIdelHandler AppIdelHandlerEvent;
        public delegate void TtsReadCompleteHandler();
        public event TtsReadCompleteHandler TtsReadCompleteEvent;
        public delegate void NumLayoutUpdateHandler();
        public event NumLayoutUpdateHandler NumLayoutUpdateEvent;
        public delegate void PlayExitEventHandler();
        public event PlayExitEventHandler PlayExitEvent;
        public delegate void ExitEventHandler();
        public event ExitEventHandler ExitEvent;
        public delegate void KeyReleasedEventHandler(string name);
        public event KeyReleasedEventHandler KeyReleasedEvent;
        /// <summary>
        /// Given to FocusEvent and FocusMenuEvent. OnFocusEvent uses it to decide whether KeyMemory
        /// remembers or forgets the focused key.
        /// </summary>
        public enum FocusState
        {
            On,
            Out
        }
        public delegate void FocusEventHandler(string name, FocusState state);
        public event FocusEventHandler FocusEvent;
        public delegate void LaunchEventHandler(string name);
        public event LaunchEventHandler LaunchEvent;
        /// <summary>
        /// The BtnFocMgr.Move value is forwarded unchanged to subscribers of LayoutMoveEvent.
        /// </summary>
        public delegate void LayoutMoveEventHandler(BtnFocMgr.Move mv);
        public event LayoutMoveEventHandler LayoutMoveEvent;
        public delegate void KeyPressedEventHandler(string name);
        public event KeyPressedEventHandler KeyPressedEvent;
        public delegate void NotifyChannelTitleDisplayEventHandler(bool Display);
        public event NotifyChannelTitleDisplayEventHandler NotifyChannelTitleDisplayEvent;
        public delegate void ChannelDoneFocusInEventHandler(string name);
        public event ChannelDoneFocusInEventHandler ChDoneFocusInEvent;
        public delegate void ChannelDoneFocusOutEventHandler(string name);
        public event ChannelDoneFocusOutEventHandler ChDoneFocusOutEvent;
        public delegate void ChannelUpKeyPressedEventHandler(int groupIndex, int itemIndex);
        public event ChannelUpKeyPressedEventHandler ChannelUpKeyPressedEvent;
        public delegate void FocusMenuEventHandler(FocusState state, int itemIndex);
        public event FocusMenuEventHandler FocusMenuEvent;
        public delegate void RemoveMostChannelEventHandler(int itemIndex);
        public event RemoveMostChannelEventHandler RemoveMostChannelEvent;
        public delegate void DestoryMenuEventHandler();
        public event DestoryMenuEventHandler DestoryMenuEvent;
        public delegate void DestoryTileButtonEventHandler();
        public event DestoryTileButtonEventHandler DestoryTileButtonEvent;
        public delegate void ToggleUpdateEventHandler();
        public event ToggleUpdateEventHandler ToggleUpdateEvent;
        public delegate void ChannelListCreatedEventHandler(bool isCreated);
        public event ChannelListCreatedEventHandler ChannelListCreatedEvent;
        public delegate void RotationEventHandler(bool isLandscape);
        public event RotationEventHandler RotationEvent;

        /// <summary>
        /// Every raiser follows the same pattern: log first, then invoke only if the event has at
        /// least one subscriber. Without that check, raising an event with no subscribers would
        /// throw a NullReferenceException. If a handler throws, the exception propagates to the
        /// caller and the handlers after it are skipped.
        /// </summary>
        public void OnRotationEventHandler(bool isLandscape)
        {
            // The log line is written even when nobody is subscribed, so it shows that a raise was
            // attempted, not that anyone was notified.
            CommLogger.Error("Invok OnRotationEventHandler!!");

            if (RotationEvent != null)
            {
                RotationEvent(isLandscape);
            }
        }

        public void OnChannelListCreatedEventHandler(bool isCreated)
        {
            CommLogger.Error("Invok OnChannelListCreatedEventHandler!!");

            if (ChannelListCreatedEvent != null)
            {
                ChannelListCreatedEvent(isCreated);
            }
        }

        public void OnToggleUpdateEventHandler()
        {
            CommLogger.Error("Invok OnTogleUpdateEventHandler!!");

            if (ToggleUpdateEvent != null)
            {
                ToggleUpdateEvent();
            }
        }      

        public void OnDestoryTileButtonEventHandler()
        {
            CommLogger.Error("Invok OnDestoryTileButtonEventHandler!!");

            if (DestoryTileButtonEvent != null)
            {
                DestoryTileButtonEvent();
            }
        }

        public void OnDestoryMenuEventHandler()
        {
            CommLogger.Error("Invok OnDestoryMenuEventHandler!!");

            if (DestoryMenuEvent != null)
            {
                DestoryMenuEvent();
            }
        }

        /// <summary>
        /// itemIndex is passed on without a range check, so subscribers must handle negative or
        /// stale indexes themselves.
        /// </summary>
        public void OnRemoveMostChannelEventHandler(int itemIndex)
        {
            CommLogger.Error("Invok OnRemoveMostChannelEventHandler!!");

            if (RemoveMostChannelEvent != null)
            {
                RemoveMostChannelEvent(itemIndex);
            }
        }

        /// <summary>
        /// Both the FocusState and the index go straight to FocusMenuEvent. Unlike OnFocusEvent,
        /// this path leaves KeyMemory untouched.
        /// </summary>
        public void OnFocusMenuEventHandler(FocusState state, int itemIndex)
        {
            CommLogger.Error("Invok OnFocusMenuEventHandler!!");

            if (FocusMenuEvent != null)
            {
                FocusMenuEvent(state, itemIndex);
            }
        }

        /// <summary>
        /// groupIndex and itemIndex are forwarded in that order, and neither is validated here.
        /// </summary>
        public void OnChannelUpKeyPressedEventHandler(int groupIndex, int itemIndex)
        {
            CommLogger.Error("Invok ChannelUpKeyPressedEventHandler!!");

            if (ChannelUpKeyPressedEvent != null)
            {
                ChannelUpKeyPressedEvent(groupIndex, itemIndex);
            }
        }

        public void OnNotifyChannelTitleDisplayEvent(bool Display)
        {
            CommLogger.Error("Invok OnChDoneFocusInEvent!!");

            if (NotifyChannelTitleDisplayEvent != null)
            {
                NotifyChannelTitleDisplayEvent(Display);
            }
        }

        public void OnChDoneFocusInEvent(string name)
        {
            CommLogger.Error("Invok OnChDoneFocusInEvent!!");

            if (ChDoneFocusInEvent != null)
            {
                ChDoneFocusInEvent(name);
            }
        }

        public void OnChDoneFocusOutEvent(string name)
        {
            CommLogger.Error("Invok OnChDoneFocusOutEvent!!");

            if (ChDoneFocusOutEvent != null)
            {
                ChDoneFocusOutEvent(name);
            }
        }

        public void OnViewChangeEvent(ViewChangeType type)
        {
            CommLogger.Error("Invok OnViewChangeEvent!!");

            if (ViewChangeEvent != null)
            {
                ViewChangeEvent(type);
            }
        }

        public void OnAppPauseHandlerEvent()
        {
            CommLogger.Error("Invok OnAppPauseHandlerEvent!!");

            if (AppPauseHandlerEvent != null)
            {
                AppPauseHandlerEvent();
            }
        }

        public void OnAppTerminateHandlerEvent()
        {
            CommLogger.Error("Invok OnAppTerminateHandlerEvent!!");

            if (AppTerminateHandlerEvent != null)
            {
                AppTerminateHandlerEvent();
            }
        }           

        /// <summary>
        /// count is forwarded as given, so zero or a negative number reaches subscribers unchanged.
        /// </summary>
        public void OnChListCntChgEvent(int count)
        {
            CommLogger.Error("Invok ChListCntChgEvent!!");

            if (ChListCntChgEvent != null)
            {
                ChListCntChgEvent(count);
            }
        }

        public void OnChToggleEvent()
        {
            CommLogger.Error("Invok OnChToggleEvent!!");

            if (ChToggleEvent != null)
            {
                ChToggleEvent();
            }
        }

        /// <summary>
        /// Raises ChFocusInEvent; the raiser's name says Get while the event's name says In.
        /// </summary>
        public void OnChFocusGetEvent(string name)
        {
            CommLogger.Error("Invok OnChFocusGetEvent!!");

            if (ChFocusInEvent != null)
            {
                ChFocusInEvent(name);
            }
        }

        /// <summary>
        /// Raises ChFocusOutEvent; the raiser's name says Lost while the event's name says Out.
        /// </summary>
        public void OnChFocusLostEvent(string name)
        {
            CommLogger.Error("Invok OnChFocusLostEvent!!");

            if (ChFocusOutEvent != null)
            {
                ChFocusOutEvent(name);
            }
        }

        /// <summary>
        /// num is a string that is forwarded as-is, including null or empty, to
        /// SetMbrInputBoxHandlerEvent.
        /// </summary>
        public void OnSetMbrInputBoxHandlerEvent(string num)
        {
            CommLogger.Error("Invok Layout Rotate Event!!");
            if (SetMbrInputBoxHandlerEvent != null)
            {
                SetMbrInputBoxHandlerEvent(num);
            }
        }

        /// <summary>
        /// mode is the only payload, and subscribers decide what true and false mean; this method
        /// does not interpret it.
        /// </summary>
        public void OnLayoutRotateHandlerEvent(bool mode)
        {
            CommLogger.Error("Invok Layout Rotate Event!!");
            if (LayoutRotateHandlerEvent != null)
            {
                LayoutRotateHandlerEvent(mode);
            }
        }

        public void OnAppResumeHandlerEvent()
        {
            CommLogger.Error("Invok Resume Event!!");
            if (AppResumeHandlerEvent != null)
            {
                AppResumeHandlerEvent();
            }
        }

        public void OnAppIdelHandlerEvent()
        {
            CommLogger.Error("Invok Idel Event!!");
            if (AppIdelHandlerEvent != null)
            {
                AppIdelHandlerEvent();
            }
        }

        public void OnTtsReadCompleteEvent()
        {
            CommLogger.Error("Invok TTS Read Completed Event!!");
            if (TtsReadCompleteEvent != null)
            {
                TtsReadCompleteEvent();
            }
        }

        public void OnNumLayoutUpdateEvent()
        {
            CommLogger.Error("Invok Layout update Event!!");
            if (NumLayoutUpdateEvent != null)
            {
                NumLayoutUpdateEvent();
            }
        }

        public void OnPlayExitEvent()
        {
            CommLogger.Error("Invok Play Exit Event!!");
            if (PlayExitEvent != null)
            {
                PlayExitEvent();
            }
        }

        public void OnExitEvent()
        {
            CommLogger.Error("Invok Exit Event!!");
            if (ExitEvent != null)
            {
                ExitEvent();
            }
        }

        public void OnKeyReleasedEvent(string name)
        {
            CommLogger.Error("Invok Key Release Event!!");
            if (KeyReleasedEvent != null)
            {
                KeyReleasedEvent(name);
            }
        }

        /// <summary>
        /// The order matters: KeyMemory is updated before any FocusEvent handler runs, so a handler
        /// that reads KeyMemory sees the new state. It is updated even when there are no
        /// subscribers. Example: OnFocusEvent("ok", FocusState.On) calls KeyMemory.Rember("ok",
        /// KeyPadCheck.realPadType) and then FocusEvent("ok", On).
        /// </summary>
        public void OnFocusEvent(string name, FocusState state)
        {
            CommLogger.Error("Invok Focus Event!!");
            // Only On stores the key together with the current pad type. Out, or any other cast
            // value, falls to the else branch, which clears the memory without using name.
            if (state == FocusState.On)
            {
                KeyMemory.Rember(name, KeyPadCheck.realPadType);
            }
            else
            {
                // On focus loss the name is not used for KeyMemory, although it is still passed to
                // FocusEvent subscribers.
                KeyMemory.Remove();
            }

            if (FocusEvent != null)
            {
                FocusEvent(name, state);
            }
        }

        public void OnLaunchEvent(string name)
        {
            CommLogger.Error("Invok Launch Event!!");
            if (LaunchEvent != null)
            {
                LaunchEvent(name);
            }
        }

        public void OnLayoutMoveEvent(BtnFocMgr.Move mv)
        {
            CommLogger.Error("Invok Layout Move Event!!");
            if (LayoutMoveEvent != null)
            {
                LayoutMoveEvent(mv);
            }
        }

        public void OnKeyPressedEvent(string name)
        {
            CommLogger.Error("Invok Key Pressed Event!!");
            if (KeyPressedEvent != null)
            {
                KeyPressedEvent(name);
            }
        }

        /// <summary>
        /// Private, so the only way to get an instance is the lazy creation in the Instance getter.
        /// It logs each creation, which makes a re-creation after Instance was set to null visible
        /// in the log.
        /// </summary>
        private EventMgr()
        {
            CommLogger.Error("<< EventMgr >>");
        }

        /// <summary>
        /// Only logs. It runs when the runtime collects an EventMgr that is no longer referenced,
        /// for example after Instance has been set to null and GC.Collect has run.
        /// </summary>
        ~EventMgr()
        {
            CommLogger.Error("<< ~EventMgr >>");
        }

    }
}
