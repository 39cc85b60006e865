using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The property values a component takes in one state, split into those an animation can move
    /// (numbers, colours, vectors) and the others.
    /// </summary>
    public class StateProperty
    {
        internal Dictionary<string, object> animatable = new Dictionary<string, object>();
        internal Dictionary<string, object> unanimatable = new Dictionary<string, object>();
    }
}
