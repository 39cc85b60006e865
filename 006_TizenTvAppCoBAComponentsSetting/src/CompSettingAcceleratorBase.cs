/*
 * Base component for quick-settings accelerator items. It restores each element's UI JSON from a
 * shared cache keyed by the component ID, and fills that cache on show if no entry exists yet. The
 * constructor applies the multiview visibility rules first, then either builds cache-backed
 * elements or leaves useCache false. The enable state lives in settingEnable and is pushed to the
 * elements under autoLock, either directly on the main thread or through FSEventManager from other
 * threads. Voice commands are matched against the sids of the current element's menu items, and
 * nothing is dispatched while a message box or moving mode is active.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

using System.Threading;
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public class CompSettingAcceleratorBase : Component
    {
        /// <summary>
        /// Written by SetEnableStatus and read by UpdateItemByEnable, which hands it to every
        /// element during an update pass.
        /// </summary>
        protected bool settingEnable = true;
        /// <summary>
        /// Serializes element update passes so that UpdateEnable, UpdateElements and UpdateItem run
        /// as one unit.
        /// </summary>
        protected readonly object autoLock = new object();
        private FSPowerManager powerManager = new FSPowerManager();

        /// <summary>
        /// Becomes true only when the constructor finds a cache entry for this ID.
        /// </summary>
        protected bool useCache = false;

        public CompSettingAcceleratorBase(Component parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            // SetVisible is virtual and runs from the base constructor, so an override executes
            // before any derived constructor body.
            SetVisible();
            CompSettingCommon.CacheInfo cache = CompSettingCommon.GetUIJsonCache(ID);
            try
            {
                if( cache != null )
                {
                    useCache = true;

                    // Elements are rebuilt in stored order, one CacheElement per cached JSON
                    // string.
                    Elements = new Element[cache.numOfElement];
                    for( int i = 0; i < cache.numOfElement ; i++)
                    {
                        Elements[i] = new CompSettingCommon.CacheElement(this);
                        Elements[i].UIJson = cache.jsons[i];
                    }

                    // If the cache reports zero elements, this index throws, the catch logs it,
                    // and useCache remains true.
                    CurrentElement = Elements[0];
               } else {
                    useCache = false;
               }
            }
            catch( Exception e)
            {
                FSLogger.Error(e);
            }
        }


        public virtual void SetVisible()
        {

            // Visible is changed only when the multiview checker disables this ID. In
            // quick-setting mode it falls back to DefaultVisible, and otherwise it is hidden.
            if ( Singleton<CompSettingMultiviewVisible>.GetInstance().IsDisable(ID) )
            {
                bool QuickSetting = CompSettingCommon.IsQuickSetting();
                FSLogger.DebugC(string.Format("Disable comp ID: {0}, visible: {1}" , ID, QuickSetting? "T" : "F") );
                if ( QuickSetting )
                {
                    Visible = DefaultVisible();
                }
                else
                {
                    Visible = false;
                }
            }

        }

        /// <summary>
        /// Hook for subclasses that should stay hidden in quick-setting mode even when disabled.
        /// </summary>
        public virtual bool DefaultVisible()
        {
            return true;
        }

        public override string ContentInfo()
        {
            return "org.tizen.menu";
        }

        public override string ContentType()
        {
            return "settings";
        }

        public override string AcceleratorSectionInfo()
        {
            return "Quick Settings";
        }

        public override string AcceleratorType()
        {
            return "function";
        }

        public virtual string VoiceSelectCommandSid()
        {
            return ""; //default
        }

        public virtual void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow : " + ID );
            // The cache is built only on the first show that finds no entry, and later shows reuse
            // it.
            if ( CompSettingCommon.GetUIJsonCache(ID) == null )
            {
                UpdateUIJsonCache();
            }
        }

        private void UpdateUIJsonCache()
        {
            // No cache is written when running in the process named by PROCESS_NAME.
            if ( DB.PACKAGE_NAME == CompSettingCommon.PROCESS_NAME )
            {
                return;
            }

            using (new CheckTime("UpdateUIJsonCache " + ID))
            {
            if ( Elements.Length == 0 )
            {
                return;
            }

            CompSettingCommon.CacheInfo cacheInfo = new CompSettingCommon.CacheInfo();

            cacheInfo.numOfElement = 0;
            cacheInfo.jsons = new string[Elements.Length];

            // The write is all-or-nothing. For example, with three elements where the second has
            // empty JSON, the method returns without storing anything, so the next UpdateByOnShow
            // tries again.
            for (int i = 0; i < Elements.Length; i++)
            {
                string json = Elements[i].UIJson;

                if( String.IsNullOrEmpty(json))
                {
                    return;
                }

                // When the loop completes, numOfElement equals Elements.Length, because any gap
                // aborts the write.
                cacheInfo.jsons[cacheInfo.numOfElement] = json;
                cacheInfo.numOfElement++;

            }

            CompSettingCommon.SetUIJsonCache(ID, cacheInfo);
            }
        }

        public virtual void UpdateEnable()
        {

        }

        /// <summary>
        /// Returns true only when the caller app is "org.tizen.menu" and the app-control data is a
        /// flat JSON object whose "type" equals checkType. For example, {"type":"x"} with checkType
        /// "x" gives true, and a missing "type" key gives false.
        /// </summary>
        protected bool CheckMenuReturnType(string checkType)
        {
            string CallerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC(string.Format("CallerAppId: {0}, checkType: {1}", CallerAppId, checkType));
            if (CallerAppId != "org.tizen.menu")
            {
                return false;
            }

            string jsonData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            FSLogger.DebugC(string.Format("AppControlData: {0}", jsonData));
            if (string.IsNullOrEmpty(jsonData))
            {
                return false;
            }

            Dictionary<string, string> jsonParams = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonData);
            if (jsonParams == null)
            {
                FSLogger.InfoC(string.Format("DeserializeObject: failed {0}", jsonData));
                return false;
            }

            if (jsonParams.ContainsKey("type")
                && jsonParams["type"] == checkType)
            {
                return true;
            }

            return false;
        }

        protected bool IsStandByMode()
        {
            FSLogger.DebugC("Power State: " + FSLogger.GetEnumName(powerManager?.PowerState()));
            // Because of the null-conditional, a null powerManager compares unequal to StandBy and
            // yields false.
            if (powerManager?.PowerState() == FSPowerManager.State.StandBy)
            {
                return true;
            }
            return false;
        }

        protected void SetEnableStatus(bool enable)
        {
            FSLogger.DebugC("ID: " + ID + " / enable: " + (enable?"T":"F") );
            settingEnable = enable;

            // Elements are updated synchronously only on the thread whose ID matches the BPI main
            // thread.
            if ( Thread.CurrentThread.ManagedThreadId == BPIFactory.GetInstance().MainThreadID() )
            {
                FSLogger.DebugC("Update by Main Thread");
                UpdateItemByEnable(null);
            }
            else
            {
                FSLogger.DebugC("Update by Worker Thread");
                // From any other thread, UpdateItemByEnable is posted through FSEventManager
                // instead of being run here.
                FSEventManager.Send(UpdateItemByEnable, new FSEventManager.Object(this, null));
            }
        }

        protected virtual void UpdateItemByEnable(FSEventManager.Object obj)
        {
            try
            {
                if ( Elements == null || Elements.Length ==0)
                {
                    FSLogger.DebugC("Elements is empty");
                    return;
                }
                lock (autoLock)
                {
                    // Elements that are not SettingAcceleratorElementBase are skipped by the
                    // conditional cast, but UpdateElements and UpdateItem still run afterwards.
                    foreach (var e in Elements)
                    {
                        (e as SettingAcceleratorElementBase)?.UpdateEnable(settingEnable);
                    }
                    UpdateElements();
                    UpdateItem();
                }
            }
            catch ( Exception e )
            {
                FSLogger.Exception(e);
            }
        }

        public virtual List<string> VoiceMenuCommandSid(bool flagRegister)
        {
            // Returns null when there is no current element or menu. Otherwise it returns a list,
            // possibly empty, of the non-empty item sids.
            if (CurrentElement == null || CurrentElement.Menu == null )
            {
                return null;
            }
            List<string> items = new List<string>();
            foreach (var menuItem in CurrentElement.Menu)
            {
                var sid = (menuItem as CompSettingMenuBase)?.VoiceMenuCommandSid();
                if (string.IsNullOrEmpty(sid))
                {
                    continue;
                }
                items.Add(sid);
            }
            return items;
        }

        public override void OnVoiceCommand(string sid)
        {
            FSLogger.DebugC(string.Format("Handle command: {0}", sid));

            // A visible message box is checked before moving mode, and either condition drops the
            // command.
            if(BPIFactory.GetInstance().IsMessageBoxVisible())
            {
                FSLogger.DebugC("Message Box status do not handle voice command");
            }
            else if (BPIFactory.GetInstance().IsMovingMode())
            {
                FSLogger.DebugC("Moving Mode status do not handle voice command");
            }
            else
            {
                // The first menu item whose non-empty sid equals the command is selected and the
                // method returns; with no match, nothing happens.
                foreach (var menuItem in CurrentElement.Menu)
                {
                    var sidMenu = (menuItem as CompSettingMenuBase)?.VoiceMenuCommandSid();
                    if (string.IsNullOrEmpty(sidMenu))
                    {
                        continue;
                    }
                    if ( sid == sidMenu )
                    {
                        menuItem.OnSelected();
                        return;
                    }
                }
            }
        }
    }
} // Tizen.Tv.App.CoBA.Components.Setting
