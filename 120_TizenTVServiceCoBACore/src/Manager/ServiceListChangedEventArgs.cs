/*
 * Event data holding two public service counts, both zero by default.
 */
using System;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public class ServiceListChangedEventArgs : EventArgs
    {
        public int TotalServiceData = 0;
        public int LiveTVServiceCount = 0;
    }
}
