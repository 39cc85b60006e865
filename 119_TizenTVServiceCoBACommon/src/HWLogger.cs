/*
 * Forwards only CKT-level log events to Tracer as "tag/message", and only when a fixed flag file
 * existed at construction; a failed existence check leaves it disabled.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    internal class HWLogger : FSLogger.IInternalLogger
    {
        bool enable = false;
        public HWLogger()
        {
            try
            {
                // Checked once, so a flag file created later is not noticed.
                enable = System.IO.File.Exists("/opt/etc/run_red_rabbit");
            }
            catch(Exception e)
            {
                Tracer.TraceValue(0, "HWLogger Exception : " + e.Message);
            }
        }

        public void Print(FSLogger.LogEvent ev)
        {
            if (!enable)
                return;

            if (ev.level == LogLevel.CKT)
            {
                Tracer.TraceValue(0, ev.tag + "/" + ev.s);
            }
        }
    }
}
