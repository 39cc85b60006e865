/*
 * Defines the invisible root component that the app registers as its first screen, its single
 * element, and the cache that chooses its child items. The cache lists "s/setting" only while
 * VirtualRemoteLoadMgr.IsNeedLoad is true, and nothing otherwise. The component registers itself
 * for the RootReload command. Handling that command sets the flag and, through FSEventManager,
 * resets Node and reloads and updates the children, so the setting item appears after a resume on
 * devices where the flag was not set at startup.
 */
using System;
using Tizen;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.VirtualRemote
{
    public class VirtualRemoteFirstScreenCache : ComponentCache
    {
        /// <summary>
        /// Returns true in both cases, with an empty array while IsNeedLoad is false.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            FSLogger.ErrorC("---------------%s1-------------------", VirtualRemoteLoadMgr.IsNeedLoad?"TRUE":"FALSE");
            if (VirtualRemoteLoadMgr.IsNeedLoad)
            {
                items = new string[] { "s/setting" };
            }
            else
            {
                items = new string[] { };
            }
            return true;
        }
    }

    public class FirstScreenElement : Element
    {
        public FirstScreenElement(Entity parent, string json = null) : base(parent, json) { }
        /// <summary>
        /// Rebuilds the same fixed UI JSON on every call, regardless of component state.
        /// </summary>
        public override void Update()
        {
            JObject JSON = new JObject
            {
                {"title", "Virtual Remote"},
                {"type", "Config"},
                {"hide_priority", "window"},
            };

            UIJson = JSON.ToString();
        }
    }
    public class VirtualRemoteFirstScreen : Component, IHandleService
    {
        public static readonly string CLASS_ID = "s/firstscreen";

        public VirtualRemoteFirstScreen(Component parent, string instanceId) :
    base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new VirtualRemoteFirstScreenCache());
            Elements = new Element[]
                {
                    new FirstScreenElement(this)
                };
            CurrentElement = Elements[0];
            // Each constructed instance registers as handler for RootReload, the service
            // Program.OnResume invokes.
            Singleton<ServiceManager>.GetInstance().RegisterCommand("RootReload", "Reload Root Component", this);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new VirtualRemoteFirstScreen(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.DebugC("FirstScreen OnShow");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.DebugC("FirstScreen OnPrepare");
            base.OnPrepare();
        }

        public void OnCommand(string command, System.Collections.Generic.Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            VirtualRemoteLoadMgr.IsNeedLoad = true;
            FSLogger.ErrorC("-------%s1----------", VirtualRemoteLoadMgr.IsNeedLoad ? "TRUE" : "FALSE");
            // The reload work is queued through FSEventManager instead of running directly inside
            // the command handler.
            FSEventManager.Send(delegate (FSEventManager.Object o)
            {
                Node = new object();
                ReloadChild();
                UpdateAll();
            });
        }
    }
}
