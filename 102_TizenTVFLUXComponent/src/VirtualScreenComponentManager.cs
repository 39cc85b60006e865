/*
 * Keeps one shared object that does two jobs for virtual screens. First, it holds a sync flag for
 * each state name. AddStateName seeds a name as false without overwriting it, UpdateSyncState sets
 * the flag, and IsSyncState reads it, returning false for any name never stored. It also turns
 * VirtualScreenLinker state-change callbacks into SyncUpdateDone events. Second, it batches
 * property animations. AnimateTo creates a FluxAnimation on first use and records each animated
 * component by ID. PlayAnimation, StopAnimation and the finish handler then start or stop every
 * recorded component alongside that animation. ClearAnimation discards both, so the next AnimateTo
 * starts a new batch.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Application.Window;

namespace Tizen.TV.FLUX.Component
{
    public class VirtualScreenComponentManager
    {
        internal FluxAnimation animation;
        internal bool RenderCallbackRegistered = false;
        internal int FocusedVirtualScreenID { get; set; } = 0;
        private readonly string SYNC = "SYNC" ;

        private Dictionary<uint, VirtualScreenComponent> vscDic;

        /// <summary>
        /// The constructor is private, so the static Instance is the only object this class builds.
        /// It registers the state-change callback with IntPtr.Zero as user data, so StateChangeCb
        /// ignores its data argument.
        /// </summary>
        private VirtualScreenComponentManager()
        {
            VirtualScreenStateDic = new Dictionary<string, bool>();
            VirtualScreenLinker.Instance().SetVirtualScreenStateChangeCallback(StateChangeCb, IntPtr.Zero);
        }

        /// <summary>
        /// Every transition is logged, but SyncUpdateDone fires only when the new state name
        /// contains "SYNC". string.Contains compares ordinally, so "VIDEO_SYNC" raises the event
        /// while "video_sync" does not. The previous name plays no part in that choice.
        /// </summary>
        private void StateChangeCb(string previousStateName, string currentStateName, StateChangeResult result, IntPtr data)
        {
            FluxLogger.InfoP(" previousStateName :%s1 currentStateName:%s2 result:%s3", previousStateName, currentStateName, result.EnumToString());
            if(currentStateName.Contains(SYNC))
            {
                SyncUpdateDone?.Invoke(this, new SyncUpdateEventArgs(previousStateName, currentStateName, result));
            }
        }
        /// <summary>
        /// Instance to singleton VirtualScreenManager
        /// </summary>
        public static VirtualScreenComponentManager Instance { get; } = new VirtualScreenComponentManager();

        private readonly Dictionary<string, bool> VirtualScreenStateDic ;

        /// <summary>
        /// A name that was never added or updated returns false here, the same answer as a name
        /// stored as not synced.
        /// </summary>
        internal bool IsSyncState(string StateName)
        {
            bool ret = false;
            if (Instance.VirtualScreenStateDic.TryGetValue(StateName, out var value) )
            {
                ret = value;
            }
            return ret;
        }

        /// <summary>
        /// TryGetValue guards the write, so a flag already set to true by UpdateSyncState keeps its
        /// value when the name is added again.
        /// </summary>
        internal void AddStateName(string StateName)
        {
            if(!Instance.VirtualScreenStateDic.TryGetValue(StateName, out _))
            {
                Instance.VirtualScreenStateDic[StateName] = false;
            }
        }

        /// <summary>
        /// Event is fired when animation is finished.
        /// </summary>
        public event EventHandler<FinishedEventArgs> AnimationFinished
        {
            // These accessors only forward to finishedHandler. AnimationFinish raises that
            // delegate after the batch animation ends.
            add
            {
                finishedHandler += value;
            }
            remove
            {
                finishedHandler -= value;
            }
        }

        private EventHandler<FinishedEventArgs> finishedHandler;

        /// <summary>
        /// Event is fired when a change to a sync state is done.
        /// </summary>
        public event EventHandler<SyncUpdateEventArgs> SyncUpdateDone;

        /// <summary>
        /// The StateSyncUpdate api is used for VirtualScreenState Sync Update.
        /// </summary>
        /// <param name="StateName"> VirtualScreen State Name</param>
        [Obsolete("@Deprecated StateSyncUpdate is deprecated. Please use UpdateSyncState")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void StateSyncUpdate(string StateName)
        {
            // Assigning through the indexer creates the entry when missing and overwrites it
            // otherwise.
            FluxLogger.InfoP("Update: StateName[%s1] =  true", StateName);
            Instance.VirtualScreenStateDic[StateName] = true;
        }

        /// <summary>
        /// The StateASyncUpdate api is used for VirtualScreenState ASync Update.
        /// </summary>
        /// <param name="StateName"> VirtualScreen State Name</param>
        [Obsolete("@Deprecated StateASyncUpdate is deprecated. Please use UpdateSyncState")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void StateASyncUpdate(string StateName)
        {
            FluxLogger.InfoP("Update: StateName[%s1] =  false", StateName);
            Instance.VirtualScreenStateDic[StateName] = false;
        }

        /// <summary>
        /// The UpdateSyncState api is used for VirtualScreenState Sync/ASync Update.
        /// </summary>
        /// <param name="StateName"> VirtualScreen State Name</param>
        public void UpdateSyncState(string StateName, bool sync)
        {
            // A name never added logs as not synced; the write itself creates the entry.
            FluxLogger.InfoP("Update State( %s1 ) : [%s2] -> [%s3]  ", StateName, IsSyncState(StateName).ToString(), sync.ToString());
            // The indexer adds a missing name or overwrites an existing one, so no prior
            // AddStateName call is needed.
            Instance.VirtualScreenStateDic[StateName] = sync;
        }

        /// <summary>
        /// Behaves like AnimateTo, except that it does not log iconified components.
        /// </summary>
        [Obsolete("@Deprecated AnimationTo is deprecated. Please use AnimateTo")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void AnimationTo(VirtualScreenComponent virtualScreenComponent, string property, object destinationValue, int startTime, int endTime, Tizen.NUI.AlphaFunction alphaFunction = null)
        {
            if (virtualScreenComponent == null)
            {
                throw new ArgumentNullException("VirtualScreenComponent is NULL");
            }

            // Before the first animation, vscDic is null, so the comparison is null == false and
            // evaluates to false. The component is then added by the creation branch below. An ID
            // that is already present keeps its first component instead of throwing.
            if (vscDic?.ContainsKey(virtualScreenComponent.ID) == false)
            {
                vscDic?.Add(virtualScreenComponent.ID, virtualScreenComponent);
            }

            if (animation == null)
            {
                animation = new FluxAnimation();
                animation.Finished += AnimationFinish;
                // The dictionary is created together with the animation and seeded with this
                // component. ClearAnimation drops the two together, which keeps their lifetimes
                // matched.
                vscDic = new Dictionary<uint, VirtualScreenComponent>()
                {
                    {virtualScreenComponent.ID, virtualScreenComponent }
                };
            }
            animation.AnimateTo(virtualScreenComponent, property, destinationValue, startTime, endTime, alphaFunction);
        }

        /// <summary>
        /// The API is to add anmiation for each property to virtualScreen
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        /// <param name="virtualScreenComponent">VirtualScreenComponent to add animation</param>
        /// <param name="property">Animation Target Property</param>
        /// <param name="destinationValue">Animation Target value</param>
        /// <param name="startTime">Animation startTime</param>
        /// <param name="endTime">Aniamtion endTime</param>
        /// <param name="alphaFunction">AlhpaFunction</param>
        /// <exception cref="ArgumentNullException"> Input parameter is null</exception>
        /// <example>
        /// The following example shows how to AnimateTo for virtualScreenComponent.
        /// <code>
        ///       VirtualScreenComponentManager.Instance.AnimateTo(virtualScreenComponent, "Position", new Position(700, 600), 0, 1000);
        /// </code>
        /// </example>
        public void AnimateTo(VirtualScreenComponent virtualScreenComponent, string property, object destinationValue, int startTime, int endTime, Tizen.NUI.AlphaFunction alphaFunction = null)
        {
            if(virtualScreenComponent == null)
            {
                throw new ArgumentNullException("VirtualScreenComponent is NULL");
            }

            // An iconified component is only logged; its animation is still queued.
            if (virtualScreenComponent.iconifyState)
            {
                FluxLogger.InfoP("VirtualScreenComponent ID:[%d1] is iconifyState. ", virtualScreenComponent.ID);
            }

            // Same registration rule as in AnimationTo. When several components share an ID, only
            // the first one is started and stopped by PlayAnimation and StopAnimation.
            if (vscDic?.ContainsKey(virtualScreenComponent.ID) == false)
            {
                vscDic?.Add(virtualScreenComponent.ID, virtualScreenComponent);
            }

            if (animation == null)
            {
                animation = new FluxAnimation();
                animation.Finished += AnimationFinish;
                vscDic = new Dictionary<uint, VirtualScreenComponent>()
                {
                    {virtualScreenComponent.ID, virtualScreenComponent }
                };
            }
            animation.AnimateTo(virtualScreenComponent, property, destinationValue, startTime, endTime, alphaFunction);
        }

        /// <summary>
        /// The API is to clear animation API.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public void ClearAnimation()
        {
            // A playing animation is stopped first, so every recorded component also gets its
            // StopAnimation call before the data is discarded.
            if (animation?.State == Tizen.NUI.Animation.States.Playing)
            {
                StopAnimation();
            }

            animation?.Clear();
            // Nulling both fields makes the next AnimateTo build a new FluxAnimation and a new
            // component dictionary.
            animation = null;

            vscDic?.Clear();
            vscDic = null;
        }

        /// <summary>
        /// The API is to play animation API.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public void PlayAnimation()
        {
            // Returns without effect if AnimateTo has not been called since the last
            // ClearAnimation.
            if (animation == null)
            {
                return;
            }

            // Each recorded component is told to start before the shared animation plays. Missing
            // component IDs are logged as 0.
            foreach (var item in vscDic)
            {
                item.Value?.StartAnimation();
                FluxLogger.InfoP("VirtualScreenComponent ID:%d1 ,VirtualScreenID : %d2", item.Value?.ID ?? 0, item.Value?.VirtualScreenID ?? 0);
            }
            animation.Play();
        }

        /// <summary>
        /// The API is to stop animation.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public void StopAnimation(Tizen.NUI.Animation.EndActions endActions = Tizen.NUI.Animation.EndActions.StopFinal)
        {
            // Does nothing when no animation exists. The default StopFinal end action is passed
            // straight to the shared animation's Stop.
            if (animation != null)
            {
                foreach (var item in vscDic)
                {
                    item.Value?.StopAnimation();
                }
                animation.Stop(endActions);
            }
        }

        /// <summary>
        /// Runs when the shared animation finishes. It stops each recorded component the same way
        /// StopAnimation does, then notifies subscribers. The animation and dictionary are kept, so
        /// PlayAnimation can replay the same batch.
        /// </summary>
        private void AnimationFinish(object sender, EventArgs e)
        {
            foreach (var item in vscDic)
            {
                item.Value?.StopAnimation();
            }

            if (this.finishedHandler != null)
            {
                FinishedEventArgs args = new FinishedEventArgs();
                this.finishedHandler(this, args);
            }
        }
        /// <summary>
        /// Carries no data; the event itself signals that the batch animation finished.
        /// </summary>
        public class FinishedEventArgs : EventArgs
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public FinishedEventArgs()
                : base()
            {
            }
        }

        /// <summary>
        /// Carries the previous and current state names and the result exactly as StateChangeCb
        /// received them from VirtualScreenLinker.
        /// </summary>
        public class SyncUpdateEventArgs : EventArgs
        {
            public SyncUpdateEventArgs(string prev, string cur ,StateChangeResult result )
            {
                PreviousState = prev;
                CurrentState = cur;
                DoneResult = result;
            }

            public string PreviousState { get; }
            public string CurrentState { get; }
            public StateChangeResult DoneResult { get; }
        }
    }
}
