/*
 * Tracks TV input sources for the home screen and handles requests to add them to it. A
 * reference-counted static instance is created on the first GetInstance call. Its setup is
 * deferred: a lazy job starts a thread that builds the add-to-home handler and subscribes to
 * source-list changes. Source-list changes are forwarded to the handler unless the device is
 * Android TV. Add-to-home requests are resolved per source into background adds or pending add
 * info, depending on a force flag, the per-source mode and system config.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    public sealed class SourceAppManager : IAddToHome
    {
        public static SourceAppManager GetInstance()
        {
            lock (SourceAppManager.autolock)
            {
                // Every call counts one reference. Only the call that lifts the count from zero to
                // one checks privileges and creates the instance.
                SourceAppManager.referenceCount++;

                if (SourceAppManager.referenceCount == 1)
                {
                    FSPrivilegeUtil.PrivilegeChecker();
                    SourceAppManager.Instance = new SourceAppManager();
                }

                return SourceAppManager.Instance;
            }
        }

        private AddToHomeHandler addToHomeHandler = null;
        private AppListManager alm = null;
        private Manager.SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;

        private SourceAppManager()
        {

            // The constructor returns at once. The handler and the event subscription exist only
            // after the lazy job has run and its thread has finished InitializingThread.
            FSLazyThread.RegisterJob(
                o =>
                {
                    new global::System.Threading.Thread(new global::System.Threading.ThreadStart(InitializingThread)).Start();
                },
                "SourceAppManager.ctor", null);
        }

        ~SourceAppManager()
        {
            lock (SourceAppManager.autolock)
            {
                SourceAppManager.referenceCount--;
                // When the count falls to zero, the event handler is unregistered and the shared
                // instance is cleared, so the next GetInstance builds a new one.
                if (SourceAppManager.referenceCount == 0)
                {
                    Manager.SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
                    delegateSourceListChangedEvent = null;
                    addToHomeHandler = null;
                    SourceAppManager.Instance = null;
                }
            }
        }

        private void InitializingThread()
        {
            FSThread.SetName("SrcAppMgr.Init");
            using (new CheckTime("SourceAppManager - InitializingThread"))
            {
                alm = new AppListManager(null);
                addToHomeHandler = new AddToHomeHandler(this);

                Manager.SourceManager sm = Manager.SourceManager.GetInstance();
                delegateSourceListChangedEvent = new Manager.SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
                // Registers the same delegate that the finalizer later unregisters, which is why
                // it is kept in a field.
                sm.RegisterEventHandler(delegateSourceListChangedEvent, true);
            }
        }

        private void OnSourceListChangedEvent(global::System.Object sender, Manager.SourceListChangedEventArgs e)
        {
            FSLogger.ErrorC("OnSourceListChangedEvent");

            if (FSSystemProperty.IsAndroidTV == false)
            {
                // e may be null, in which case a null list is passed on.
                addToHomeHandler.NotifySourceListChangedEvent(e?.sourceInfoList, AddToHomeHandler.SetupMode.None);
            }
        }

        void IAddToHome.OnAddToHome(FSEventManager.Object context)
        {
            FSLogger.ErrorC("OnAddToHome called!!!");

            // context.param is an object array: [0] maps source ids to add modes, [1] is the add
            // origin and [2] is a force flag. A map of another type becomes null, and then nothing
            // is done.
            Dictionary<string, AddToHomeHandler.AddToHomeMode> map = ((global::System.Object[])(context.param))[0] as Dictionary<string, AddToHomeHandler.AddToHomeMode>;
            if (map != null)
            {
                foreach (var entry in map)
                {
                    // Ids unknown to the source manager are skipped with a log entry, so the other
                    // entries are still handled.
                    Manager.SourceManager.GetInstance().GetSourceInfo(entry.Key, out var info);
                    if (info == null)
                    {
                        FSLogger.ErrorC("requested [%s1] doesn't exist...", entry.Key);
                        continue;
                    }

                    String componentID = AddToHomeHandler.GenerateComponentID(info.SourceType, entry.Key);
                    if (componentID == null)
                    {
                        FSLogger.ErrorC("Invliad Source: [%s1|%s2]", FSLogger.GetEnumName(info.SourceType), entry.Key);
                        continue;
                    }

                    AddToHomeManager.AddToHomeFrom from = (AddToHomeManager.AddToHomeFrom)((global::System.Object[])(context.param))[1];

                    // A set force flag or Manual mode adds at once in the background. Otherwise
                    // the outcome depends on the auto-source-switching config.
                    if ((bool)((global::System.Object[])(context.param))[2] || entry.Value == AddToHomeHandler.AddToHomeMode.Manual)
                    {
                        Singleton<AddToHomeManager>.GetInstance().AddSourceBackground(componentID, from);
                    }
                    else
                    {
                        FSConfigAdapter.GetInstance().GetConfigInt(
                            "db/menu/system/auto_source_switching_plus", out int autoSourceSwitching);
                        // A value of 1 adds in the background. Any other value only records
                        // pending add info for the source.
                        if (autoSourceSwitching == 1)
                        {
                            Singleton<AddToHomeManager>.GetInstance().AddSourceBackground(componentID, from);
                        }
                        else
                        {
                            Singleton<AddToHomeManager>.GetInstance().MakeAddInfo(componentID, AddToHomeManager.AddType.Source, from);
                        }

                        FSConfigAdapter.GetInstance().GetConfigInt(
                            FSConfigAdapter.IntKey.SETUP_ADD_TO_HOME_IS_FIRST_SETUP, out int setup);
                        // During first setup, pending source add info is applied at once by
                        // switching page and adding the component.
                        if (setup == 1 && Singleton<AddToHomeManager>.GetInstance().HasAddInfo(AddToHomeManager.AddType.Source))
                        {
                            Singleton<AddToHomeManager>.GetInstance().SwitchPageAndAddComponent(AddToHomeManager.AddType.Source);
                        }
                    }
                }
            }
        }

        void IAddToHome.OnRemoveFromHome(FSEventManager.Object context)
        {
        }

        private static SourceAppManager Instance = null;
        private static int referenceCount = 0;
        private static readonly object autolock = new object();
    }
}
