using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// The entity EntityManager makes of a presentation DB row: its elements and current
    /// element follow the row each time Update is called.
    /// </summary>
    internal class CompCSFS : Component
    {
        public CompCSFS(Component parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            Elements = new Element[] { new CompCSFSElement(this) };
            CurrentElement = Elements[0];
        }

        public void Update(PresentationDataBase data)
        {
            if (data == null)
                return;

            Visible = data.Visible;
            if (data.Elements == null || data.Elements.Count == 0)
                return;

            // The row's events go to the service that wrote it: the view plug-ins and the page's menu items send
            // them by IPC to the app in the element's "bp_id" with its "UID", the app being the one whose DB
            // (CCDB.PATH, /home/owner/apps_rw/<app id>/shared/trusted/sqlite.db) is read.
            string[] path = CCDB.PATH.Split('/');
            string bpId = path.Length > 4 ? path[4] : null;
            var elements = new List<Element>();
            Element current = null;
            foreach (var element in data.Elements)
            {
                var item = new CompCSFSElement(this, WithSender(element.UIJson, data.UID, bpId));
                item.Menu = element.Menu?.ConvertAll(x => (MenuItem)x);
                elements.Add(item);
                if (element.IsCurrentElement)
                    current = item;
            }
            Elements = elements.ToArray();
            CurrentElement = current ?? Elements[0];
        }

        private static string WithSender(string uiJson, int uid, string bpId)
        {
            if (string.IsNullOrWhiteSpace(uiJson) || bpId == null)
                return uiJson;

            JObject json = JObject.Parse(uiJson);
            json["UID"] ??= uid.ToString(CultureInfo.InvariantCulture);
            json["bp_id"] ??= bpId;
            return json.ToString(Formatting.None);
        }
    }

    internal class CompCSFSElement : Element
    {
        public CompCSFSElement(Entity parent, string json = null) : base(parent, json) { }

        public override void Update()
        {
        }
    }
}
