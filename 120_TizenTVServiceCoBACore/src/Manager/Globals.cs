/*
 * Holds string constants shared through the static Globals partial class, including a public
 * hotplug suffix and two internal values.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public static partial class Globals {
        public static readonly string HOTPLUG_POSTFIX  = "++hotplug";
        internal static readonly string ULTRA_HD_BD_WITH_FUNCTIONS = "Ultra HD Blu-ray";
        internal static readonly string EMPTY = "";
    }
}
