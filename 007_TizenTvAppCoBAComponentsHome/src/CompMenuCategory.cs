/*
 * Defines the menu category: a cache returning four fixed child ids, an element that builds the UI
 * description as JSON, and a component tying them together. Run starts the base with syncCount 1,
 * then subscribes to BPI events and to the show-status vconf key; OnExit drops both before base
 * cleanup. When show status becomes "partial", RestoreSource compares the current source with the
 * source that was active before preview and sets the earlier one back through TV service source
 * control. In some cases it waits for a change of the full-screen app key instead. preSource holds
 * the source that is pending between RestoreSource and that later callback, and is reset to
 * NoSource after each attempt.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using Component = Tizen.TV.Service.CoBA.Core.Component;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompMenuCategoryCache : ComponentCache
    {
        public CompMenuCategoryCache()
        {
        }

        /// <summary>
        /// Always returns true with the same four ids in the same order.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            List<string> list = new List<string>();

            list.Add("d/topmenu");
            list.Add("s/source");
            list.Add("s/setting");
            list.Add("d/demo");

            items = list.ToArray();
            return true;
        }
    }

    public class CompMenuCategoryElement : Element
    {
        public CompMenuCategoryElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        /// <summary>
        /// Rebuilds UIJson on every call from resource text and images. All keys are fixed except
        /// full_mode, which follows the system profile.
        /// </summary>
        public override void Update()
        {
            var master = new JObject();
            master.Add("title", ResourceTab.Text(ResourceTab.TextType.TOP_MENU));
            master.Add("focused_icon", ResourceTab.Image(ResourceTab.ImageType.TOP_MENU_FOCUSED_ICON));
            master.Add("type", "SysMultiLayer");
            master.Add("keep_view", true);

            var extension = new JObject();
            extension.Add("bp_id", "com.quavilor.tv.home.sidebar");
            extension.Add("arrow_url", ResourceTab.Image(ResourceTab.ImageType.CH_LIST_ARROW_LEFT));
            extension.Add("color_table", ResourceTab.Image(ResourceTab.ImageType.COMMON));
            extension.Add("full_mode", FSSystemProperty.IsEdenProfile); // for common option menu
            extension.Add("menu_colorchip", "CC_Home_Option");

            // At the time of activation, data was not ready
            extension.Add("preloading", true);

            master.Add("extension", extension);
            UIJson = master.ToString();
        }
    }

    public class CompMenuCategory : Component, OnBPIListener
    {
        public static readonly string CLASS_ID = "d/menu.category";

        /// <summary>
        /// Sentinel made from -1 meaning no source is known; it is the failure result of both
        /// source queries and the idle state of preSource.
        /// </summary>
        private const Source NoSource = (Source)(-1);

        private readonly string VconfEdenShowStatus = "memory/eden/show_status";
        private readonly string VconfCurrentFullScreen = "memory/appfw/current_fullscreen_appid";
        /// <summary>
        /// Source to restore once the full-screen app changes; NoSource when nothing is pending.
        /// </summary>
        private Source preSource = NoSource;

        public CompMenuCategory(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            LaunchAppOnSelect = false;
            ForceFullLoad = true;
            m_control = new ComponentControl(this, new CompMenuCategoryCache());
            Elements = new Element[] { new CompMenuCategoryElement(this) };
            CurrentElement = Elements[0];
        }

        ~CompMenuCategory()
        {
        }

        public override void OnExit()
        {
            Vconf.IgnoreKeyChanged(VconfEdenShowStatus, OnVconfCallBack);

            BPIFactory.GetInstance().UnregisterEvent(this);
            base.OnExit();
        }

        public override void Run(int syncCount = 0)
        {
            // The base always runs with 1, whatever syncCount the caller passes.
            base.Run(1);

            BPIFactory.GetInstance().RegisterEvent(this);
            Vconf.NotifyKeyChanged(VconfEdenShowStatus, OnVconfCallBack, IntPtr.Zero);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompMenuCategory(parent, instanceId);
        }

        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);

            FSLogger.Debug($"{type}, {comp.ID}");
            switch (type)
            {
                case ChildEvent.Selected:
                    OnChildSelected(comp);
                    break;
            }
        }

        /// <summary>
        /// Only FAVORITE has an effect, storing a fixed marker in EDEN_LAST_SYNC_HOME; other events
        /// are only logged.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.InfoC("%s1", s1: FSLogger.GetEnumName(e));
            switch (e)
            {
                case BPIEvent.FAVORITE:
                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.EDEN_LAST_SYNC_HOME, "eden_menu_auto");
                    break;
            }
        }

        private void OnChildSelected(Component comp)
        {
            KPIManager.SendSelect(comp);
        }

        /// <summary>
        /// For C/F type SmartView has no VCONF_KEY_SHOW_STATUS to be used during first screen,
        /// hence use "partial" as indicator to restore previous source and go back to normal view
        /// </summary>
        private void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            // node points to a native vconf key node; the struct is marshalled, and its key name
            // and string value are read as ANSI strings.
            VconfKeyNode keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
            string keyName = Marshal.PtrToStringAnsi(keyNode.keyname);
            string valueStr = Marshal.PtrToStringAnsi(keyNode.strValue);

            FSLogger.DebugC("keyNode name: %s1, value: %s2", s1: keyName, s2: valueStr);

            // One callback serves both keys; show-status values other than "partial" are ignored.
            if (keyName == VconfEdenShowStatus && valueStr == "partial")
            {
                RestoreSource();
            }
            else if (keyName == VconfCurrentFullScreen)
            {
                // This key is watched only after RestoreSource subscribed to it. The pending
                // source is set only if one exists and the new full-screen app is the viewer.
                if (preSource != NoSource && valueStr.Equals("org.tizen.tv-viewer")) // viewer
                    SyncSource(preSource);
                else
                    FSLogger.InfoC("[No SyncSource] curFullApp: %s1", s1: valueStr);

                // One-shot wait: after the first change the subscription is dropped and the
                // pending source cleared, whatever the outcome.
                Vconf.IgnoreKeyChanged(VconfCurrentFullScreen, OnVconfCallBack);
                preSource = NoSource;
            }
        }

        /// <summary>
        /// Only needed for C/F type showing SmartView at first, use OSCARS CHIPSET as indicator
        /// </summary>
        public void RestoreSource()
        {
            Source currentSource = GetCurrentSource();
            preSource = GetBeforePreviewSource();

            FSLogger.InfoC("BeforePreviewSource: %s1, CurrentSource: %s2", s1: FSLogger.GetEnumName(preSource), s2: FSLogger.GetEnumName(currentSource));

            // If the before-preview source cannot be read, nothing is set and no full-screen
            // listener is added.
            if (preSource == NoSource)
                return;

            // If the sources differ, the earlier one is set directly. If they are equal on the
            // OSCARS chipset, the current full-screen app decides the outcome. On other chipsets,
            // equal sources lead to no action.
            if (currentSource != preSource)
            {
                SyncSource(preSource);
            }
            else if (FSSystemProperty.Chipset == "OSCARS")
            {
                // Subscribing before reading means a change right after the read still reaches
                // OnVconfCallBack.
                Vconf.NotifyKeyChanged(VconfCurrentFullScreen, OnVconfCallBack, IntPtr.Zero);
                string curFullApp = Vconf.GetString(VconfCurrentFullScreen);
                if (curFullApp.Equals("org.tizen.tv-viewer")) // viewer
                    SyncSource(preSource);
                else if (curFullApp.Equals("com.quavilor.tv.csfs"))
                {
                    FSLogger.InfoC("[No SyncSource] curFullApp is csfs -> waiting until change other app");
                    // Returns with the subscription and preSource kept, so OnVconfCallBack
                    // completes the restore when the full-screen app changes.
                    return;
                }
                else
                    FSLogger.InfoC("[No SyncSource] curFullApp: %s1", s1: curFullApp);
                // In the viewer case and the other-app case the decision is already made, so the
                // wait is cancelled.
                Vconf.IgnoreKeyChanged(VconfCurrentFullScreen, OnVconfCallBack);
            }
            // Reached on every path except the two early returns, leaving nothing pending.
            preSource = NoSource;
        }

        private Source GetCurrentSource()
        {
            try
            {
                // A fresh control is created for each query and disposed by the using block.
                using (var sourceCtrl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main, 0))
                {
                    Source curSource = NoSource;
                    int sourceRet = sourceCtrl.GetCurrentSourceInfo(ref curSource);
                    FSLogger.InfoC("GetCurrentSourceInfo[%s1], ret[%d1]", sourceRet, s1: FSLogger.GetEnumName(curSource));

                    // A return of 1 counts as success; any other code, or an exception, yields
                    // NoSource.
                    if (sourceRet == 1)
                        return curSource;
                    else
                        FSLogger.ErrorC("GetCurrentSourceInfo ret: %d1", sourceRet);
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
            return NoSource;
        }

        private Source GetBeforePreviewSource()
        {
            try
            {
                using (var sourceCtrl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main, 0))
                {
                    Source beforePreviewSource = NoSource;
                    // Same pattern as GetCurrentSource, but asks for the source that was active
                    // before preview.
                    int sourceRet = sourceCtrl.GetCurrentSourceInfoBeforePreview(ref beforePreviewSource);
                    FSLogger.InfoC("GetCurrentSourceInfoBeforePreview[%s1], ret[%d1]", sourceRet, s1: FSLogger.GetEnumName(beforePreviewSource));

                    if (sourceRet == 1)
                        return beforePreviewSource;
                    else
                        FSLogger.ErrorC("GetCurrentSourceInfo ret: %d1", sourceRet);
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
            return NoSource;
        }

        private void SyncSource(Source source)
        {
            try
            {
                using (var sourceCtrl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main, 0))
                {
                    // The result code is only logged; failures, including exceptions, are not
                    // reported to the caller.
                    int sourceRet = sourceCtrl.SetSource(source, "com.quavilor.tv.csfs");
                    FSLogger.InfoC("SetSource[%s1], ret[%d1]", sourceRet, s1: FSLogger.GetEnumName(source));
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }
    }
}
