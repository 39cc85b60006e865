/*
 * Defines the first-screen component: its cache lists which child component IDs to load, and its
 * single element emits a fixed config JSON. The constructor must set m_control, Elements and
 * CurrentElement before use, and Alloc is the factory that builds an instance. Run defers to the
 * base Run and then makes sure an empty marker file exists at the dbReady path. That file is
 * created only when absent, and any I/O failure is logged rather than thrown.
 */
namespace Com.Quavilor.TV.Home.Media
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.IO;
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Core;
    using Tizen.TV.Service.CoBA.Common;


    [Serializable]
    public class MediaFirstscreenCache : ComponentCache
    {
        public MediaFirstscreenCache(Component component) : base(component) { }
        /// <summary>
        /// Builds a new list on each call: the two data component IDs always, plus the service ID
        /// only when FSSystemProperty.IsEdenForB2BTV is true, so callers get either two or three
        /// items.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            List<string> list = new List<string>();

            list.Add("d/media.category");
            list.Add("d/mobilebff");

            if (FSSystemProperty.IsEdenForB2BTV)
            {
                list.Add("s/htv.media.service");
            }
            items = list.ToArray();
            FSLogger.InfoC("[ClassID: %s1] GetItems is called", MediaFirstscreen.CLASS_ID);
            return true;
        }
    }

    [Serializable]
    public class FirstScreenElement : Element
    {
        public FirstScreenElement(Entity parent, string json = null) : base(parent, json)
        {
            FSLogger.InfoC("[ClassID: %s1] parent=%s2, json: %s3", MediaFirstscreen.CLASS_ID, parent?.ID, json);
        }

        /// <summary>
        /// Serializes the same three-key object on each call and logs the result, so UIJson is
        /// identical after every update.
        /// </summary>
        public override void Update()
        {
            var jsonObj = new JObject();
            jsonObj.Add("title", "Media Home Business");
            jsonObj.Add("type", "Config");
            jsonObj.Add("hide_priority", "window");
            UIJson = jsonObj.ToString();
            FSLogger.InfoC("[ClassID: %s1] UIJson: %s2", MediaFirstscreen.CLASS_ID, UIJson);
        }
    }

    [Serializable]
    public class MediaFirstscreen : Component
    {

        public static readonly string CLASS_ID = "s/firstscreen";
        private static readonly string dbReady = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/db_ready";

        public MediaFirstscreen(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new MediaFirstscreenCache(this));
            Elements = new Element[] { new FirstScreenElement(this) };
            CurrentElement = Elements[0];

            FSLogger.InfoC("[ClassID: %s1] parent=%s2, instanceId: %s3", CLASS_ID, parent?.ID, instanceId);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.InfoC("[ClassID: %s1] parent=%s2, instanceId: %s3", CLASS_ID, parent?.ID, instanceId);
            return new MediaFirstscreen(parent, instanceId);
        }

        public override void Run(int syncCount = 0)
        {
            // The base run happens first, so the marker file is written only after base.Run
            // returns without throwing.
            base.Run(syncCount);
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

        /// <summary>
        /// Creates an empty marker file; an existing file is left untouched, so repeated runs keep
        /// the first one.
        /// </summary>
        private void CreateReadyFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    // db_ready already exists
                    return;
                }

                FSLogger.CheckTimeC("%s1", filename);
                Stream streamDB = File.Open(filename, FileMode.Create);
                // Disposing the BinaryWriter also closes streamDB, so this empty using block is
                // what releases the new zero-length file.
                using (BinaryWriter sw = new BinaryWriter(streamDB))
                {
                }
                FSLogger.InfoC("%s1 is generated", filename);
            }
            catch(Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
