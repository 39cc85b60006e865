/*
 * Moves launcher focus to the next external-source tile when the source key is pressed, and can
 * switch the TV input once focus has rested on that tile for about two seconds. A BPI SOURCE event
 * reaches OnProcessSourceKey, which works out the current source's component ID, picks the next ID
 * from the source layer's sorted visible children, finds that component and launches the launcher
 * package with the tile ID so it takes focus. When the press comes while a source-layer tile
 * already has focus, the target ID is kept as pending; a later SetAutoSourceChange with that same
 * ID starts a timer thread, and DoSourceChange runs through FSEventManager unless a stop request
 * arrives first. The caller's thread and the timer thread share timerEnable,
 * toBeSetFocusedComponentID and the thread field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.Common;

using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// Registers itself with the BPIFactory singleton in the constructor and unregisters in the
    /// finalizer, so key events arrive for the whole lifetime of the object.
    /// </summary>
    public class SourceKeyEventHandler : IChangeApp, OnBPIListener
    {
        ///////////
        /// Static
        public static string SourceKeyHandlingPackageName
        {
            get
            {
                // The package name is cached in a static field shared by all instances; an empty
                // or null value makes every access read the config again, and a failed read
                // returns null without caching anything.
                if (string.IsNullOrEmpty(sourceKeyHandlingPackageName))
                {
                    // read from FMS / com.quavilor/featureconf/eden.namespace.key
                    try
                    {
                        sourceKeyHandlingPackageName = system_info.GetCustomString(FMS_SOURCEKEY_HANDLING_PACKAGE);

                        // Logs the key and the value read, including an empty result.
                        FSLogger.DebugC("[%s1|%s2]", s1: FMS_SOURCEKEY_HANDLING_PACKAGE, s2: sourceKeyHandlingPackageName);
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC("Exception:[%s1] - %s2", 
                                        s1: FMS_SOURCEKEY_HANDLING_PACKAGE,
                                        s2: ex.Message
                                        );
                        return null;
                    }
                }
                return sourceKeyHandlingPackageName;
            }
        }

        /// <summary>
        /// In milliseconds; the timer loop adds DELAY_FOR_LOOP per pass and fires only when the
        /// total is strictly greater, so it breaks after 201 sleeps of 10 ms, at 2010 ms.
        /// </summary>
        private static readonly int AUTO_SOURCE_CHANGE_ELAPSEDTIME = 2000;
        private static readonly int DELAY_FOR_LOOP = 10;
        private static readonly string FMS_SOURCEKEY_HANDLING_PACKAGE = "com.quavilor/featureconf/eden.source_key_handling_package";

        private static string sourceKeyHandlingPackageName = null;

        ///////////
        /// Member
        private Component sourceLayerComponent = null;
        /// <summary>
        /// Used by SourceComponent to look up components by ID; it is created with this object as
        /// its IChangeApp listener.
        /// </summary>
        private AppListManager alm = null;
        /// <summary>
        /// Fills a caller-supplied list with the IDs of the source layer's visible children in
        /// display order; it is invoked afresh on every key press, so the order is never cached
        /// here.
        /// </summary>
        private DelegateGetSortedVisibleChildList delegateGetSortedVisibleChildList = null;

        /// <summary>
        /// When true, the TV input maps to either the TV tile or the TV Plus tile, chosen by the
        /// current source status.
        /// </summary>
        private bool isSupportTVPlusTileForExternalLayer = false;

        /// <summary>
        /// The tile ID waiting for an auto source change; set only by SetFocus when auto change is
        /// allowed, and cleared by stop requests, failures or a non-matching SetAutoSourceChange.
        /// </summary>
        private string toBeSetFocusedComponentID = null;

        private Thread autoSourceChangeTimerThread = null;
        /// <summary>
        /// Polled by the timer thread every DELAY_FOR_LOOP ms; clearing it ends the countdown
        /// without a source change.
        /// </summary>
        private bool timerEnable = false;
        //////////////
        /// Constructor
        /// Destructor
        public SourceKeyEventHandler(Component sourceLayerComponent, DelegateGetSortedVisibleChildList getChildList, bool supportTVPlusForExternalLayer)
        {
            using (CheckTime ct = new CheckTime("SourceKeyEventHandler:Constructor"))
            {
                this.sourceLayerComponent = sourceLayerComponent;
                this.delegateGetSortedVisibleChildList = getChildList;
                this.isSupportTVPlusTileForExternalLayer = supportTVPlusForExternalLayer;

                alm = new AppListManager(this);
                timerEnable = false;

                // The cast selects the OnBPIListener role of this object for registration.
                BPIFactory.GetInstance().RegisterEvent((OnBPIListener)this);
            }
        }

        /// <summary>
        /// Runs on the finalizer thread, so it also stops any countdown still running for this
        /// instance.
        /// </summary>
        ~SourceKeyEventHandler()
        {
            FSLogger.DebugC("");
            BPIFactory.GetInstance().UnregisterEvent((OnBPIListener)this);
            RequestStopTimer();

            alm = null;
            sourceLayerComponent = null;
        }

        /////////////////////////
        /// OnBPIListener @ Begin
        public void OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.SOURCE:
                    {
                        // Key presses are ignored unless the source layer component still passes
                        // the common validity check.
                        if (CompSourceCommon.IsValidComponent(sourceLayerComponent.ID, sourceLayerComponent))
                        {
                            FSLogger.InfoC("Source key pressed");
                            OnProcessSourceKey();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void OnProcessSourceKey() 
        {
            using (CheckTime ct = new CheckTime("SourceKeyEventHandler:OnProcessSourceKey"))
            {
                try
                {
                    // Get Current Source ID
                    string currentSourceComponentID = CurrentSourceComponentID();
                    // With no current source, the first visible non-default child stands in; if
                    // there is none the ID stays null, NextSourceComponentID returns null and
                    // SourceComponent falls back to the "s/source" component.
                    if (currentSourceComponentID == null)
                    {
                        FSLogger.InfoC("currentSourceComponentID is null ---> Set To 1st source on Source Preview!!!");
                        // get First Visible Child
                        List<string> sourceCandidates = new List<string>();
                        delegateGetSortedVisibleChildList.Invoke(ref sourceCandidates);
                        List<string> visibleChildGroupsWithoutDefaults = sourceCandidates.Except(Globals.defaultSourceList).ToList();
        
                        currentSourceComponentID = visibleChildGroupsWithoutDefaults.FirstOrDefault();
                    }

                    // Get Focused Component
                    Component focusedComponent = CurrentFocusedComponent();

                    // Next Source
                    string nextSourceID = NextSourceComponentID(currentSourceComponentID, focusedComponent);
                    // Looks up the target before stopping the timer, but the stop happens before
                    // the null check, so every key press cancels a pending auto change even when
                    // the target is missing.
                    Component target = SourceComponent(nextSourceID);
                    RequestStopTimer(false);

                    if (target == null)
                    {
                        // Caught below and only logged, so a missing target leaves focus
                        // unchanged.
                        throw new NullReferenceException( "Cannot find [" + nextSourceID + "] Component");
                    }

                    bool autoSourceChange = true;
                    // If focus was not on a direct child of the source layer, the press only
                    // brings focus into the source row and no auto source change is armed.
                    if  (   focusedComponent == null 
                            || 
                            focusedComponent.Parent?.ID != sourceLayerComponent.ID
                        )
                    {
                        // First source key pressed without focusing Launcher
                        FSLogger.InfoC("Source Key is pressed for first entering. (curFocusedComponent: %s1)", 
                                      s1: focusedComponent?.ID);
                        autoSourceChange = false;
                    }

                    SetFocus(target, autoSourceChange);
                }
                catch (Exception ex)
                {
                    FSLogger.InfoC("Exception: %s1", s1: ex.Message);
                }
            }
        }

        /// <summary>
        /// Maps the input reported by CurrentSourceInfo to the ID of the matching source tile, or
        /// null when no input is reported.
        /// </summary>
        private string CurrentSourceComponentID()
        {
            string currentSource;
            CurrentSourceInfo.Status status;
            CurrentSourceInfo.GetCurrentSource(out currentSource, out status);

            if (currentSource == null)
            {
                FSLogger.InfoC("Cannot get Current Source ID");
                return null;
            }

            string currentSourceComponentID = null;
            if (isSupportTVPlusTileForExternalLayer && currentSource == SourceType.TV.ToString())
            {
                // For example, with TV Plus tiles enabled, a TV input with status TVPLUS maps to
                // the TV class ID with the TV Plus name; any other status maps to the plain TV
                // tile.
                currentSourceComponentID = Component.ComponentID(Globals.CLASS_ID_TV, (status == CurrentSourceInfo.Status.TVPLUS ? Globals.TV_TVPLUS : Globals.TV_TV));
            }
            else 
            {
                SourceType sourceType = SourceManager.GetInstance().SourceType(currentSource);
                currentSourceComponentID = CompSourceCommon.GenerateComponentID(sourceType, currentSource);
            }

            FSLogger.InfoC("  current sourceID : %s1", s1: currentSourceComponentID);
            return currentSourceComponentID;
        }

        private Component CurrentFocusedComponent()
        {
            Entity focusedEntity = Tizen.TV.Service.CoBA.Core.Component.FocusedEntity();
            Component focused = focusedEntity as Component;
            FSLogger.InfoC("focused component ID : %s1", s1: focused?.ID);
            return focused;
        }

        /// <summary>
        /// Returns the tile after the focused one, or after the current source, in the visible list
        /// without default sources, wrapping at the end; when focus is outside the source row or on
        /// a default tile, it returns the current source itself.
        /// </summary>
        private string NextSourceComponentID(string currentSourceComponentID, Component focusedComponent)
        {
            if (string.IsNullOrEmpty(currentSourceComponentID))
            {
                FSLogger.InfoC("No current sourceID!");
                return null;
            }

            string retSourceComponentID = null;

            List<string> sourceCandidates = new List<string>();
            delegateGetSortedVisibleChildList.Invoke(ref sourceCandidates);

            foreach (string src in sourceCandidates)
            {
                FSLogger.InfoC("  source  : %s1", s1: src);
            }

            // Only a non-default tile focused directly under the source layer makes the press
            // advance; otherwise the first press lands on the current source.
            if (   focusedComponent != null
                && focusedComponent.Parent != null
                && focusedComponent.Parent.ID == sourceLayerComponent.ID
                && Globals.defaultSourceList.Contains(focusedComponent.ID) == false
                )
            {
                // Remove unusable sources ("s/source/tv/tv", "s/source/tv/tvplus", "s/source/appcast/appcast")
                List<string> visibleChildGroupsWithoutDefaults = sourceCandidates.Except(Globals.defaultSourceList).ToList();
                foreach (string src in visibleChildGroupsWithoutDefaults)
                {
                    FSLogger.InfoC("  source only : %s1", s1: src);
                }

                int cnt = visibleChildGroupsWithoutDefaults.Count;
                int index = visibleChildGroupsWithoutDefaults.IndexOf(
                                                                currentSourceComponentID
                                                            );
                int focusedComponentIndex = visibleChildGroupsWithoutDefaults.IndexOf(focusedComponent.ID);
                FSLogger.InfoC("   total : %d1    current source index: %d2   focused component index: %d3", 
                                d1: cnt, d2: index, d3: focusedComponentIndex
                                ); 
                
                // The focused tile wins over the current source as the starting point, so repeated
                // presses step through the row even though the input has not changed yet.
                if (focusedComponentIndex >= 0)
                {
                    FSLogger.InfoC("    valid focusedComponentIndex:[%d1]", d1: focusedComponentIndex);
                    index = focusedComponentIndex;
                }
                
                // Worked example with [A, B, C]: focus on B gives index 1 and returns C; focus on
                // C gives index 2, which equals cnt-1, so it wraps to A; if neither focus nor
                // current source is listed, index is -1 and index+1 returns A.
                if (index == cnt-1)
                {
                    retSourceComponentID = visibleChildGroupsWithoutDefaults[0];
                }
                else
                {
                    retSourceComponentID = visibleChildGroupsWithoutDefaults[index+1];
                }
            }
            else
            {
                retSourceComponentID = currentSourceComponentID;
            }

            FSLogger.InfoC("    Next Source Component ID:[%s1]", s1: retSourceComponentID);
            return retSourceComponentID;
        }

        /// <summary>
        /// GetComponents may return more than one component for an ID, so only the one whose parent
        /// has the source layer class ID is taken; an empty ID looks up the source layer itself by
        /// class "s/source".
        /// </summary>
        private Component SourceComponent(string sourceComponentID)
        {
            List<Component> targets = new List<Component>();

            Component source = null;

            if (string.IsNullOrEmpty(sourceComponentID))
            {
                alm.GetComponents("s/source", ref targets);
                source = targets.Where(comp => comp.ClassID == "s/source").FirstOrDefault();
            }
            else
            {
                alm.GetComponents(sourceComponentID, ref targets);

                foreach (Component comp in targets)
                {
                    FSLogger.InfoC("  Source Candidates : %s1", s1: comp.ClassID);
                }

                source = targets.Where(comp => comp.Parent?.ClassID == Globals.CLASS_ID_SOURCE_LAYER).FirstOrDefault();
            }
            FSLogger.InfoC("  Found:[%s1] Source Component : %s2", 
                        s1: (source != null) ? "T" : "F",
                        s2: sourceComponentID
                        );

            return source;
        }

        /// <summary>
        /// Asks the launcher to focus the tile by launching a package with the tile ID as extra
        /// data; the pending ID is recorded before the launch so a SetAutoSourceChange for that
        /// tile can match it.
        /// </summary>
        private void SetFocus(Component component, bool autoSourceChange)
        {
            try
            {
                FSLogger.InfoC("SetFocus to %s1. (autoSourceChange: %s2)", s1: component.ID, s2: autoSourceChange ? "T" : "F");

                if (autoSourceChange)
                {
                    toBeSetFocusedComponentID = component.ID;
                }

                Dictionary<string, string> data = new Dictionary<string, string>()
                                                    {
                                                        {"FocusToSystemByKey", "source_key"},
                                                        {"FocusTileID", component.ID}
                                                    };

                // The configured source-key package is preferred; when it is missing or
                // unreadable, the launcher app ID from FSConfigAdapter is used instead.
                string appID = SourceKeyHandlingPackageName;
                if (string.IsNullOrEmpty(appID))
                {
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.APP_ID_LAUNCHER, out appID);
                }
                AppLauncher.LaunchApp(appID, 
                                        data,
                                        false
                                     );
            }
            catch (Exception e)
            {
                // A failed launch clears the pending ID so no later SetAutoSourceChange can start
                // a countdown for a tile that never got focus.
                toBeSetFocusedComponentID = null;
                FSLogger.ErrorC("Cannot set focus to %s1 - Exception : %s2", 
                               s1: component.ID,
                               s2: e.Message
                               );
            }
        }
        
        /// <summary>
        /// Starts the auto source change countdown and returns true only when ID equals the pending
        /// tile from the last source-key move and is not already the current source; all other
        /// outcomes clear the pending ID and return false.
        /// </summary>
        public bool SetAutoSourceChange(string ID)
        {
            FSLogger.InfoC("SetAutoSourceChange --- ID:[%s1]", s1: ID);
            try
            {
                // get Current Source
                string currentSourceComponentID = CurrentSourceComponentID();
                FSLogger.InfoC("Current Source:[%s1]  New ID:[%s2]", s1: currentSourceComponentID, s2: ID);

                // if Current Source is NOT to change, 
                if (currentSourceComponentID == ID)
                {
                    FSLogger.InfoC("  Current Source Component ID was requested... ID:[%s1] ---> need to stop!!!", s1: ID);
                    toBeSetFocusedComponentID = null;
                    return false;
                }
          
                // check toBeSetFocusedComponentID and new ID
                if (toBeSetFocusedComponentID == ID)
                {
                    // OK ---> Set Timer for chaging source after 2 seconds
                    autoSourceChangeTimerThread = null;
                    // The flag must be true before Start, or the new thread's loop would exit at
                    // once and never send the change.
                    timerEnable = true;
                    autoSourceChangeTimerThread = new Thread(AutoSourceChangeTimerThread);
                    autoSourceChangeTimerThread.Start(toBeSetFocusedComponentID);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("%s1", s1: e.Message);
            }

            // Reached on a non-matching ID or an exception, so a stale pending ID cannot start a
            // countdown later.
            toBeSetFocusedComponentID = null;
            return false;
        }

        /// <summary>
        /// Stops the countdown but keeps the pending ID, so a later SetAutoSourceChange with the
        /// same ID can start it again.
        /// </summary>
        public void ResetAutoSourceChange(string ID)
        {
            FSLogger.InfoC("ResetAutoSourceChange - Next:[%s1], Request:[%s2]", s1: toBeSetFocusedComponentID, s2: ID);
            RequestStopTimer(keepID:true);
        }

        /// <summary>
        /// Runs on its own thread with the tile ID as argument; it skips the change when the ID is
        /// empty or voice guide is on, otherwise waits out the countdown and posts DoSourceChange.
        /// </summary>
        private void AutoSourceChangeTimerThread(object obj)
        {
            try
            {
                FSThread.SetName("AutoSrcChange");

                string  ID = obj as string;
                if (string.IsNullOrEmpty(ID))
                {
                    FSLogger.InfoC("setFocusID is null! --> Stop Thread");
                    return;
                }

                if (FlagTtsEnable())
                {
                    FSLogger.InfoC("TTS is ON - Do Not Change Source : [%s1]", s1: ID);
                    return;
                }

                int elapsed = 0;
                bool timesup = false;

                // with sleep interval DELAY_FOR_LOOP
                while (timerEnable)
                {
                    Thread.Sleep(DELAY_FOR_LOOP);
                    elapsed += DELAY_FOR_LOOP;
                    if (elapsed > AUTO_SOURCE_CHANGE_ELAPSEDTIME)
                    {
                        // timesup away..
                        timesup = true;
                        break;
                    }
                }

                // timesup is set only when the loop breaks on expiry, and timerEnable is read
                // again so a stop request made right at expiry still cancels the switch.
                if (timerEnable && timesup)
                {
                    // send FSEM
                    FSLogger.InfoC("Time to Source Change : [%s1]", s1: ID);
                    // Passes this object as user data and the ID inside an object array;
                    // DoSourceChange unpacks both in that layout.
                    FSEventManager.Send<FSEventManager.Object>(DoSourceChange, new FSEventManager.Object(this, new object[]{ ID }));
                }

                FSLogger.InfoC("Timer is successfully stopped!!!");
            }
            catch (ThreadInterruptedException)
            {
                // Interrupt from RequestStopTimer wakes Thread.Sleep with this exception, ending
                // the countdown without a source change.
                FSLogger.DebugC("Timer thread is interrupted! - [%s1]", s1: obj?.ToString());
            }
        }

        /// <summary>
        /// Clears timerEnable, interrupts the timer thread and drops the thread reference; the
        /// pending ID is cleared too unless keepID is true.
        /// </summary>
        private void RequestStopTimer(bool keepID = false)
        {
            timerEnable = false;

            try
            {
                autoSourceChangeTimerThread?.Interrupt();
                FSLogger.InfoC("Timer is successfully stopped!!! -- [%s1]", s1: toBeSetFocusedComponentID);
                autoSourceChangeTimerThread = null;

                if (keepID == false) 
                {
                    toBeSetFocusedComponentID = null;
                }
            }
            catch(Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// Reads the voice guide flag from config; the returned value decides whether the timer
        /// thread may switch sources.
        /// </summary>
        private bool FlagTtsEnable()
        {
           bool isTTS;
           FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.ACCESSIBILITY__IS_VOICE_GUIDE, out isTTS);
           return isTTS;
        }

        /// <summary>
        /// Static so it can be posted as an FSEventManager callback; the handler instance is
        /// recovered from user data, and a null cast silently does nothing.
        /// </summary>
        private static void DoSourceChange(FSEventManager.Object context)
        {
            try
            {
                SourceKeyEventHandler    @this = context.userdata as SourceKeyEventHandler;
                if (@this != null)
                {
                    string  ID = ((object[])context.param)[0].ToString();
                    string  group;
                    string  name;
                    Tizen.TV.Service.CoBA.Core.Component.SeperateComponentID(ID, out group, out name);
                    // Looks the ID up again at fire time, so a tile removed during the countdown
                    // is skipped instead of switched to.
                    Tizen.TV.Service.CoBA.Core.Component component = @this.SourceComponent(ID);
                    if (component == null)
                    {
                        FSLogger.ErrorC("Not Exist:[%s1] ... SKIP!", s1: ID);
                        return;
                    }
                    
                    // Only CompSourceBase components can switch the input; any other type throws
                    // and is caught below and logged.
                    CompSourceBase  source = component as CompSourceBase;
                    if (source != null)
                    {
                        source.DoSourceChange();
                    }
                    else
                    {
                        throw new Exception("Invalid Source Component!");
                    }
                }
            }
            catch(Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", s1: e.Message);
            }
        }
        /////////////////////////
        /// OnBPIListener @ End

        /////////////////////////
        /// IChangeApp @ Begin
        public void OnAddApp(string id)
        {
        }

        /// <summary>
        /// App list changes are ignored; AppListManager is used here only for component lookups.
        /// </summary>
        public void OnRemoveApp(string id)
        {
        }

        public void OnMoveApp(string id)
        {
        }

        /////////////////////////
        /// IChangeApp @ End
    }
}
