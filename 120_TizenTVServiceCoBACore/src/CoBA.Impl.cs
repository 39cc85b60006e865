/*
 * Supplies the deferred start-up and event-handling half of CoBA. Initialize registers m_LTMain as
 * a lazy-thread job. That job queues four FSParallelThread tasks (singleton creation, JSON and
 * string calls, config reads, the download manager) and then builds the PreviewManager on its own
 * thread. Both managers are kept in static fields that Finish later uses. OnNotFoundEntity and
 * OnMenuSelected are hooked up by Start; each fetches a component by ID, runs it as virtual,
 * handles its current element under the observer's Selected pre- and post-conditions, then calls
 * OnExit.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.HttpRequest;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    partial class CoBA
    {
        /// <summary>
        /// Set at the end of m_LTMain on the thread that runs that job; Finish calls pm?.Finish(),
        /// so it stays null until the job has run.
        /// </summary>
        private static PreviewManager pm;
        /// <summary>
        /// Assigned inside a worker task queued by m_LTMain rather than on the job's own thread.
        /// </summary>
        private static FSDownloadManager dm;

        /// <summary>
        /// Runs as the "CoBA.Initialize" lazy job; obj is not read. The four tasks are queued one
        /// after another and nothing here orders them beyond that.
        /// </summary>
        private static void m_LTMain(object obj)
        {
            FSLogger.DebugC($"IsEdenProfile : {(FSSystemProperty.IsEdenProfile ? "T" : "F")} / ChipSet : {FSSystemProperty.Chipset}");

            FSParallelThread.Task(
                (o) =>
                {
                    // Any exception while creating these singletons is logged and swallowed, so
                    // the other tasks and the PreviewManager step still go ahead.
                    try
                    {
                        FSLogger.DebugC($"m_LTMain IsEdenForB2BTV : {(FSSystemProperty.IsEdenForB2BTV ? "T" : "F")} / IsTheWall : {(FSSystemProperty.IsTheWall ? "T" : "F")}");
                        // The returned instances are not stored; the calls are made for the side
                        // effect of obtaining them.
                        Singleton<KPILogger>.GetInstance();

                        Singleton<WebAppCommon>.GetInstance();

                        Disclaimer d = Disclaimer.GetInstance();

                        FSLogger.DebugC($"m_LTMain IsAndroidTV : {(FSSystemProperty.IsAndroidTV ? "T" : "F")}");
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }

                    return null;
                }, null
            );

            FSParallelThread.Task(
                (o) =>
                {
                    // A deserialization failure is logged by its message only, and the JSON and
                    // string steps that follow run regardless.
                    try
                    {
                        Obj o1 = JsonConvert.DeserializeObject<Obj>("{\"a\":\"123\"}");
                    }
                    catch (Exception e)
                    {
                        FSLogger.DebugC($"MESSAGE : {e.Message}");
                    }

                    JObject test = new JObject();
                    test.Add("mode", "ENTERTAINMENT");
                    string j = test.ToString();
                    FSLogger.DebugC($"m_LTMain - {j}");
                    j.ToUpperInvariant();
                    FSLogger.DebugC("m_LTMain");
                    string.Compare("asdf", "F", CultureInfo.InvariantCulture, CompareOptions.None);
                    FSLogger.DebugC("m_LTMain");

                    return null;
                }, null
            );

            FSParallelThread.Task(
                (o) =>
                {
                    // Runs the config reads on a worker task instead of the lazy-thread job's own
                    // thread.
                    UpdateVconfCache();
                    new global::System.Diagnostics.StackTrace();
                    return null;
                }, null
            );

            FSParallelThread.Task(
                (o) =>
                {
                    FSLogger.DebugC("m_LTMain");
                    dm = new FSDownloadManager();
                    return null;
                }, null
            );

            FSLogger.DebugC("m_LTMain");
            pm = new PreviewManager();
            FSLogger.DebugC("m_LTMain");
        }

        private static void UpdateVconfCache()
        {
            // Each GetConfig* call goes through FSConfigAdapter.GetInstance() and reads one debug
            // key into a local of this method.
            FSLogger.DebugC("Update Vconf Start");

            // Cache debug
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DEBUG_USE, out int value);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.DEBUG_CONNECTIONTYPE, out string connectionType);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.DEBUG_SUITATEST_OPERATION, out string s);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.DEBUG_SEAMLESSSOURCE, out string seamlessSource);

            FSLogger.DebugC("Update Vconf End");
        }

        /// <summary>
        /// Task.Run is not awaited, so Initialize goes on while the versions are gathered in the
        /// background.
        /// </summary>
        private static void PrintVersion()
        {
            Task.Run(() =>
            {
                try
                {
                    string info = "==== CoBA Version Info";
                    AppDomain domain = AppDomain.CurrentDomain;
                    Assembly[] list = domain.GetAssemblies();
                    string location = null;

                    foreach (var item in list)
                    {
                        // This is a prefix match, so every loaded assembly whose name begins with
                        // this string, such as Tizen.TV.Service.CoBA.Core, appends ",
                        // name:ProductVersion" to the logged line.
                        if (item.GetName().Name.StartsWith("Tizen.TV.Service.CoBA"))
                        {
                            location = item.Location;

                            global::System.Diagnostics.FileVersionInfo fi = global::System.Diagnostics.FileVersionInfo.GetVersionInfo(location);
                            info += ", " + item.GetName().Name + ":" + fi.ProductVersion;
                        }
                    }

                    FSLogger.ErrorC(info);
                }
                catch (Exception e)
                {
                    // Any failure, such as reading file version info, ends the scan; only its
                    // message is logged and nothing reaches the caller.
                    FSLogger.ErrorC($"Message : {e.Message}");
                }

            });
        }

        /// <summary>
        /// Registered in Start through SetUseDoneImageHandler and called with a component ID.
        /// </summary>
        internal static void OnNotFoundEntity(string compID)
        {
            using CheckTime c = new CheckTime($"NotFoundEntityHandler : {compID}");
            // A null result means no component was obtained for compID; the exception is logged,
            // not thrown.
            Component component = ComponentManager.GetInstance().Instance(compID);
            if (component == null)
            {
                FSLogger.Exception(new Exception("Component Alloc Fail : " + compID));
                return;
            }

            // The component is marked virtual before Run, and both handlers keep that order.
            component.IsVirtual = true;

            component.Run();
            c.Check();

            if (component.CurrentElement != null)
            {
                // When the observer reports the Selected precondition as met, the handler returns
                // at once, so OnSelected, SetPostCondition and OnExit are not called.
                if (ComponentObserver.GetInstance().CheckPreCondition(CompEventType.Selected, component.CurrentElement) == true)
                {
                    return;
                }
                component.OnSelected(component.CurrentElement);
                ComponentObserver.GetInstance().SetPostCondition(CompEventType.Selected, component.CurrentElement);
                c.Check();
            }

            component.OnExit();
        }

        /// <summary>
        /// Registered in Start through SetMenuSelectedHandler, and only when GetExtInstance returns
        /// non-null.
        /// </summary>
        internal static void OnMenuSelected(string compID, int index)
        {
            using CheckTime c = new CheckTime($"MenuSelectedHandler : {compID}, {index}");
            Component component = ComponentManager.GetInstance().Instance(compID);
            if (component == null)
            {
                FSLogger.Exception(new Exception("Component Alloc Fail : " + compID));
                return;
            }

            component.IsVirtual = true;

            component.Run();
            c.Check();

            if (component.CurrentElement != null)
            {
                if (ComponentObserver.GetInstance().CheckPreCondition(CompEventType.Selected, component.CurrentElement) == true)
                {
                    return;
                }
                // index is used directly on Menu with no range check here, so the caller must pass
                // a valid position.
                component.CurrentElement.Menu[index].OnSelected();
                ComponentObserver.GetInstance().SetPostCondition(CompEventType.Selected, component.CurrentElement);
                c.Check();
            }

            component.OnExit();
        }

        private class Obj
        {
            private int a;
        }
    }
}
