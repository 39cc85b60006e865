/*
 * Implements the first-screen component from three parts: a cache that lists one child id,
 * "d/work.category"; an element whose UI JSON is a fixed config object; and the component that
 * ties them together. Alloc constructs the component, and its constructor attaches the cache to a
 * control and makes the single element current. When the component runs, it first lets the base
 * class run and then creates an empty marker file at a fixed path if that file is not already
 * there. The exit, show and prepare hooks only defer to the base class.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.Home.Work
{
    // BP.FirstScreen 에서 구현해야할 캐시
    public class CompFirstScreenCache : ComponentCache
    {
        public CompFirstScreenCache(Component component):base(component)
        {
        }
        public override bool GetItems(out string[] items)
        {
            // This single id is the only item the cache reports, and the caller receives it
            // through the out parameter.
            items = new string[] { "d/work.category" };
            FSLogger.InfoC("[ClassID: %s1] GetItems is called", CompFirstScreen.CLASS_ID);
            return true;
        }
    }

    public class FirstScreenElement : Element
    {
        public FirstScreenElement(Entity parent, string json = null)
            : base(parent, json)
        {
            FSLogger.InfoC("[ClassID: %s1] parent=%s2, json: %s3",
                CompFirstScreen.CLASS_ID,
                parent?.ID,
                json);
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("title", "Business Process (Work)");
            obj.Add("type", "Config");
            obj.Add("hide_priority", "window");
            UIJson = obj.ToString();
            FSLogger.InfoC("[ClassID: %s1] UIJson: %s2",
                CompFirstScreen.CLASS_ID,
                UIJson);
            return;
        }
    }

    public class CompFirstScreen : Component
    {
        public static readonly string CLASS_ID = "s/firstscreen";
        /// <summary>
        /// Marker file path; CreateReadyFile only creates the file and never writes content to it,
        /// so its presence is what it conveys.
        /// </summary>
        private static readonly string dbReady = "/home/owner/apps_rw/com.quavilor.tv.home.work/shared/trusted/db_ready";

        public CompFirstScreen(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompFirstScreenCache(this));
            Elements = new Element[] { new FirstScreenElement(this) };
            CurrentElement = Elements[0];
            FSLogger.InfoC("[ClassID: %s1] parent=%s2, instanceId: %s3",
                CLASS_ID,
                parent?.ID,
                instanceId);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.InfoC("[ClassID: %s1] parent=%s2, instanceId: %s3",
                CLASS_ID,
                parent?.ID,
                instanceId);
            return new CompFirstScreen(parent, instanceId);
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            // The marker is created only after base.Run has returned, and each Run call creates it
            // again if it is missing.
            CreateReadyFile(dbReady);
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnPrepare()
        {
            base.OnPrepare();
        }

        private void CreateReadyFile(string filename)
        {
            try
            {
                // An existing marker is left untouched, so repeated runs do not recreate or
                // truncate it.
                if (File.Exists(filename))
                {
                    return;
                }
                FSLogger.CheckTimeC(filename);
                Stream stream = File.Open(filename, FileMode.Create);
                // Nothing is written; disposing the writer closes the stream, leaving a
                // zero-length file.
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                }
                FSLogger.InfoC(@"%s1 is generated", filename);
            }
            catch (Exception e)
            {
                // Any exception, such as a missing directory, is logged and swallowed, so
                // CreateReadyFile does not throw into Run.
                FSLogger.Error(e);
            }
        }
    }
}
