using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is a class that defines the external input SDI component.
    /// </summary>
    public class CompSourceSDI : CompSourceBase
    {
        /// <summary>
        /// CLASS_ID of SDI component
        /// </summary>
        public static readonly string CLASS_ID = "s/source.layer.sdi";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This parameter is the parent of this component object.</param>
        /// <param name="instanceId">This parameter is the unique name of this component object.</param>
        /// <param name="sourceInfo">This parameter is the source info.</param>
        public CompSourceSDI(Component parent, string instanceId, SourceInfo sourceInfo ) :
            base( parent, CompSourceSDI.CLASS_ID, instanceId, sourceInfo )
        {
            // There is exactly one element, and it becomes the current element at construction.
            Elements = new Element[] { new CompSourceSDIElement( this ) };
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// Alloc Function to create instance
        /// </summary>
        /// <param name="parent">Parent component</param>
        /// <param name="instanceId">Instance Id</param>
        /// <returns>Component object</returns>
        public new static Component Alloc(Component parent, string instanceId )
        {
            return CreateSourceInstance(typeof( CompSourceSDI ), parent, instanceId );
        }

        public override void DoSourceChange()
        {
            if ( SourceInfo == null )
            {
                throw new Exception( "Invalid Source Info : [" + ID + "]" );
            }

            CompSourceSDIElement element = CurrentElement as CompSourceSDIElement;

            // The lookup uses the OPS resource table for SDI sources too.
            ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.OPS, SourceInfo.SourceType.ToString(), out Tuple<string, string, string, string, string> resourceInfo );
            if ( resourceInfo == null )
            {
                FSLogger.ErrorC("[%s1] resourceInfo is null", ID);
                return ;
            }

            string sourceId = InstanceID;
            // A null detected name falls back to the resource type name plus InstanceID from index
            // 3 onward. The id must be at least 3 characters long.
            string detectedName = (SourceInfo.DetectedName == null) ? resourceInfo.Item1 + InstanceID.Substring(3) : SourceInfo.DetectedName;
            // An icon path set on the element overrides the resource default icon.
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
