/*
 * Provides the apps panel component that launches the app store. The constructor installs one
 * launcher element and, through the event manager, runs the handler that sets the app-build flag
 * and creates the shared AppsCommon instance; OnExit clears that flag again. Focus priority
 * depends on whether the store app is in the foreground or the current source is an app source.
 * Selecting the component either lets a popup take over, launches the store with fixed parameters,
 * or shows an "updating, try again" message when the store is not installed.
 */
using System.Collections.Generic;
using System.Runtime.Loader;

using Tizen.TV.Application;
using Tizen.TV.DownloadableApplications;
using Newtonsoft.Json.Linq;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class CompApps : Component
	{
        public static readonly string CLASS_ID = "s/apps";
		public static readonly string APP_STORE = "com.quavilor.tv.store";

		public CompApps(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
		{
            using (new CheckTime("CompApps", ".ctor"))
            {
                // The component holds exactly one element, and it doubles as the current element.
                Elements = new Element[] { new AppsLauncherElement(this) };
                CurrentElement = Elements[0];

                m_control = new ComponentControl(this, null);

                // The flag and singleton setup run inside the callback passed to
                // FSEventManager.Send, not directly in the constructor body.
                FSEventManager.Send<FSEventManager.Object>(obj => RegisterUpdateHandler());
            }
        }
        ~CompApps()
		{
		}

        public override void OnExit()
        {
            base.OnExit();
            // Resets the flag that RegisterUpdateHandler set to true, after the base exit logic
            // has run.
            FSConfigAdapter.GetInstance().SetConfigBool(FSConfigAdapter.BoolKey.APP_BUILD_DONE, false);
		}

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompApps(parent, instanceId);
        }

		/// <summary>
		/// The foreground-store check comes first, so it wins with 100 even when the source is also
		/// an app source (4). When neither case holds, the base class decides and sets priority.
		/// </summary>
		public override bool WantToFocus(ref int priority)
		{
            SourceServiceType serviceType = SourceManager.GetInstance().CurrentSourceServiceType();
			FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.LastServiceAppBooting, out string lastServiceApp);
            FSLogger.DebugC("CompWebApp LastServiceAppBooting: %s1, serviceType:%s2", s1: lastServiceApp, s2: FSLogger.GetEnumName(serviceType));
			if (CommonApp.IsForeground(APP_STORE))
			{
				priority = 100;
                FSLogger.DebugC("CompApps :%s1 priority:%d1", s1: lastServiceApp, d1: priority);
                return true;
			}
            else if (serviceType == SourceServiceType.AppSource)
			{
				priority = 4;
                FSLogger.DebugC("CompApps :%s1 priority:%d1", s1: lastServiceApp, d1: priority);
                return true;
			}
			return base.WantToFocus(ref priority);
		}

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // When ShowPopup returns true, the popup handles the selection and the store is not
            // launched.
            if (Valsalin.ShowPopup())
            {
            }
            else if (AppManagerExtension.IsApplicationInstalled(APP_STORE))
            {
                // The store is launched with a title, a bookmark flag and launcher options, one of
                // which names this package as the relocation target.
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("Title", ResourceApps.GetAppsTitle());
                param.Add("BookmarkLaunch", "true");
                param.Add("SignalUseType", "No");
                param.Add("__K_EX_FORCE_BOOST", "enable");
                param.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                param.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
                AppLauncher.LaunchApp(APP_STORE, param);
            }
            else
            {
                // Reached only when the store app is not installed.
                ShowMsgSourceServiceNotReady();
            }
        }

        private static void ShowMsgSourceServiceNotReady()
        {
            var buttons = new List<Button>
            {
                new Button(ResourceApps.Text(ResourceApps.TextType.OK), null)
            };

            string title = ResourceApps.Text(ResourceApps.TextType.Information);
            string content = ResourceApps.Text(ResourceApps.TextType.UpdateingTryAgain);
            MessageBox msg = new MessageBox(title, content, buttons, 0, DimType.DefaultDim);
            msg.Show();
         }

        public override string ContentType()
        {
            return "apps";
        }

        public override string ContentInfo()
        {
            return APP_STORE;
        }

        private void RegisterUpdateHandler()
        {
            FSLogger.DebugC("RegisterUpdateHandler");
            FSConfigAdapter.GetInstance().SetConfigBool(FSConfigAdapter.BoolKey.APP_BUILD_DONE, true);
            // Called only to create the shared instance; the returned object is not kept.
            Singleton<AppsCommon>.GetInstance();
        }

        private void OnDataChanged()
        {
            FSLogger.DebugC("OnDataChanged");
            // Children are reloaded before UpdateAll, so the update sees the new child set.
            ReloadChild();
            UpdateAll();
        }

        public override string VoiceName()
        {
            return "TV_SID_NON_APPS_PANEL";
        }
    }

    public class CompSystemAppsElement : Element
    {
        public CompSystemAppsElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            // Starts from the launcher UI data at index 0 and rewrites it. JObject.Parse throws on
            // malformed JSON, and Add throws if "keep_view" already exists.
            UIJson = ResourceApps.Data(ResourceApps.UIType.LAUNCHER, 0);

            JObject uiJson = JObject.Parse(UIJson);
            // Overrides whatever type the launcher data declared.
            uiJson["type"] = "SysSingleLayer";
            uiJson.Add("keep_view", true);
            UIJson = uiJson.ToString();
        }
    }
}
