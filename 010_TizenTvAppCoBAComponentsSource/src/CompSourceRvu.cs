using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is a class that defines the external input Rvu component.
    /// </summary>
    public class CompSourceRvu : CompSourceBase
    {
        /// <summary>
        /// CLASS_ID of Rvu component
        /// </summary>
        public static readonly string CLASS_ID = "s/source.layer.rvu";
        /// <summary>
        /// The id of the Live TV component's RVU instance. Add to Home pins this id instead of this
        /// source component's own id.
        /// </summary>
        public static readonly string LIVETV_RVU_ID = Component.ComponentID(Globals.LIVETV_CLASSID, "RVU");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This parameter is the parent of this component object.</param>
        /// <param name="instanceId">This parameter is the unique name of this component object.</param>
        /// <param name="sourceInfo">This parameter is the source info.</param>
        public CompSourceRvu(Component parent, string instanceId, SourceInfo sourceInfo ) :
            base( parent, CompSourceRvu.CLASS_ID, instanceId, sourceInfo )
        {
            Elements = new Element[] { new CompSourceRvuElement( this ) };
            CurrentElement = Elements[0];
        }

        public new static Component Alloc(Component parent, string instanceId )
        {
            return CreateSourceInstance(typeof( CompSourceRvu ), parent, instanceId );
        }

        public override bool IsEditable()
        {
            return true;
        }

        /// <summary>
        /// Only the original component adds to home, so a copy of it adds nothing.
        /// </summary>
        public override void DelegateAddToHome()
        {
            FSLogger.DebugC("DelegateAddToHome() called!!!");

            if ( IsOriginalComponent() )
            {
                AddToHome(LIVETV_RVU_ID);
            }
        }

        public override void DelegateGetPayloadForEditMenu(out Dictionary<string, string> payload )
        {
            FSLogger.DebugC("DelegateGetPayloadForEditMenu() called!!!");

            // The local sourceInfo is used only for the resource lookup. The payload fields below
            // read the SourceInfo property.
            SourceManager.GetInstance().GetSourceInfo(InstanceID, out SourceInfo sourceInfo);

            // The lookup uses the OPS resource table. If it yields null, the fields taken from it
            // are left empty and dropped below.
            Tuple<string, string, string, string, string> r = null;
            if (sourceInfo != null)
            {
                ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.OPS, sourceInfo.SourceType.ToString(), out r);
            }

            Dictionary<string, string> dict = new Dictionary<string, string>()
            {
                {"sourceId", InstanceID },
                {"sourceNumber", Convert.ToInt32(SourceInfo.SourceType).ToString() },
                {"sourceTypeName", r?.Item1 ?? "" },
                {"sourceIcon", r?.Item2 ?? "" },
                {"mbrIndex", Convert.ToInt32(SourceInfo.MbrActivityIndex).ToString() },
                {"deviceType", "none" },
                {"sourceName", r?.Item1 ?? "" },
            };

            // Empty values are dropped so the receiver sees a key as absent rather than blank.
            // Keys are copied to a list first because removing entries during enumeration of the
            // dictionary would throw.
            var emptyKeys = dict.Keys.ToList().Where(key => dict[key].Length == 0).ToList();
            foreach (var emptyKey in emptyKeys)
            {
                dict.Remove(emptyKey);
            }

            payload = dict;
        }
    }
}
