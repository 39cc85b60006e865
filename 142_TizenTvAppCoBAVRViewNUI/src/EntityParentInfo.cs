/*
 * Pairs an Entity with an untyped parent object, holding data only.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class EntityParentInfo
    {
        public object parent;
        public Entity entity;
    }
}
