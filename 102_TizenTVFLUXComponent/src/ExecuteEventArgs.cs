using System;

namespace Tizen.TV.FLUX.Component
{
    public partial class Component
    {
        /// <summary>
        /// The arguments of a component's Execute event (the OK key released on it).
        /// </summary>
        public class ExecuteEventArgs : EventArgs
        {
        }
    }
}
