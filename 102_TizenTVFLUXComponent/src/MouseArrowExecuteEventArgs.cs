/*
 * Event data that carries a mouse-arrow item type and an event type, both set once at construction
 * and read-only afterwards.
 */
using System;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    internal class MouseArrowExecuteEventArgs : global::System.EventArgs
    {
        public MouseArrowItemType MouseArrowItemType { get; }
        public MouseArrowEventType MouseArrowEventType { get; }

        /// <summary>
        /// Stores both arguments as given, with no checks on their values.
        /// </summary>
        public MouseArrowExecuteEventArgs(MouseArrowItemType itemType, MouseArrowEventType eventType)
        {
            this.MouseArrowItemType = itemType;
            this.MouseArrowEventType = eventType;
        }
    }
}
