/*
 * Base class for a layer component. Every virtual hook for reloading, adding, inserting, removing,
 * renaming and moving components, and for counting launcher tiles, does nothing by default and
 * returns false, zero or null where it returns a value. A subclass overrides only the operations
 * it supports.
 */
using System.Linq;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Reserved Base Class For Smarthub
    /// </summary>
    /// <since_tizen>5.0</since_tizen>
    public class ComponentAppLayerBase : Component
    {
        /// <summary>
        /// Class identifier for this layer type, readable without an instance.
        /// </summary>
        public static readonly string CLASS_ID = "s/app.layer";

        public ComponentAppLayerBase(Component parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {

        }

        public virtual void ReloadSmartHub(bool force = false) { }

        public virtual bool AddComponent(string id, bool move, object userdata)
        {
            return false;
        }

        public virtual void RemoveComponent(string id) { return; }

        public virtual void RenameComponent(string oldname, string newname) { return; }

        public virtual void MoveComponent(int from, int to) { return; }

        public virtual int LauncherTileCount() { return 0; }

        public virtual Component InsertComponent(string previous, string id, bool move, object userdata)
        {
            return null;
        }
    }
}
