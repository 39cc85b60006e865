/*
 * Defines a media launcher type name, a launcher focus priority and the element that describes the
 * home edit entry. CompEditElement.Update rebuilds the element's UI JSON each time it runs.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    internal class LauncherType
    {
        internal static readonly String Media = "Media";
    }

    /// <summary>
    /// The focus priority the launcher row asks for (above a tab's default 10).
    /// </summary>
    internal enum Priority
    {
        Launcher = 20
    }

    public class CompEditElement : Element
    {
        public CompEditElement(Entity parent, String json = null)
                : base(parent, json)
        {
        }

        /// <summary>
        /// Replaces UIJson with a fixed-position HomeEditView. Its icon and tooltip text come from
        /// ResourceLauncher at each call, not once.
        /// </summary>
        public override void Update()
        {
            UIJson = new Newtonsoft.Json.Linq.JObject
            {
                { "focused_icon", ResourceLauncher.Image(ResourceLauncher.ImageType.LAUNCHER_LIST_NORMAL) },
                { "type", "HomeEditView" },
                { "fixed_position", true},
                {
                    "extension", new Newtonsoft.Json.Linq.JObject
                    {
                        {"tooltip_msg" , ResourceLauncher.Text(ResourceLauncher.TextType.TOOLTIP_MSG)},
                    }
                },
            }
            .ToString();
        }
    }
}
