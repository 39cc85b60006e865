/*
 * Reads the aggregate first line of /proc/stat and returns CPU time counters in total and use, so
 * a caller can work out load from two samples. It returns false, with both outputs at 0, when the
 * file is absent or the line cannot be parsed.
 */
using System;
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed class CPUUsageInfo
    {
        public static bool GetCpuUsage(out long total, out long use)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            bool ret = false;
            total = 0;
            use = 0;
            try
            {
                FileInfo fileinfo = new FileInfo("/proc/stat");
                if (fileinfo.Exists)
                {
                    using (FileStream fs = fileinfo.Open(FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            string str = sr.ReadLine();
                            // The aggregate line starts with "cpu" and two spaces, so Split(' ')
                            // yields "cpu", an empty token and then the counters; that is why user
                            // sits at index 2 and softirq at index 8.
                            string[] tokens = str.Split(' ');
                            long user = Convert.ToInt64(tokens[2]);
                            long nice = Convert.ToInt64(tokens[3]);
                            long system = Convert.ToInt64(tokens[4]);
                            long idle = Convert.ToInt64(tokens[5]);
                            long iowait = Convert.ToInt64(tokens[6]);
                            long irq = Convert.ToInt64(tokens[7]);
                            long softirq = Convert.ToInt64(tokens[8]);

                            total = user + nice + system + idle + iowait + irq + softirq;
                            // use leaves out idle and iowait. Between two samples, use growing by
                            // 30 while total grows by 100 means the CPU was 30% busy.
                            use = user + nice + system + irq + softirq;

                            ret = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A short line or a non-numeric token ends up here. The outputs are still 0,
                // because they are assigned only after every parse has succeeded.
                FSLogger.Error(e);
            }

            return ret;
        }
    }
}
