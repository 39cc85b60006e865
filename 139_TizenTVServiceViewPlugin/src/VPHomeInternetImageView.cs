/*
 * Registers an "InternetPreview" tile type that behaves exactly like VPHomeImageTextView, changing
 * only the class identifier and the description it reports.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeInternetImageView : VPHomeImageTextView
    {
        /// <summary>
        /// Identifier given to each instance created by Alloc.
        /// </summary>
        public static readonly string CLASS_ID = "InternetPreview";

        public static readonly string DOXYGEN = "This ViewPlugin is used to display internet preivew in EdenView. InternetPreview is the Subclass of VPAdvancedImageView\n" +
                                               "@Required Item : focused_icon. Unfosuced_icon\n" +
                                               "@Extension : isLock, dim";

        public VPHomeInternetImageView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Declared with new so that calling Alloc on this type creates this subclass.
        /// </summary>
        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);
            return new VPHomeInternetImageView(parent, CLASS_ID, instanceId);
        }
        /// <summary>
        /// Reports this type's own description instead of the base one.
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
