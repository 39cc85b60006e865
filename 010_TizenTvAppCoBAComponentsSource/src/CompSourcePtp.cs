using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is a class that defines the external input PTP component.
    /// </summary>
    public class CompSourcePtp : CompSourceBase
    {
        /// <summary>
        /// CLASS_ID of the PTP component.
        /// </summary>
        public static readonly string CLASS_ID = "s/source.layer.ptp";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This parameter is the parent of this component object.</param>
        ///  <param name="instanceId">This parameter is the unique name of this component object.</param>
        /// <param name="sourceInfo">This parameter is the source info.</param>
        public CompSourcePtp(Component parent, string instanceId, SourceInfo sourceInfo ) :
            base( parent, CompSourcePtp.CLASS_ID, instanceId, sourceInfo )
        {
            // The single element is both the only element and the current one.
            Elements = new Element[] { new CompSourcePtpElement( this ) };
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
            // Uses the shared factory that looks up SourceInfo for the instance id.
            return CreateSourceInstance( typeof( CompSourcePtp ), parent, instanceId );
        }
    }
}
