/*
 * Keeps timing windows and positions. SRatio holds a begin, end and current time with a curve type
 * and a working flag. SpentTime clamps elapsed time to that window. SPosition pairs int source,
 * destination and current values with its own SRatio.
 */
namespace Tizen.TV.FLUX.Component.Extension
{
    internal struct SRatio
    {
        public long begin;
		public long       end    ;
		public long       current;

        public CurveType  curveType;

        public string     motionName;
        public bool       bWorking;

        public void SetDuration(long duration, CurveType type = CurveType.Normal)
        {
            // end is begin plus duration times 1000, in the units GetTimeMS returns. This also
            // marks the ratio as working.
            current = begin = FluxExLogger.GetTimeMS();
            end = begin + duration * 1000;

            this.curveType = type;
            this.bWorking = true;
        }
        /// <summary>
        /// Changes times only; curveType and bWorking keep their values.
        /// </summary>
        public void Set(long begin, long end)
        {
            this.current = this.begin = begin;
            this.end = end;
        }
        public bool FlagDone()
        {
            return !bWorking;
        }
        public void SetDone()
        {
            bWorking = false;
        }

        /// <summary>
        /// Example: begin 100, end 600. current 350 gives 250, current 700 gives 500, and current
        /// 50 gives 0.
        /// </summary>
        public long SpentTime()
        {
            if (begin > current)
                return 0;
            else if(current >= end)
                return end - begin;
            else
                return current - begin;
        }
        
        public override string ToString()
        {
            return string.Format("Ratio  {0}:{1}:{2}  TYPE:{3}", begin, current, end, curveType);
        }
    }
    internal struct SPosition
    {
        public int curr;
        public int sour;
        public int dest;

        public SRatio ratio;

        /// <summary>
        /// curr is left unchanged.
        /// </summary>
        public void Set(int s, int d)
        {
            this.sour = s;
            this.dest = d;
        }
    }

}
