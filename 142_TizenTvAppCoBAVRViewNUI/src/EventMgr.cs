/*
 * Acts as one application-wide hub for UI, focus, entity, channel, setting and lifecycle
 * notifications: components subscribe to the events declared here, and other code raises them
 * through the matching On... methods. Each raiser writes a CommLogger line, except the two entity
 * focus raisers, and then invokes its event only if it has at least one subscriber, so raising
 * with no listeners only logs. Handlers run synchronously on the caller's thread, in subscription
 * order, before the raiser returns. Two raisers do extra work first: OnFocusEvent updates
 * KeyMemory, and OnPlayExitEvent calls AppStates.OnAppHide and raises a HIDE KPI event before
 * PlayExitEvent. All access goes through the lazily created static Instance property.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Holds no state besides the subscriber lists of its events and the static instance. Raisers
    /// read nothing else from this class, so the order in which different events fire is decided by
    /// callers, apart from OnPlayExitEvent, which raises KpiProcessEvent itself.
    /// </summary>
    internal class EventMgr
    {
        /// <summary>
        /// Handler signatures for the events below, each used by exactly one event. Several share
        /// identical parameter lists, such as the four channel focus delegates that each take a
        /// single string, but they are distinct types. A method with a matching signature can still
        /// be subscribed to any of them.
        /// </summary>
        public delegate void KeyPressedEventHandler(string name);
        public delegate void KeyReleasedEventHandler(string name);
        public delegate void LayoutMoveEventHandler(TypeDef.Move mv);
        public delegate void LaunchEventHandler(string name);
        /// <summary>
        /// Handlers always receive both flags explicitly. The defaults of true and false live only
        /// on OnExitEvent and apply when its caller omits them.
        /// </summary>
        public delegate void ExitEventHandler(bool playEmptyTTS, bool IsPreHide);

        /// <summary>
        /// Two-state flag carried by FocusEvent and FocusMenuEvent. OnFocusEvent treats On as the
        /// only case that records a key, and every other value, including Out, as a removal.
        /// </summary>
        public enum FocusState
        {
            On,
            Out
        }
        public delegate void FocusEventHandler(string name, FocusState state);
        public delegate void PlayExitEventHandler(string reason);
        public delegate void NumLayoutUpdateHandler();
        public delegate void TtsReadCompleteHandler();
        public delegate void AppIdelHandler();
        public delegate void AppResumeHandler();
        public delegate void AppTerminateHandler();
        public delegate void LayoutRotateHandler(bool mode);
        public delegate void SetMbrInputBoxHandler(string num);
        public delegate void EntityShowHandler(Entity entity);
        public delegate void EntityHideHandler(Entity entity);
        public delegate void EntityFocusedHandler(Entity entity);
        public delegate void EntityUnFocusedHandler(Entity entity);
        public delegate void EntitySelectedHandler(Entity entity);
        /// <summary>
        /// The from and to integers are passed through unchanged from OnEntityMoveEvent. This is
        /// separate from MoveEntityEventHandler, which carries the current and previous Entity
        /// instead of indices.
        /// </summary>
        public delegate void EntityMoveHandler(Entity entity, int from, int to);
        public delegate void UpdateSettingListHandler(EntityData entityData);
        public delegate void EntityUpdateHandler(EntityData entityData);
        /// <summary>
        /// IsRemoved is only forwarded; nothing in this class interprets it, so its meaning is set
        /// between the caller and the subscribers.
        /// </summary>
        public delegate void EntityUpdateVisibleHandler(EntityData entityData, bool IsRemoved);
        public delegate void ChannelFocusInEventHandler(string name);
        public delegate void ChannelFocusOutEventHandler(string name);
        public delegate void ChannelDoneFocusInEventHandler(string name);
        public delegate void ChannelDoneFocusOutEventHandler(string name);
        public delegate void ChannelToggleEventHandler();
        public delegate void ChannelListCountChangeEventHandler(int count);
        public delegate void AppPauseHandler();
        /// <summary>
        /// Every member has an explicit value from 0 to 17. Reordering the lines or adding new
        /// members therefore leaves the numbers of existing members unchanged, which matters
        /// wherever these values are compared or stored as integers.
        /// </summary>
        public enum ViewChangeType
        {
            Number2Option = 0,
            Channel2Option = 1,
            Settint2Option = 2,
            Option2Number = 3,
            Option2Channel = 4,
            Color2Option = 5,
            Secret2Number = 6,
            Channel2Color = 7,
            Number2Color = 8,
            Option2Color = 9,
            Setting2Color = 10,
            Num2Setting = 11,
            Setting2Num = 12,
            Channel2Setting = 13,
            Setting2Channel = 14,
            Number2Setting = 15,
            Option2Setting = 16,
            Color2Pads = 17
        }

        /// <summary>
        /// Raised through OnViewChangeEvent. SwitchEventHandler below takes the same ViewChangeType
        /// and key string but belongs to the separate SwitchEvent, so subscribing to one never
        /// delivers the other.
        /// </summary>
        public delegate void ViewChangeEventHandler(ViewChangeType type, string key);

        public delegate void NotifyChannelTitleDisplayEventHandler(bool Display);

        public delegate void ChannelUpKeyPressedEventHandler(int groupIndex, int itemIndex);

        public delegate void FocusMenuEventHandler(FocusState state, int itemIndex);

        public delegate void RemoveMostChannelEventHandler(int itemIndex);

        public delegate void DestoryMenuEventHandler();

        public delegate void DestoryTileButtonEventHandler();

        public delegate void ToggleUpdateEventHandler();

        public delegate void ChannelListCreatedEventHandler(bool isCreated);

        public delegate void RotationEventHandler(bool isLandscape);

        public delegate void UpdateLayoutEventHandler();

        public delegate void FinishedDisplaySwitchEventHandler();

        public delegate void SettingFocusInEventHandler(int buttonIndex);

        public delegate void SettingSetFocusEventHandler(int groupIndex, int buttonIndex);

        public delegate void UIShowEventHandler();

        public delegate void UIResumeShowEventHandler();

        public delegate void UIHideEventHandler();

        public delegate void SwitchEventHandler(ViewChangeType ChangeType, string KeyName);

        /// <summary>
        /// The object argument is untyped, so handlers must cast it themselves. OnKpiProcessEvent
        /// supplies null when a caller gives none, and OnPlayExitEvent supplies only the event and
        /// a reason.
        /// </summary>
        public delegate void KpiProcessEventHandler(TypeDef.KPIEvents ev, string reason, object obj);

        public delegate void RequestMenuEventHandler(Entity entity);

        public delegate void ListEditEventHandler(bool flag);

        public delegate void MouseClickItemEventHandler(int group, int index);

        public delegate void PreferenceLocChangeCb(string key);
        public delegate void MoveEntityEventHandler(Entity cur, Entity prev);
        public delegate void TvAccessChangeCb(bool val);


        /// <summary>
        /// C# lets events be invoked only inside the declaring class, so the matching On... method
        /// is the only way for other code to raise each one; outside code can only add or remove
        /// handlers with += and -=. A handler added twice is called twice, and removing it once
        /// leaves one copy subscribed.
        /// </summary>
        public event KeyPressedEventHandler KeyPressedEvent;
        public event KeyReleasedEventHandler KeyReleasedEvent;
        public event LayoutMoveEventHandler LayoutMoveEvent;
        public event LaunchEventHandler LaunchEvent;
        public event ExitEventHandler ExitEvent;
        public event FocusEventHandler FocusEvent;
        public event PlayExitEventHandler PlayExitEvent;
        public event NumLayoutUpdateHandler NumLayoutUpdateEvent;
        public event TtsReadCompleteHandler TtsReadCompleteEvent;
        public event AppIdelHandler AppIdelHandlerEvent;
        public event AppResumeHandler AppResumeHandlerEvent;
        public event AppTerminateHandler AppTerminateHandlerEvent;
        public event LayoutRotateHandler LayoutRotateHandlerEvent;
        public event SetMbrInputBoxHandler SetMbrInputBoxHandlerEvent;
        public event EntityShowHandler EntityShowHandlerEvent;
        public event EntityHideHandler EntityHideHandlerEvent;
        public event EntityFocusedHandler EntityFocusedHandlerEvent;
        public event EntityUnFocusedHandler EntityUnFocusedHandlerEvent;
        public event EntitySelectedHandler EntitySelectedHandlerEvent;
        public event EntityMoveHandler EntityMoveHandlerEvent;
        public event UpdateSettingListHandler UpdateSettingListHandlerEvent;
        public event EntityUpdateHandler EntityUpdateHandlerEvent;
        public event EntityUpdateVisibleHandler EntityUpdateVisibleHandlerEvent;
        public event ChannelFocusInEventHandler ChFocusInEvent;
        public event ChannelFocusOutEventHandler ChFocusOutEvent;
        public event ChannelDoneFocusInEventHandler ChDoneFocusInEvent;
        public event ChannelDoneFocusOutEventHandler ChDoneFocusOutEvent;
        public event ChannelToggleEventHandler ChToggleEvent;
        public event ChannelListCountChangeEventHandler ChListCntChgEvent;
        public event AppPauseHandler AppPauseHandlerEvent;
        public event ViewChangeEventHandler ViewChangeEvent;
        public event NotifyChannelTitleDisplayEventHandler NotifyChannelTitleDisplayEvent;
        public event ChannelUpKeyPressedEventHandler ChannelUpKeyPressedEvent;
        public event FocusMenuEventHandler FocusMenuEvent;
        public event RemoveMostChannelEventHandler RemoveMostChannelEvent;
        public event DestoryMenuEventHandler DestoryMenuEvent;
        public event DestoryTileButtonEventHandler DestoryTileButtonEvent;
        public event ToggleUpdateEventHandler ToggleUpdateEvent;
        public event ChannelListCreatedEventHandler ChannelListCreatedEvent;
        public event RotationEventHandler RotationEvent;
        public event UpdateLayoutEventHandler UpdateLayoutEvent;
        public event FinishedDisplaySwitchEventHandler FinishedDisplaySwitchEvent;
        public event SettingFocusInEventHandler SettingFocusInEvent;
        public event SettingSetFocusEventHandler SettingSetFocusEvent;
        public event UIShowEventHandler UIShowEvent;
        public event UIHideEventHandler UIHideEvent;
        /// <summary>
        /// Declared with UIResumeShowEventHandler and raised only by OnUIResumShowEvent.
        /// </summary>
        public event UIResumeShowEventHandler UIResumShowEvent;
        public event SwitchEventHandler SwitchEvent;
        public event KpiProcessEventHandler KpiProcessEvent;
        public event RequestMenuEventHandler RequestMenuEvent;
        public event ListEditEventHandler ListEditEvent;
        public event MouseClickItemEventHandler MouseClickItemEvent;
        public event PreferenceLocChangeCb PreferenceLocChangeCbEvent;
        public event MoveEntityEventHandler MoveEntityEvent;
        public event TvAccessChangeCb TvAccessChangeCbEvent;

        /// <summary>
        /// Logs, then forwards val. The ?. operator reads the delegate field once, so with no
        /// subscribers nothing happens beyond logging, and a handler removed between the check and
        /// the call cannot cause a null dereference.
        /// </summary>
        public void OnTvAccessChangeCbEvent(bool val)
        {
            CommLogger.Info("Invok OnTvAccessChangeCbEvent!!");
            TvAccessChangeCbEvent?.Invoke(val);
        }
        /// <summary>
        /// Forwards the two entities in the order cur, prev. This is a different event from
        /// EntityMoveHandlerEvent, which OnEntityMoveEvent raises with integer positions.
        /// </summary>
        public void OnMoveEntityEvent(Entity cur, Entity prev)
        {
            CommLogger.Info("Invok OnEntityMoveHandlerEvent!!");
            MoveEntityEvent?.Invoke(cur, prev);
        }
        /// <summary>
        /// A null key concatenates as an empty string in the log line and is still passed to
        /// subscribers unchanged.
        /// </summary>
        public void OnPreferenceLocChangeCbEvent(string key)
        {
            CommLogger.Info("Invok OnPreferenceLocChangeCbEvent "+key+"!!");
            PreferenceLocChangeCbEvent?.Invoke(key);
        }

        /// <summary>
        /// Group and index are forwarded as given, with no range check, so subscribers must handle
        /// out-of-range values.
        /// </summary>
        public void OnMouseClickItemEvent(int group, int index)
        {
            CommLogger.Info($"Invok OnListEditEvent {group}, {index}!!");
            MouseClickItemEvent?.Invoke(group, index);
        }

        public void OnListEditEvent(bool flag)
        {
            CommLogger.Info($"Invok OnListEditEvent {flag}!!");
            ListEditEvent?.Invoke(flag);
        }

        /// <summary>
        /// The ?. on entity keeps the log line from throwing when entity is null. A null entity is
        /// still delivered to RequestMenuEvent handlers.
        /// </summary>
        public void OnRequestMenuEvent(Entity entity)
        {
            CommLogger.Info("Invok OnRequestMenuEvent "+entity?.ID+"!!");
            RequestMenuEvent?.Invoke(entity);
        }

        public void OnEntityMoveEvent(Entity entity, int from, int to)
        {
            CommLogger.Info($"Invok OnEntityMoveEvent {from}, {to}!!");
            EntityMoveHandlerEvent?.Invoke(entity, from, to);
        }

        /// <summary>
        /// Callers may omit reason and obj, in which case handlers receive an empty string and
        /// null. Both OnPlayExitEvent and outside code reach KpiProcessEvent through this method.
        /// </summary>
        public void OnKpiProcessEvent(TypeDef.KPIEvents ev, string reason = "", object obj = null)
        {
            CommLogger.Info("Invok OnKpiProcessEvent!!");
            KpiProcessEvent?.Invoke(ev, reason, obj);
        }

        /// <summary>
        /// SwitchEvent and ViewChangeEvent are independent, so a caller that needs both groups of
        /// subscribers notified must call both raisers.
        /// </summary>
        public void OnSwitchEvent(ViewChangeType ChangeType, string KeyName)
        {
            CommLogger.Info("Invok OnSwitchEvent!!");
            SwitchEvent?.Invoke(ChangeType, KeyName);
        }

        public void OnUIShowEvent()
        {
            CommLogger.Info("[BPIEVENT]: Invok OnUIShowEvent!!");
            UIShowEvent?.Invoke();
        }

        /// <summary>
        /// Raises UIResumShowEvent. This is distinct from UIShowEvent, so subscribers to one are
        /// not told about the other.
        /// </summary>
        public void OnUIResumShowEvent()
        {
            CommLogger.Info("[BPIEVENT]: Invok OnUIResumShowEvent!!");
            UIResumShowEvent?.Invoke();
        }

        public void OnUIHideEvent()
        {
            CommLogger.Info("[BPIEVENT]: Invok OnUIHideEvent!! ");
            UIHideEvent?.Invoke();
        }

        /// <summary>
        /// buttonIndex is forwarded unchecked. OnSettingSetFocusEventHandler below is a different
        /// event that also carries a group index.
        /// </summary>
        public void OnSettingFocusInEventHandler(int buttonIndex)
        {
            CommLogger.Info("Invok SettingFocusInEventHandler!!");
            SettingFocusInEvent?.Invoke(buttonIndex);
        }

        public void OnSettingSetFocusEventHandler(int groupIndex, int buttonIndex)
        {
            CommLogger.Info("Invok SettingSetFocusEventHandler!!");
            SettingSetFocusEvent?.Invoke(groupIndex, buttonIndex);
        }

        public void OnFinishedDisplaySwitchEventHandler()
        {
            CommLogger.Info("Invok FinishedDisplaySwitchEventHandler!!");
            FinishedDisplaySwitchEvent?.Invoke();
        }

        public void OnUpdateLayoutEventHandler()
        {
            CommLogger.Info("Invok UpdateLayoutEventHandler!!");
            UpdateLayoutEvent?.Invoke();
        }

        public void OnRotationEventHandler(bool isLandscape)
        {
            CommLogger.Info("Invok OnRotationEventHandler!!");
            RotationEvent?.Invoke(isLandscape);
        }

        public void OnChannelListCreatedEventHandler(bool isCreated)
        {
            CommLogger.Info("Invok OnChannelListCreatedEventHandler!!");
            ChannelListCreatedEvent?.Invoke(isCreated);
        }

        public void OnToggleUpdateEventHandler()
        {
            CommLogger.Info("Invok OnTogleUpdateEventHandler!!");
            ToggleUpdateEvent?.Invoke();
        }

        public void OnDestoryTileButtonEventHandler()
        {
            CommLogger.Info("Invok OnDestoryTileButtonEventHandler!!");
            DestoryTileButtonEvent?.Invoke();
        }

        public void OnDestoryMenuEventHandler()
        {
            CommLogger.Info("Invok OnDestoryMenuEventHandler!!");
            DestoryMenuEvent?.Invoke();
        }

        /// <summary>
        /// Passes only the item index. Any lookup of the matching channel is left to subscribers.
        /// </summary>
        public void OnRemoveMostChannelEventHandler(int itemIndex)
        {
            CommLogger.Info("Invok OnRemoveMostChannelEventHandler!!");
            RemoveMostChannelEvent?.Invoke(itemIndex);
        }

        /// <summary>
        /// Unlike OnFocusEvent, this raiser leaves KeyMemory untouched for either state.
        /// </summary>
        public void OnFocusMenuEventHandler(FocusState state, int itemIndex)
        {
            CommLogger.Info("Invok OnFocusMenuEventHandler!!");
            FocusMenuEvent?.Invoke(state, itemIndex);
        }

        public void OnChannelUpKeyPressedEventHandler(int groupIndex, int itemIndex)
        {
            CommLogger.Info("Invok ChannelUpKeyPressedEventHandler!!");
            ChannelUpKeyPressedEvent?.Invoke(groupIndex,itemIndex);
        }

        /// <summary>
        /// Display is forwarded unchanged to NotifyChannelTitleDisplayEvent.
        /// </summary>
        public void OnNotifyChannelTitleDisplayEvent(bool Display)
        {
            CommLogger.Info("Invok OnChDoneFocusInEvent!!");
            NotifyChannelTitleDisplayEvent?.Invoke(Display);
        }
        public void OnChDoneFocusInEvent(string name)
        {
            CommLogger.Info("Invok OnChDoneFocusInEvent!!");
            ChDoneFocusInEvent?.Invoke(name);
        }

        public void OnChDoneFocusOutEvent(string name)
        {
            CommLogger.Info("Invok OnChDoneFocusOutEvent!!");
            ChDoneFocusOutEvent?.Invoke(name);
        }

        public void OnViewChangeEvent(ViewChangeType type, string key)
        {
            CommLogger.Info("Invok OnViewChangeEvent!!");
            ViewChangeEvent?.Invoke(type, key);
        }

        public void OnAppPauseHandlerEvent()
        {
            CommLogger.Info("Invok OnAppPauseHandlerEvent!!");
            AppPauseHandlerEvent?.Invoke();
        }

        public void OnAppTerminateHandlerEvent()
        {
            CommLogger.Info("Invok OnAppTerminateHandlerEvent!!");
            AppTerminateHandlerEvent?.Invoke();
        }

        /// <summary>
        /// count is forwarded as given, including zero or negative values.
        /// </summary>
        public void OnChListCntChgEvent(int count)
        {
            CommLogger.Info("Invok ChListCntChgEvent!!");
            ChListCntChgEvent?.Invoke(count);
        }
        public void OnChToggleEvent()
        {
            CommLogger.Info("Invok OnChToggleEvent!!");
            ChToggleEvent?.Invoke();
        }

        /// <summary>
        /// Raises ChFocusInEvent, so subscribers listen under the In name while callers use the Get
        /// name.
        /// </summary>
        public void OnChFocusGetEvent(string name)
        {
            CommLogger.Info("Invok OnChFocusGetEvent!!");
            ChFocusInEvent?.Invoke(name);
        }

        /// <summary>
        /// Raises ChFocusOutEvent, the counterpart of OnChFocusGetEvent.
        /// </summary>
        public void OnChFocusLostEvent(string name)
        {
            CommLogger.Info("Invok OnChFocusLostEvent!!");
            ChFocusOutEvent?.Invoke(name);
        }

        public void OnEntityUpdateVisibleHandlerEvent(EntityData entityData, bool IsRemoved)
        {
            CommLogger.Info("Invok EntityUpdateVisibleHandlerEvent!!");
            EntityUpdateVisibleHandlerEvent?.Invoke(entityData, IsRemoved);
        }

        /// <summary>
        /// EntityUpdateHandlerEvent and UpdateSettingListHandlerEvent both carry an EntityData but
        /// are separate events, so each update reaches only the subscribers of the event whose
        /// raiser was called.
        /// </summary>
        public void OnEntityUpdateEvent(EntityData entityData)
        {
            CommLogger.Info("Invok OnEntityUpdateEvent!!");
            EntityUpdateHandlerEvent?.Invoke(entityData);
        }

        public void OnUpdateSettingListEvent(EntityData entityData)
        {
            CommLogger.Info("Invok OnUpdateSettingListEvent!!");
            UpdateSettingListHandlerEvent?.Invoke(entityData);
        }

        public void OnEntityShowEvent(Entity entity)
        {
            CommLogger.Info("Invok OnEntityShowEvent!!");
            EntityShowHandlerEvent?.Invoke(entity);
        }

        public void OnEntityHideEvent(Entity entity)
        {
            CommLogger.Info("Invok OnEntityHideEvent!!");
            EntityHideHandlerEvent?.Invoke(entity);
        }

        /// <summary>
        /// Raises without logging, unlike the neighbouring entity raisers. The same holds for
        /// OnEntityUnFocusedEvent.
        /// </summary>
        public void OnEntityFocusedEvent(Entity entity)
        {
            EntityFocusedHandlerEvent?.Invoke(entity);
        }
        public void OnEntityUnFocusedEvent(Entity entity)
        {
            EntityUnFocusedHandlerEvent?.Invoke(entity);
        }

        /// <summary>
        /// Raises EntitySelectedHandlerEvent despite the doubled "ed" in this method's name.
        /// </summary>
        public void OnEntitySelectededEvent(Entity entity)
        {
            CommLogger.Info("Invok OnEntitySelectededEvent!!");
            EntitySelectedHandlerEvent?.Invoke(entity);
        }
        public void OnSetMbrInputBoxHandlerEvent(string num)
        {
            CommLogger.Info("Invok Layout Rotate Event!!");
            SetMbrInputBoxHandlerEvent?.Invoke(num);
        }
        public void OnLayoutRotateHandlerEvent(bool mode)
        {
            CommLogger.Info("Invok Layout Rotate Event!!");
            LayoutRotateHandlerEvent?.Invoke(mode);
        }

        public void OnAppResumeHandlerEvent()
        {
            CommLogger.Info("Invok Resume Event!!");
            AppResumeHandlerEvent?.Invoke();
        }

        public void OnAppIdelHandlerEvent()
        {
            CommLogger.Info("Invok Idel Event!!");
            AppIdelHandlerEvent?.Invoke();
        }

        public void OnTtsReadCompleteEvent()
        {
            CommLogger.Info("Invok TTS Read Completed Event!!");
            TtsReadCompleteEvent?.Invoke();
        }

        /// <summary>
        /// Logs through CommLogger.Error instead of Info before raising NumLayoutUpdateEvent.
        /// </summary>
        public void OnNumLayoutUpdateEvent()
        {
            CommLogger.Error("Invok Layout update Event!!");
            NumLayoutUpdateEvent?.Invoke();
        }
        /// <summary>
        /// Runs three steps in a fixed order. First AppStates.OnAppHide is given
        /// AppEntry.Instance.App. Then a HIDE KPI event carries the same reason with a null object.
        /// Last, PlayExitEvent fires. KpiProcessEvent subscribers therefore see the hide before
        /// PlayExitEvent subscribers run. If an earlier step throws, the later ones are skipped.
        /// </summary>
        public void OnPlayExitEvent(string reason)
        {
            CommLogger.Info("Invok Play Exit Event: "+reason+"!!");
            AppStates.OnAppHide(AppEntry.Instance.App);
            OnKpiProcessEvent(TypeDef.KPIEvents.HIDE, reason);
            PlayExitEvent?.Invoke(reason);
        }
        /// <summary>
        /// With no arguments, handlers receive playEmptyTTS true and IsPreHide false.
        /// </summary>
        public void OnExitEvent(bool playEmptyTTS = true, bool IsPreHide = false)
        {
            CommLogger.Info("Invok Exit Event!!");
            ExitEvent?.Invoke(playEmptyTTS, IsPreHide);
        }
        public void OnKeyReleasedEvent(string name)
        {
            CommLogger.Info("Invok Key Release Event!!");
            KeyReleasedEvent?.Invoke(name);
        }
        /// <summary>
        /// tp is computed from ViewTypes.viewType at call time, so the KeyMemory entry is filed
        /// under whichever view type is current when focus changes. On calls KeyMemory.Rember with
        /// the name and ViewTypes.realPadType. Any other state calls KeyMemory.Remove for tp with
        /// true, and the name is not passed. FocusEvent fires only after that update, so its
        /// handlers observe the updated KeyMemory.
        /// </summary>
        public void OnFocusEvent(string name, FocusState state)
        {
            CommLogger.Info($"Invok Focus Event {ViewTypes.viewType}!!");
            string tp = CheckApi.GetFileType(ViewTypes.viewType);
            if (state == FocusState.On)
            {
                KeyMemory.Rember(tp, name, ViewTypes.realPadType);
            }
            else
            {
                KeyMemory.Remove(tp, true);
            }
            FocusEvent?.Invoke(name, state);
        }
        public void OnLaunchEvent(string name)
        {
            CommLogger.Info("Invok Launch Event!!");
            LaunchEvent?.Invoke(name);
        }
        public void OnLayoutMoveEvent(TypeDef.Move mv)
        {
            CommLogger.Info("Invok Layout Move Event!!");
            LayoutMoveEvent?.Invoke(mv);
        }
        public void OnKeyPressedEvent(string name)
        {
            CommLogger.Info("Invok Key Pressed Event!!");
            KeyPressedEvent?.Invoke(name);
        }
        /// <summary>
        /// Backing field for Instance. It starts null, so the first read of Instance creates the
        /// object.
        /// </summary>
        private static EventMgr instance = null;
        /// <summary>
        /// The getter creates the instance lazily on first read and returns the same object
        /// afterwards. The setter replaces it outright: handlers subscribed on the old object stay
        /// with it and are no longer raised through Instance. Assigning null makes the next read
        /// create a fresh EventMgr with no subscribers.
        /// </summary>
        public static EventMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EventMgr();
                }

                return instance;
            }
            set
            {
                instance = value;
            }
        }
    }
}
