/*
 * If a boottime file exists, stores the system uptime in microseconds into FSLogger.dloginittime
 * when constructed. Otherwise the value is left unchanged.
 */
using System;
using System.Globalization;
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    internal class InitTime
    {
        public InitTime()
        {
            if(!File.Exists("/home/owner/share/boottime")) {
                return;
            }
            using(StreamReader file = new StreamReader("/proc/uptime")) {
                try {
                    string line = file.ReadToEnd();
                    string[] split = line.Split(' ');
                    // The first field of /proc/uptime is seconds since boot. For example, 12.5
                    // becomes 12500000 microseconds.
                    float value = float.Parse(split[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                    FSLogger.dloginittime = (long)(value * 1000 * 1000);
                }
                catch (Exception) {
                    // A read or parse failure stores zero.
                    FSLogger.dloginittime = 0;
                }
            }
        }
    }
}
