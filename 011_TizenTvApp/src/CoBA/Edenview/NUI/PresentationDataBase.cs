using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// One entity row of the presentation DB as PresentationData hands it to EntityManager:
    /// its component ID ("class@instance"), its place in the tree and its elements.
    /// </summary>
    public class PresentationDataBase
    {
        public int UID { get; set; }
        public int parentUID { get; set; }
        public string componentID { get; set; }
        public string childEntityList { get; set; }
        public string childElementList { get; set; }
        public bool Visible { get; set; } = true;
        public object extension { get; set; }
        public List<PresentationElement> Elements { get; set; }

        public string GetClassID()
        {
            int at = componentID?.IndexOf('@') ?? -1;
            return at < 0 ? componentID : componentID.Substring(0, at);
        }

        public string GetInstanceID()
        {
            int at = componentID?.IndexOf('@') ?? -1;
            return at < 0 ? null : componentID.Substring(at + 1);
        }
    }

    /// <summary>
    /// An element row: its UI JSON, its menu and whether it is the entity's current element.
    /// </summary>
    public class PresentationElement
    {
        public string UIJson { get; set; }
        public List<PresentationMenuItem> Menu { get; set; }
        public bool IsCurrentElement { get; set; }
    }

    /// <summary>
    /// A menu item row turned into the BPI's MenuItem.
    /// </summary>
    public class PresentationMenuItem : MenuItem
    {
        public PresentationMenuItem(TableMenuItem item)
        {
            ID = item.menuItemID;
            TitleType = item.TitleType;
            Title = item.Title;
            TitleImage = item.TitleImage;
            Enable = item.enable;
            Visible = item.visible;
            VoiceType = item.VoiceType;
        }

        public override void Update()
        {
        }
    }
}
