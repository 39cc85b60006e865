using System;
using static Interop.TVTimer;

namespace Tizen.TV.Application.Utility
{    
    /// <summary>
    /// This class describes TV timer Disable Period item.
    /// </summary>
    public class TVTimerDisablePeriod
    {
        private int id;
        private DateTime startDate;
        private DateTime endDate;

        /// <summary>
        /// Get the registered disable period's id.
        /// </summary>
        public int Id { get {return id;} }

        /// <summary>
        /// Get the start date of disable period.
        /// </summary>
        public DateTime StartDate { get {return startDate;} }

        /// <summary>
        /// Get the end date of disable period.
        /// </summary>
        public DateTime EndDate { get {return endDate;} }

        /// <summary>
        /// Initializes a new instance of the TVTimerDisablePeriod class.
        /// </summary>
        /// <param name="startDate">The start date for the disable period.</param>
        /// <param name="endDate">The end date for the disable period.</param>
        /// <since_tizen> 3 </since_tizen>
        public TVTimerDisablePeriod(DateTime startDate, DateTime endDate)
        {
            this.startDate = startDate;
            this.endDate = endDate;
            id = 0;
        }

        /// <summary>
        /// Initializes a new instance of the TVTimerDisablePeriod class.
        /// </summary>
        /// <param name="startDate">The start date for the disable period.</param>
        /// <param name="endDate">The end date for the disable period.</param>
        /// <param name="id">The registered disable period's id.</param>
        /// <since_tizen> 3 </since_tizen>
        internal TVTimerDisablePeriod(DateTime startDate, DateTime endDate, int id) : this(startDate, endDate)
        {
           // Used for periods read back from the native list, which already carry their id.
           this.id = id;
        }

        /// <summary>
        /// This method registers a disable period. When the timer is expired and active and an disable period is active, 
        /// the In-Timer will be disabled during the disable period time. But, the expire time will be updated as normal.
        /// </summary>
        /// <returns>It thows an Exception if failed. Otherwise, returns a registered periodId value as integer.</returns>
        /// <since_tizen> 3 </since_tizen>
        public int RegisterDisablePeriod()
        {
            // An id above 0 means the period is already registered, so registering again is
            // refused.
            if (Id > 0)
            {
                throw new Exception("RegisterDisablePeriod failed: This timer aleady registed.");
            }

            var startDateTm = new TimeUtil.TM();
            var endDateTm = new TimeUtil.TM();
            startDateTm = TVTimerUtil.DateTimeToTm(startDate);
            endDateTm = TVTimerUtil.DateTimeToTm(endDate);

            // The native call writes the new period id straight into the id field.
            int err = SetDisablePeriod(ref startDateTm, ref endDateTm, out id);
            if (err != 0)
            {
                throw new Exception("SetDisablePeriod failed:" + TVTimerUtil.ErrorToString(err));
            }

            return id;
        }

        /// <summary>
        /// This method removes a disable period. If the period is out of date, the function will fail to remove it.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public void UnregisterDisablePeriod()
        {
            // An id of 0 means the period was never registered, and the call is sent to native
            // code with it anyway.
            var err = RemoveDisabledPeriod(id);
            if (err != 0)
            {
                throw new Exception("RemoveDisabledPeriod failed:" + TVTimerUtil.ErrorToString(err));
            }
        }
    }
}
