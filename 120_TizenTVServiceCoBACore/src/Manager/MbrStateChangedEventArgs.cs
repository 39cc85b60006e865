/*
 * Event data carrying an MBR state event type and the new and old sources, all undefined by
 * default.
 */
using System;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public class MbrStateChangedEventArgs : EventArgs
    {
        public MbrStateEvent EventType = MbrStateEvent.UNDEFINED;
        public SourceType Source = SourceType.Undefined;
        public SourceType OldSource = SourceType.Undefined;
    }
}
