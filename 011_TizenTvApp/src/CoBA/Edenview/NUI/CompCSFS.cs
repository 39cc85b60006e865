using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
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

            var elements = new List<Element>();
            Element current = null;
            foreach (var element in data.Elements)
            {
                var item = new CompCSFSElement(this, element.UIJson);
                item.Menu = element.Menu?.ConvertAll(x => (MenuItem)x);
                elements.Add(item);
                if (element.IsCurrentElement)
                    current = item;
            }
            Elements = elements.ToArray();
            CurrentElement = current ?? Elements[0];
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
