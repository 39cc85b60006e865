using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// What a ScrollView reports while it scrolls: the start, the items that came into or went out
    /// of sight, and the end, each with what set the scroll off (EventTrigger: key, wheel, touch...).
    /// </summary>
    public class ScrollEventArgs : EventArgs
    {
        public enum ScrollEventType
        {
            ScrollStarted,
            ItemVisibilityChanged,
            ScrollFinished,
            // Names the ViewPlugin page (140) uses.
            TransitionStarted = ScrollStarted, TransitionFinished = ScrollFinished, VisibilityChanged = ItemVisibilityChanged,
        }

        public ScrollEventArgs(ScrollEventType type, string eventTrigger) : this(type, eventTrigger, null, null)
        {
        }

        public ScrollEventArgs(ScrollEventType type, string eventTrigger, IList<View> incomingItems, IList<View> outgoingItems)
        {
            Type = type;
            EventTrigger = eventTrigger;
            IncomingItems = incomingItems ?? new List<View>();
            OutgoingItems = outgoingItems ?? new List<View>();
        }

        public ScrollEventType Type { get; }

        public string EventTrigger { get; }

        public IList<View> IncomingItems { get; }

        public IList<View> OutgoingItems { get; }
    }
}
