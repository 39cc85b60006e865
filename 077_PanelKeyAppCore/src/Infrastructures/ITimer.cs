/*
 * Timer that is created with a timeout in milliseconds and a handler to run, then started and
 * stopped.
 */
using System;

namespace PanelKeyApp.Core.Infrastructures
{
    public interface ITimer
    {
        void Create(uint ms, Action timeoutHandler);
        void Destroy();
        void Start();
        void Stop();
    }
}
