/*
 * Placeholder live-TV tile that is created hidden and holds a single element built with null data,
 * which becomes its current element. Alloc returns a new instance for the given parent and ID.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    class CompPIGDummy : Component
    {
        public const string CLASS_ID = "s/livetv.dummy_pig";

        public CompPIGDummy(Component parent, string instanceID) : base(parent, CLASS_ID, instanceID)
        {
            FSLogger.Debug("CompPIGDummy");
            // Visible is set to false before the element is built, so the tile is never shown.
            Visible = false;
            Elements = new Element[] { new CompPIGDummyElement(this, null) };
            CurrentElement = Elements[0];
        }

        public static new Component Alloc(Component parent, string instanceId)
        {
            return new CompPIGDummy(parent, instanceId);
        }
    }
}
