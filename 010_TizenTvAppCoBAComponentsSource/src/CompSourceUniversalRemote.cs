/*
 * Provides a source layer with a single element whose source change launches the
 * "org.tizen.mbr-app" app instead of switching input. That launch passes this package as the
 * caller, asks to be placed below it, and turns on home return. WantToMaintainLastFocus keeps the
 * last focus only when the caller app is that same app and its reply data asks for a manual return
 * to the first screen.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceUniversalRemote : CompSourceBase
    {

        public static readonly string CLASS_ID = "s/source.layer.universalremote";

        public static readonly string UNIVERSAL_REMOTE = "UNIVERSAL_REMOTE";
      

        /// <summary>
        /// CurrentElement is always the only element.
        /// </summary>
        public CompSourceUniversalRemote(Core.Component parent, string instanceId) : base(parent, CLASS_ID, instanceId) {
            Elements = new Element[]
            {
                new CompSourceUniversalRemoteElement(this)
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Core.Component parent, string instanceId) {
            return new CompSourceUniversalRemote(parent, instanceId);
        }

        /// <summary>
        /// Returns true only if the caller is "org.tizen.mbr-app" and its reply JSON has
        /// "return_point" set to "manual_return_firstscreen"; a missing or empty reply returns
        /// false.
        /// </summary>
        public override bool WantToMaintainLastFocus() {

            string appId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CALLER_APP_ID);
            FSLogger.DebugC("CallerAppId: %s1", appId);

            if (appId != "org.tizen.mbr-app")
                return false;

            string resultText = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.APP_CONTROL_REPLY_DATA);
            FSLogger.DebugC("AppControlReplyData: %s1", resultText);

            if (resultText == null || resultText == "")
                return false;

            // The reply is read as a flat JSON object whose values are strings.
            Dictionary<string, string> bundle = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultText);
            if (bundle != null && bundle.ContainsKey("return_point") && bundle["return_point"] == "manual_return_firstscreen") {
                return true;
            }

            return false;
        }

        public override string AcceleratorType() {
            return "function";
        }

        public override void DoSourceChange() {
            FSLogger.InfoC("launch Universal Remote !!!");

            var bundle = new Dictionary<string, string>
                         {
                             { "called_app", DB.PACKAGE_NAME },
                             { "__K_RELOCATE_BELOW", DB.PACKAGE_NAME},
                             { "__K_EX_ENABLE_HOME_RETURN", "true" }
                         };
            CompSourceCommon.LaunchApp("org.tizen.mbr-app", bundle, false);
        }

    }
}
