/*
 * Provides the search launcher tile, made of a single SearchLauncherElement and a control without
 * a list cache. Focusing the tile sends a launch request with a "preloading" extra to the search
 * application, but only when it is installed. Selecting the tile launches that application with
 * title, entry-point, splash and relocation extras, or shows a not-ready message box when the
 * application is absent. Alloc is the factory that builds an instance for a parent and instance
 * id, and the content and voice methods return fixed descriptors.
 */
using Newtonsoft.Json.Linq;
using ResourceSearch;
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using static ResourceSearch.ResourceSearch;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public class CompSearch : Component
    {
        public static readonly string CLASS_ID = "s/searchtab";

        public CompSearch(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSearch Constructor");

            // The element array holds exactly one entry, so after construction CurrentElement is
            // always the launcher element.
            this.Elements = new Element[] { new SearchLauncherElement(this) };
            this.CurrentElement = this.Elements[0];

            // A null cache here means this component has no child list to load, unlike the search
            // layer, which passes CompSearchLayerList.
            m_control = new ComponentControl(this, null);
        }

        ~CompSearch()
        {
            FSLogger.DebugC("CompSearch Destructor");
        }


        public override void OnExit()
        {
            FSLogger.DebugC("CompSearch OnExit");
            base.OnExit();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            FSLogger.DebugC("Run Start");
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSearch(parent, instanceId);
        }

        public override bool WantToFocus(ref int priority)

        {
            return base.WantToFocus(ref priority);
        }

        public override void OnFocused(Element element)
        {
            base.OnFocused(element);

            // The preload request is sent on every focus, and nothing is sent when the application
            // is not installed. The asynchronous result is neither awaited nor checked.
            if (AppManagerExtension.IsApplicationInstalled("com.quavilor.tv.searchall"))
            {
                AppControl appControl = new AppControl();
                appControl.ApplicationId = "com.quavilor.tv.searchall";
                appControl.ExtraData.Add("preloading", "true");
                AppControl.SendLaunchRequestAsync(appControl);
            }
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // When Valsalin.ShowPopup returns true, selection ends here, and neither the launch
            // nor the message box happens.
            if (Valsalin.ShowPopup())
                return;

            if (AppManagerExtension.IsApplicationInstalled("com.quavilor.tv.searchall"))
            {
                Dictionary<string, string> extras = new Dictionary<string, string>();
                extras.Add("Title", Text(TextType.SearchText));
                extras.Add("enter_point", "firstscreen");
                extras.Add("launcherType", "Volt");
                extras.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
                extras.Add("__K_EX_FORCE_BOOST", "enable");
                // The relocation extra carries this package's own name, taken from
                // DB.PACKAGE_NAME.
                extras.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                AppLauncher.LaunchApp("com.quavilor.tv.searchall", extras, false);
            }
            else
                ShowMsgSourceServiceNotReady();
        }

        /// <summary>
        /// Builds a message box with one localized OK button and localized title and body text. It
        /// is static because it uses no instance state.
        /// </summary>
        private static void ShowMsgSourceServiceNotReady()
        {
            List<Button> buttons = new List<Button>
            {
                new Button(Text(TextType.OKText)),
            };

            string titleString = Text(TextType.SourceServiceNotReadyTitle);
            string message = Text(TextType.SourceServiceNotReadyBody);

            MessageBox mb = new MessageBox(titleString, message, buttons);
            mb.Show();
        }

        /// <summary>
        /// Returns the same application id that OnFocused and OnSelected launch.
        /// </summary>
        public override string ContentInfo()
        {
            return "com.quavilor.tv.searchall";
        }

        public override string ContentType()
        {
            return "search";
        }

        public override string VoiceName()
        {
            return ResourceSearch.ResourceSearch.VoiceName();
        }
    };
}
