using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is a class that defines the external input OPS component.
    /// </summary>
    public class CompSourceOPS : CompSourceBase
    {
        /// <summary>
        /// CLASS_ID of OPS component
        /// </summary>
        public static readonly string CLASS_ID = "s/source.layer.ops";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This parameter is the parent of this component object.</param>
        /// <param name="instanceId">This parameter is the unique name of this component object.</param>
        /// <param name="sourceInfo">This parameter is the source info.</param>
        public CompSourceOPS(Component parent, string instanceId, SourceInfo sourceInfo ) :
            base( parent, CompSourceOPS.CLASS_ID, instanceId, sourceInfo )
        {
            // There is exactly one element, and it becomes the current element at construction.
            Elements = new Element[] { new CompSourceOPSElement( this ) };
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// Alloc Function to create instance
        /// </summary>
        /// <param name="parent">Parent component</param>
        /// <param name="instanceId">Instance Id</param>
        /// <returns>Component object</returns>
        public new static Component Alloc( Component parent, string instanceId )
        {
            // Goes through the shared factory so SourceInfo is resolved for the instance id,
            // instead of calling the constructor directly.
            return CreateSourceInstance( typeof( CompSourceOPS ), parent, instanceId );
        }

        public override void DoSourceChange()
        {
            if ( SourceInfo == null )
            {
                // A missing SourceInfo is fatal here, while a missing resource below is only
                // logged and the switch is skipped.
                throw new Exception( "Invalid Source Info : [" + ID + "]" );
            }

            CompSourceOPSElement element = CurrentElement as CompSourceOPSElement;

            ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.OPS, SourceInfo.SourceType.ToString(), out Tuple<string, string, string, string, string> resourceInfo);
            if ( resourceInfo == null )
            {
                FSLogger.ErrorC("[%s1] resourceInfo is null", ID);
                return ;
            }

            string sourceId = InstanceID;
            // When no name was detected, the resource type name plus the instance id from its
            // fourth character on is used. For example "OPS" with id "OPS1" becomes "OPS1".
            // InstanceID must be at least 3 characters long, or Substring throws.
            string detectedName = ( SourceInfo.DetectedName == null ) ? resourceInfo.Item1 + InstanceID.Substring(3) : SourceInfo.DetectedName;
            // An icon path set on the element takes priority over the resource default.
            string iconPath = element?.sourceIconPath ?? resourceInfo.Item2;

            CompSourceCommon.ChangeSource(sourceId, new Tuple<string, string>(detectedName, iconPath), element?.prefixTitle, IsSupportMSLayer);
        }

        public override void Run( int syncCount = 0 )
        {
            base.Run( syncCount );
        }

        public override bool IsEditable()
        {
            return true;
        }
    }
}
