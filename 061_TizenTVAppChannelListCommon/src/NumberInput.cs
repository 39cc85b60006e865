/*
 * Builds a channel number from key presses, with at most one minor separator when the TV supports
 * minor numbers, and limits the digits to a maximum length taken from TVSUtil. Each accepted key
 * restarts a three-second timer. When the timer runs out, or on Return, the collected string is
 * raised through the static NumberEntered event and cleared; Back clears it without raising.
 * Because the event is static, entries from every instance reach the same subscribers.
 */
using System;
using System.Timers;

namespace Tizen.TV.App.ChannelList.Common
{
    public class NumberInput
    {
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so TimerElapsed and
        /// ProcessKey can run on different threads.
        /// </summary>
        global::System.Timers.Timer timer = new global::System.Timers.Timer(3000);
        private string number = "";
        public static event EventHandler<string> NumberEntered;
        /// <summary>
        /// These defaults apply only until the constructor reads the real values from TVSUtil.
        /// </summary>
        private int maxLength = 4;
        private bool supportMinor = false;
        private char minorSeparator = '-';

        public NumberInput()
        {
            Logger.Debug("---- start");
            timer.Elapsed += new ElapsedEventHandler(TimerElapsed);
            maxLength = TVSUtil.GetMaxChannelNumberLength();
            supportMinor = TVSUtil.CheckSupportMinor();
            if (supportMinor)
            {
                minorSeparator = TVSUtil.GetMinorSeparator();
            }
            Logger.Debug("---- end");
        }

        void TimerElapsed(object source, ElapsedEventArgs e)
        {
            Logger.Debug("Timeout occured number=" + number);
            // Sent before the timer stops, as Return does: the receivers take a number only while
            // the input is in progress.
            NumberEntered?.Invoke(this, number);
            timer.Stop();
            number = "";
        }

        /// <summary>
        /// True from the first accepted key until Return, Back or the timeout stops the timer.
        /// </summary>
        public bool IsEnabled()
        {
            return timer.Enabled;
        }

        /// <summary>
        /// Trims the string and parses it with the invariant culture, so "7" and " 7 " count as
        /// numeric and "minus" does not.
        /// </summary>
        private static bool IsNumeric(string str)
        {
            try
            {
                str = str.Trim();
                int value = int.Parse(str, global::System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public void ProcessKey(string key)
        {
            if (key == "XF86Back")
            {
                Logger.Debug("backspace");
                number = "";
                timer.Stop();
                return;
            }

            if (key == "Return")
            {
                Logger.Debug("Return");
                NumberEntered?.Invoke(this, number);
                timer.Stop();
                number = "";
                return;
            }

            // A leading 0 is dropped without starting the timer: keys 0 then 5 give "5", while a 0
            // after other digits is kept.
            if (key == "0" && number.Length == 0)
            {
                Logger.Debug("Ignore leading 0");
                return;
            }

            // The separator is accepted only after at least one digit, and only once per number.
            if (supportMinor == true && key == "minus")
            {
                if (number.Contains(minorSeparator) || number.Length == 0)
                {
                    Logger.Debug($"Ignore -. number.Contains(-)={number.Contains(minorSeparator)}, number.Length={number.Length}");
                    return;
                }
            }

            // Stop followed by Start restarts the three-second countdown. Keys that are neither
            // digits nor the separator also restart it, but leave the number unchanged.
            timer.Stop();
            timer.Start();

            if (IsNumeric(key))
            {
                number += key;
            }
            else if (supportMinor == true && key == "minus")
            {
                number += minorSeparator;
            }

            // Without a separator and with maxLength 4, typing 5 after "1234" gives "12345", which
            // is cut back to "1234". With a separator, only the digits after it are limited:
            // "1234-" is kept even though it is 5 long, while "12-34567", which has 5 digits after
            // the separator at index 2, loses its last digit.
            if (number.Length > maxLength)
            {
                if (supportMinor == true && number.Contains(minorSeparator))
                {
                    int posMinus = number.IndexOf(minorSeparator);
                    Logger.Debug($"pos of '-'={posMinus} number.Length={number.Length}");
                    if ((number.Length - posMinus - 1) > maxLength)
                    {
                        // More than maxLength digits after the separator, truncate last input
                        Logger.Debug("Too long " + number);
                        number = number.Substring(0, number.Length - 1);
                    }
                }
                else
                {
                    Logger.Debug($"Too long number.Length={number.Length} while maxLength={maxLength}");
                    number = number.Substring(0, number.Length - 1);
                }
            }
            Logger.Debug("number=" + number);
        }

        /// <summary>
        /// Returns the partial number without clearing it or stopping the timer.
        /// </summary>
        public string GetNumber()
        {
            Logger.Debug("number=" + number);
            return number;
        }
    }
}
