/*
 * Shows one web app preview tile. The tile's preview data is read from PreviewManager by instance
 * ID and deserialized into launch data. The single TileElement rebuilds its UI JSON from that same
 * data. After construction, a queued event starts a background task that calls UpdateTimer(true),
 * which reads the "extension" display window. A progress tile hands off to the parent layer's
 * progress timer; any other tile schedules a Timeout that re-enters UpdateTimer(false), and once
 * display_until has passed the parent layer reloads its children. Selecting the tile either offers
 * uninstall or launches the app and reports the click.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.Network.Connection;
using Tizen.TV.ContextAware;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
namespace Tizen.TV.Service.CoBA.Core
{
    internal class CompWebAppTile : Component
    {
        public static readonly string CLASS_ID = "d/webapp.layer.tile";

        /// <summary>
        /// Stays null when the preview data is empty or cannot be deserialized, and OnSelected then
        /// returns early.
        /// </summary>
        internal WebAppTileLaunchData launchData = null;
        private TileElement element = null;

        public class MenuUrl
        {
            public string Menu;
        }
        public class MenuData
        {
            public string title;
            public MenuUrl extra_data = new MenuUrl();
        }

        private class TileElement : Element
        {
            public TileElement(Entity parent) : base(parent, null)
            {
            }

            /// <summary>
            /// Rebuilds UIJson from the owning component's current preview data on each call; if
            /// the parent is not a Component or the data is empty, the previous UIJson is kept.
            /// </summary>
            public override void Update()
            {
                Component comp = Parent as Component;
                if (comp == null)
                {
                    FSLogger.ErrorC("comp is null");
                    return;
                }
                string data = PreviewManager.GetInstance().Data(comp.InstanceID);
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }

                UIJson = Singleton<WebAppCommon>.GetInstance().ReconstructExtraData(data, comp);
            }
        }

        /// <summary>
        /// Only keys present under "extension" are written, so missing keys leave the caller's
        /// values as they were. Returns true only when "extension" exists and every present field
        /// parses. A parse error logs and returns false, but fields parsed before the error keep
        /// their new values. For is_progress, any nonzero integer gives true: "2" gives true and
        /// "0" gives false.
        /// </summary>
        public static bool GetExtension(String json, ref long display_from, ref long display_until, ref bool is_progress)
        {
            FSLogger.DebugC("current Time:%d", FSLogger.CurrentUTCLong());
            try
            {
                JObject storedInfo = JObject.Parse(json);

                if (storedInfo["extension"] != null)
                {
                    if (storedInfo["extension"]["display_from"] != null)
                    {
                        display_from = long.Parse(storedInfo["extension"]["display_from"].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        FSLogger.DebugC("extension.display_from :%d", display_from);
                    }
                    if (storedInfo["extension"]["display_until"] != null)
                    {
                        display_until = long.Parse(storedInfo["extension"]["display_until"].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        FSLogger.DebugC("extension.display_until:%d", display_until);
                    }
                    if (storedInfo["extension"]["is_progress"] != null)
                    {
                        is_progress = (int.Parse(storedInfo["extension"]["is_progress"].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture) == 0) ? false : true;
                        FSLogger.DebugC("extension.is_progress:%s", (is_progress) ? "T" : "F");
                    }
                    return true;
                }
            } catch(Exception e)
            {
                FSLogger.Error(e);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Filled by GetExtension during UpdateTimer, and they carry over between calls because
        /// absent keys never reset them.
        /// </summary>
        private bool IsProgress = false;
        private long DisplayFrom = 0;
        private long DisplayUntil = 0;

        /// <summary>
        /// Holds the pending Timeout; each scheduling replaces the reference.
        /// </summary>
        private Timeout timerTimeout = null;

        private void UpdateTimer(bool firstUpdate)
        {
            FSLogger.DebugC("UpdateTimer:%s", InstanceID);
            string dat = PreviewManager.GetInstance().Data(InstanceID);
            if (string.IsNullOrEmpty(dat))
            {
                FSLogger.DebugC("data is null or empty");
                return;
            }

            // The return value is ignored, so on a parse failure the earlier display window is
            // used.
            GetExtension(dat, ref DisplayFrom, ref DisplayUntil, ref IsProgress);
            // Progress tiles get no expiry timer of their own; the parent layer's progress timer
            // drives them.
            if (IsProgress)
            {
                (Parent as CompWebAppLayer)?.ResetProgressTimer();
                return;
            }

            long currentTime = FSLogger.CurrentUTCLong();
            FSLogger.DebugC("curr:%d, DisplayUntil:%d", currentTime, DisplayUntil);
            // When the window has already ended on the first call from the constructor, nothing is
            // reloaded; only timer-driven calls ask the parent layer to reload.
            if ( currentTime > DisplayUntil )
            {
                if (!firstUpdate)
                {
                    FSLogger.DebugC("ReloadChild");
                    (Parent as CompWebAppLayer)?.ReloadChild();
                }
                return;
            }
            // The extra second makes the timer fire just after DisplayUntil: with DisplayUntil
            // 1000 and current time 940, remain is 61, which Timeout turns into 61000 ms.
            Int64 remain = DisplayUntil - currentTime + 1;
            FSLogger.DebugC("Remain: %d, cur:%d", remain, currentTime);
            // Large gaps are capped at 3600, so the check reruns within an hour and recomputes:
            // remain 100000 becomes 3600. The cap also keeps remain * 1000 within UInt32.
            if (remain >= 90000)
            {
                FSLogger.ErrorC("Time Error[cur:%d]. Set Remain: %d -> 3600", currentTime, remain);
                remain = 3600;
            }
            // The Timeout is created inside an event-manager callback rather than on the calling
            // thread; remain and currentTime are captured by the lambda.
            FSEventManager.Send<FSEventManager.Object>(
                new FSEventManager.FunctionCallback<FSEventManager.Object>((FSEventManager.Object o) =>
                {
                    FSLogger.DebugC("EventManager Remain: %d, cur:%d, from:%d,  Until:%d", remain, currentTime, DisplayFrom, DisplayUntil);
                    timerTimeout = new Timeout(this, (UInt32)remain);
                }),
                new FSEventManager.Object(), FSEventManager.Priority.NORMAL);
        }

        public bool HasProgressBar()
        {
            return IsProgress;
        }

        /// <summary>
        /// True only for progress tiles whose current time lies outside DisplayFrom..DisplayUntil:
        /// with From 100, Until 200 and now 250 it returns true. Non-progress tiles always give
        /// false.
        /// </summary>
        public bool IsProgressBarTimeOut()
        {
            if (HasProgressBar())
            {
                long currentTime = FSLogger.CurrentUTCLong();
                FSLogger.DebugC(" -> %d, From:%d, Until:%d", currentTime, DisplayFrom, DisplayUntil);
                if ((currentTime < DisplayFrom) ||
                    (currentTime > DisplayUntil))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps one library timer that starts at once for remain_sec * 1000 milliseconds and calls
        /// back into the owning tile.
        /// </summary>
        private class Timeout : ITimer
        {

            private CompWebAppTile Parent = null;
            private CSTimer updateTimer = null;
            public Timeout(CompWebAppTile parent, UInt32 remain_sec)
            {
                FSLogger.DebugC("Timeout:%d", (long)remain_sec);
                Parent = parent;
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(remain_sec * 1000);
                updateTimer.SetHandler(this);
                updateTimer.Start();
            }
            ~Timeout()
            {
            }
            /// <summary>
            /// Re-runs UpdateTimer(false); any later timer is created by that call, not here.
            /// </summary>
            public bool OnTimer()
            {
                FSLogger.DebugC("OnTimer");
                Parent.UpdateTimer(false);
                return false;
            }
        }

        /// <summary>
        /// The element is created before reading data, so Elements is set even when the tile ends
        /// up hidden. Any exception is logged, and the component keeps whatever state was set
        /// before it.
        /// </summary>
        public CompWebAppTile(Component parent, string instanceId) : base (parent, CLASS_ID, instanceId)
        {
            using (CheckTime ctSnippet = new CheckTime("CompWebAppTile:" + instanceId))
            {
                element = new TileElement(this);
                Elements = new Element[] { element };

                try
                {
                    string data = PreviewManager.GetInstance().Data(instanceId);
                    if (string.IsNullOrEmpty(data))
                    {
                        // Empty data hides the tile, leaves launchData null and CurrentElement
                        // unset, and schedules no timer.
                        Visible = false;
                        return;
                    }
                    launchData = LaunchData(data);
                    FSLogger.DebugC("  DATA:%s", data);
                    FSEventManager.Send (
                        new FSEventManager.FunctionCallback<FSEventManager.Object>((FSEventManager.Object o) =>
                        {
                            FSParallelThread.Task((oo)=>
                            {
                                UpdateTimer(true);
                                return null;
                            }, null, false, 5000);
                        }), null, FSEventManager.Priority.NORMAL);
                    CurrentElement = element;
                    FSLogger.DebugC("CompWebAppTile %s  org data : %s", instanceId, data);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        ~CompWebAppTile()
        {
            FSLogger.DebugC("Destructor");
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompWebAppTile(parent, instanceId);
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            if (launchData==null)
            {
                FSLogger.ErrorC("LaunchData is null");
                return;
            }
            // When the uninstall prompt is shown, OnUnInstallHandler takes over and no launch
            // happens.
            if (Message.ShowNeedToUninstallMessage(launchData?.stored_id, OnUnInstallHandler))
            {
                return;
            }

            if (string.IsNullOrEmpty(launchData.stored_id))
            {
                FSLogger.DebugC("launchData.stored_id is empty");
                // Without a stored_id, the grandparent's instance ID is used as the store ID for
                // the launch.
                launchData.stored_id = Parent.Parent.InstanceID;
            }

            WebAppTileLauncher launcher = new WebAppTileLauncher(launchData, this);
            if (!launcher.Launch())
            {
                FSLogger.DebugC("Launch Failed!!!");
                return;
            }

            // The click is reported only after a successful launch.
            Singleton<ContentKPIManager>.GetInstance().SendClickContent(this);
        }

        public override string ContentInfo()
        {
            try
            {
                // Produces "title,stored_id"; any exception yields an empty string.
                return FSWebApp.Title(launchData?.stored_id) + "," + launchData?.stored_id;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public override string ContentType()
        {
            return "app";
        }

        public override string AcceleratorSectionInfo()
        {
            return launchData?.section_title;
        }

        public override string AcceleratorInfo()
        {
            // Produces "[tile_id]title", which becomes "[]" when launchData is null.
            return "[" + launchData?.tile_id + "]" + launchData?.title;
        }

        public override string AcceleratorType()
        {
            return "content";
        }

        public override bool WantToMaintainLastFocus()
        {
            // The "need_return" value must be a bool, or the cast throws; when it is absent the
            // result is false.
            object needReturn = Singleton<Vdb>.GetInstance().DataCustomKey("need_return");
            if (needReturn != null)
            {
                FSLogger.DebugC("needReturn: %s", (bool)needReturn ? "T" : "F");

                return (bool)needReturn;
            }
            return false;
        }

        public override void OnShow()
        {
            base.OnShow();
            Singleton<ContentKPIManager>.GetInstance().SetContent(this.ID, Parent?.ID, Parent?.Parent?.ID);
        }

        private void OnUnInstallHandler()
        {
            FSLogger.DebugC("OnUnInstallHandler");

            FSWebApp.Uninstall(launchData?.stored_id);

            // Removes the grandparent entity from its own parent, then drops that entity's node
            // from the BPI factory.
            Parent.Parent.Parent.RemoveChild(Parent.Parent);
            BPIFactory.GetInstance().RemoveItem(Parent.Parent.Node);
        }

        /// <summary>
        /// Returns null for null input or invalid JSON; other exceptions reach the constructor's
        /// catch.
        /// </summary>
        private WebAppTileLaunchData LaunchData(string data)
        {
            if (data != null)
            {
                try
                {
                    return JsonConvert.DeserializeObject<WebAppTileLaunchData>(data);
                }
                catch (JsonException e)
                {
                    FSLogger.ErrorC(" Json could not be deserialized: %s", data);
                    FSLogger.Exception(e);
                }

            }
            return null;
        }
    }
}
