/*
 * Singleton that, when enabled, logs the managed heap size from a dedicated thread at a fixed
 * interval. Construction reads its settings off the thread pool, then starts the monitor thread;
 * SetExit or Finish set the exit flag, and Finish also releases the semaphore so a sleeping
 * monitor wakes and stops without waiting out the interval.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Globalization;

namespace Tizen.Tv.App.FirstScreen.Components
{
    public class TraceMemory : Tizen.TV.Service.CoBA.Common.Singleton<TraceMemory>
    {
        private bool escape = false;
        /// <summary>
        /// Milliseconds between samples, used as the semaphore wait timeout; raised to at least 10
        /// when read from the settings file.
        /// </summary>
        private int gap = 10;
        private int gcFlag = 0;
        private bool startFlag = false;
        private System.Threading.Semaphore sem = new System.Threading.Semaphore(0, 50);

        protected TraceMemory()
        {
            InitializeAsync();
        }

        ~TraceMemory()
        {
            Finish();
        }

        public void SetExit()
        {
            escape = true;
        }

        public void Finish()
        {
            Common.Logger.Debug("STEP");

            //working around for reload of closing app.
            escape = true;
            // Wakes the monitor out of WaitOne(gap) at once; since escape is already true, the
            // loop ends on its next check.
            sem.Release();

            Common.Logger.Debug("STEP");
        }

        private async void InitializeAsync()
        {
            // initialize lazy runner
            LazyThread.Initialize();

            await Task.Run(() =>
            {
                InitializeStartFlag();
            });

            Common.Logger.Debug("MEMORY FLAG:" + startFlag);

            if (startFlag)
            {
                System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart((unused) => MonitorMemory()));
                th.Start();
            }
        }

        private void InitializeStartFlag()
        {
            try
            {
                FileInfo file = new FileInfo("/var/tmp/memory");
                if (file.Exists)
                {
                    using (FileStream file_stream = file.Open(FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(file_stream))
                        {
                            string text = reader.ReadLine();
                            // A failed parse sets gap to 0 through the out parameter, which the
                            // clamp below raises to 10; a first line of "250" gives 250 ms.
                            int.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out gap);
                            if (gap < 10)
                            {
                                gap = 10;
                            }
                            startFlag = true;

                            text = reader.ReadLine();
                            // A second line other than 0 makes each sample force a full collection
                            // first; a missing or unparsable line leaves 0.
                            int.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out gcFlag);
                        }
                    }
                }
                else
                {
                    // Without the settings file monitoring still runs, sampling once a second.
                    gap = 1000;
                    startFlag = true;
                }
            }
            catch (Exception e)
            {
                // An exception before startFlag is set leaves monitoring off.
                Common.Logger.Debug("Can't read memory file : " + e.Message);
            }
        }

        private void MonitorMemory()
        {
            Common.Util.FSThread.SetName("MonitorMemoryThread");
            const string displayMemory = "[[MEMORY]]";
            while (escape == false)
            {
                Common.Logger.Info(displayMemory + GC.GetTotalMemory(gcFlag == 0 ? false : true) + "            " );
                sem.WaitOne(gap);
            }
            Common.Logger.Debug("Finish TraceMemory thread");
        }
    }
}
