using Tizen.TV.Service.CoBA.BPI;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// Node of an entity tree. The root has a null Parent, and Children stays null until it is
    /// assigned.
    /// </summary>
    class ImplEntity
    {
        /// <summary>
        /// The UID of an entity not stored yet (and a list index not found).
        /// </summary>
        public enum emDefaultValue { Invalid = -1 }

        public ImplEntity Parent = null;
        public List<ImplEntity> Children = null;
        public Entity entity = null;
        public int UID;
        public EntityStatus Status;
    }
}
