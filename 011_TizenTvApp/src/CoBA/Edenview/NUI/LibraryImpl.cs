/*
 * Supplies timers to the library layer, creating a new CSTimerImpl for each requested millisecond
 * interval.
 */
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class LibraryImpl : LibraryBase
    {
        public override CSTimer GetTimer(uint ms)
        {
            return new Tizen.Tv.App.CoBA.Edenview.Library.CSTimerImpl(ms);
        }
    }
}
