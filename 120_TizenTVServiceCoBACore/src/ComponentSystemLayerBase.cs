/*
 * Base component for the system layer, identified by CLASS_ID. ReloadSmartHub is an empty virtual
 * hook that subclasses can override; force defaults to false.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    public class ComponentSystemLayerBase : Component
    {
        public static readonly string CLASS_ID = "s/system.layer";
        
        public ComponentSystemLayerBase(Component parent, string classId, string instanceId)
            : base(parent, classId, instanceId) { }
        public virtual void ReloadSmartHub(bool force = false)
        {
        }
    }

}
