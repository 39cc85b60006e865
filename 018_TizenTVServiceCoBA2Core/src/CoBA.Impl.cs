/*
 * Supplies the low-priority startup work and version logging for the CoBA class. Initialize hands
 * m_LTMain to FSLazyThread.RegisterJob. m_LTMain then queues three jobs through
 * FSParallelThread.Task: fetching the WebAppCommon and Disclaimer singletons, running
 * Newtonsoft.Json and string routines, and reading config values through UpdateVconfCache.
 * PrintVersion runs near the end of Initialize and logs the versions of loaded CoBA assemblies
 * from a thread-pool task.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.Core;
using Tizen.TV.Service.CoBA2.BPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;

namespace Tizen.TV.Service.CoBA2.Core
{
    public sealed partial class CoBA
    {
        /// <summary>
        /// Target type for the deserialization attempt in m_LTMain.
        /// </summary>
        class Obj
        {
            int a;
        }

        /// <summary>
        /// Low priority main
        /// </summary>
        private static void m_LTMain(object obj)
        {
            // Init WebApp & Disclaimer
            FSParallelThread.Task(o =>
            {
                FSLogger.DebugC("trace42x");
                // The returned instances are not kept; only the GetInstance calls matter here.
                WebAppCommon webapp = Singleton<WebAppCommon>.GetInstance();
                Disclaimer disclaimer = Singleton<Disclaimer>.GetInstance();
                FSLogger.DebugC("trace42x");
                return null;
            });

            FSParallelThread.Task(o =>
            {
                //In case of throw new error
                try
                {
                    // The input is not a valid JSON object, so the deserializer is expected to
                    // throw; the empty catch swallows any exception so the rest of this job still
                    // runs.
                    Obj obj2 = JsonConvert.DeserializeObject<Obj>("{123}");
                }
                catch (Exception e)
                {
                }
                JObject jsonRsp = new JObject();
                jsonRsp.Add("mode", "ENTERTAINMENT");
                // JObject.ToString gives indented JSON text holding the single mode property,
                // which is then logged as %s1.
                string mode = jsonRsp.ToString();
                FSLogger.DebugC("trace42x - %s1", s1: mode);
                mode.ToUpperInvariant();
                FSLogger.DebugC("trace42x");
                // Case-insensitive comparison; the result is kept only in a local.
                var result = string.Compare("asdf", "F", true);
                FSLogger.DebugC("trace42x");
                return null;
            });

            FSParallelThread.Task(o =>
            {
                // UpdateVconfCache
                UpdateVconfCache();

                StackTrace stackTrace = new StackTrace();

                return null;
            });

            FSLogger.DebugC("trace42x");
            FSLogger.DebugC("trace42x");
            FSLogger.DebugC("trace42x");
        }

        /// <summary>
        /// Reads one int and three string settings through FSConfigAdapter. resultStr is reused for
        /// each string read, and nothing is returned, so only the reads themselves matter to
        /// callers.
        /// </summary>
        private static void UpdateVconfCache()
        {
            FSLogger.DebugC("Update Vconf Start");
            int resultInt;
            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.CONFIG_TILE_DRM_ALLOW, out resultInt);

            string resultStr;
            FSConfigAdapter.GetInstance().GetConfigStr(StrKey.CONFIG_BROADCAST_EVENT_DATA, out resultStr);
            FSConfigAdapter.GetInstance().GetConfigStr(StrKey.CONFIG_HTS_PANEL_SIZE, out resultStr);

            FSConfigAdapter.GetInstance().GetConfigStr(StrKey.CONFIG_SMART_SEARCH, out resultStr);
            FSLogger.DebugC("Update Vconf End");

        }

        private static void PrintVersion()
        {
            // Runs on a thread-pool task, so Initialize does not wait for the assembly scan and
            // file version reads.
            global::System.Threading.Tasks.Task.Run(() => {
                try
                {
                    string coba_versions = "==== CoBA Version Info";
                    AppDomain thisApp = AppDomain.CurrentDomain;
                    global::System.Reflection.Assembly[] assemblies = thisApp.GetAssemblies();
                    string path = null;

                    foreach (global::System.Reflection.Assembly asm in assemblies)
                    {
                        // Only assemblies whose name has this prefix are listed; for example, two
                        // matches give the header followed by two ", Name:Version" entries.
                        if (asm.GetName().Name.StartsWith("Tizen.TV.Service.CoBA"))
                        {
                            path = asm.Location;
                            var versionInfo = global::System.Diagnostics.FileVersionInfo.GetVersionInfo(path);
                            coba_versions += ", " + asm.GetName().Name + ":" + versionInfo.ProductVersion;
                        }
                    }
                    // Logs the whole list as one line, and logs the header alone when no assembly
                    // matched.
                    FSLogger.ErrorC(coba_versions);
                }
                catch (Exception e)
                {
                    // Any exception from the scan or version lookup is caught and only its message
                    // is logged, so the task never faults.
                    FSLogger.ErrorC("Message : %s1", s1: e.Message);
                }
            });
        }
    }
}
