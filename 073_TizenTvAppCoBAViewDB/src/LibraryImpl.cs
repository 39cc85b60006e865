/*
 * Supplies the library base with timers, creating a CSTimerImpl for each requested millisecond
 * interval.
 */
using Tizen.TV.Service.CoBA.BPI.Library;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    public class LibraryImpl : LibraryBase
    {
        public override CSTimer GetTimer(uint ms)
        {
            return new CSTimerImpl(ms);
        }
    }
}
