/*
 * Speaks text through a single, lazily created Tizen TTS client in screen-reader mode, gated by
 * the TtsOn configuration flag. The flag is read from FSConfigAdapter once and then kept current
 * by the OnChange callback, which the private constructor registers. Play checks the flag, creates
 * and prepares the client on first use once the session D-Bus is ready, and then hands off to Run.
 * Run stops any speech in progress, waits up to about ten seconds for the Ready state, then queues
 * and plays the text. Errors are logged and swallowed, so a failed call simply speaks nothing.
 */
using System;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.SysEvent;
using Tizen.Uix.Tts;

using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;

namespace Tizen.Tv.App.CoBA.Widget.Source
{
    public class TtsWrapper : IConfigBoolListener
    {
        private static readonly TtsWrapper instance = new TtsWrapper();
        private TtsClient client = null;
        /// <summary>
        /// Cached TtsOn value. Null means it hasn't been read yet, so FlagEnable fetches it from
        /// the configuration on first use.
        /// </summary>
        private bool? ttsOn = null;
        private TtsWrapper()
        {
           FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(BoolKey.TtsOn, this);
        }

        /// <summary>
        /// Unprepares the client only when it has left the Created state and isn't Unavailable,
        /// then disposes it and removes the config listener.
        /// </summary>
        ~TtsWrapper()
        {
            if (client != null)
            {
                if (client.CurrentState != State.Created
                    && client.CurrentState != State.Unavailable)
                {
                    FSLogger.InfoC($"client.CurrentState: {FSLogger.GetEnumName(client.CurrentState)}");
                    client.Unprepare();
                }

                client.Dispose();
                client = null;
            }

            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(BoolKey.TtsOn, this);
        }

        public void OnChange(BoolKey key, bool changedValue)
        {
            if (BoolKey.TtsOn == key)
            {
                ttsOn = changedValue;
            }
        }

        /// <summary>
        /// Returns the cached flag, loading it once from FSConfigAdapter if OnChange hasn't set it
        /// yet.
        /// </summary>
        public bool FlagEnable()
        {
            if (ttsOn == null)
            {
                FSConfigAdapter.GetInstance().GetConfigBool(BoolKey.TtsOn, out bool value);
                ttsOn = value;
            }

            return (bool)ttsOn;
        }

        public static TtsWrapper GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Is async void, so callers can't await it or observe its errors; failures are caught and
        /// logged here and in Run.
        /// </summary>
        public async void Play(string contents)
        {
            if (!FlagEnable())
            {
                FSLogger.InfoC("ttsOn is false do nothing");
                return;
            }

            // Null or empty text becomes a single space, so the engine still gets text to add and
            // any current speech is still stopped.
            if (contents == null || contents == "")
            {
                contents = " ";
            }

            FSLogger.InfoC($"Current call plays total content = {contents}");
            if (client == null)
            {
                using (new CheckTime("CT:Wait SESSION_BUS ready"))
                {
                    // A result of 0 means the bus wasn't ready within the timeout. The client
                    // stays null, and the next call tries again.
                    if (SysEvent.WaitDbusReady(SysEvent.BusType.SESSION, 10000u) == 0)
                    {
                        FSLogger.ErrorC("SESSION_BUS is not ready");
                        return;
                    }
                }

                try
                {
                    // If Prepare throws, client stays assigned, and Run retries Prepare when it
                    // finds the client in the Created state.
                    client = new TtsClient();

                    client.CurrentMode = Mode.ScreenReader;
                    client.Prepare();
                }
                catch (InvalidOperationException e)
                {
                    // An audio-policy block is logged as a plain error rather than as a full
                    // exception.
                    if (e.Message == "AudioPolicyBlocked")
                    {
                        FSLogger.ErrorC("AudioPolicyBlocked do nothing");
                    }
                    else
                    {
                        FSLogger.Exception(e);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }

            await Run(contents);
        }

        private async Task Run(string contents)
        {
            FSLogger.InfoC($"Contents : {contents}");
            FSLogger.InfoC($"currentState: {FSLogger.GetEnumName(client?.CurrentState)}");
            try
            {
                var currentState = client?.CurrentState;
                if (currentState is State state)
                {
                    // A Created client needs Prepare. A Playing or Paused client is stopped so the
                    // new text replaces the old speech rather than following it.
                    switch (state)
                    {
                        case State.Created:
                            client.Prepare();
                            break;
                        case State.Playing:
                        case State.Paused:
                            client.Stop();
                            break;
                    }
                }

                // Gives the client time to reach Ready, polling at most 10 times, one second
                // apart.
                if (client?.CurrentState != State.Ready)
                {
                    await WaitFlag(10);
                }

                // Text is added and played only from the Ready state; otherwise the call ends with
                // a log line.
                if (client?.CurrentState == State.Ready)
                {
                    client.AddText(contents, null, 0, 0);
                    client.Play();
                }
                else
                {
                    FSLogger.InfoC($"tts is not played current state: {FSLogger.GetEnumName(client?.CurrentState)}");
                }
            }
            catch (InvalidOperationException e)
            {
                if (e.Message == "AudioPolicyBlocked")
                {
                    FSLogger.ErrorC("AudioPolicyBlocked do nothing");
                }
                else
                {
                    FSLogger.Exception(e);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Polls the client state once a second. times must be at least 1, because count is
        /// compared only after it is incremented. With times 10 the checks fall at about 1 s, 2 s,
        /// up to 10 s, stopping early on Ready.
        /// </summary>
        private async Task WaitFlag(int times)
        {
            for (int count = 0; ; )
            {
                FSLogger.InfoC($"Wait currentState: {FSLogger.GetEnumName(client?.CurrentState)} /count: {count}");
                await Task.Delay(1000);
                count++;
                if (client?.CurrentState == State.Ready)
                {
                    break;
                }

                if (count == times)
                {
                    FSLogger.InfoC($"count : {times}   expired");
                    break;
                }
            }
        }
    }
}
