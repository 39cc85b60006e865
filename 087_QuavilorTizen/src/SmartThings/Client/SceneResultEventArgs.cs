/*
 * Event data carrying a scene id, its resource representation and OCF error code, settable only
 * within this assembly.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class SceneResultEventArgs : EventArgs
    {
        internal SceneResultEventArgs()
        {
        }

        public string SceneId { get; internal set; }
        public string ResourceRepresentation { get; internal set; }
        public string OCFErrorCode { get; internal set; }
    }
}
