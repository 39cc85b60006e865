/*
 * Turns text into speech through one lazily created TTS client, gated by a cached on/off config
 * flag, the CurrentState focus flags and the device power state. Play is the entry point: it may
 * hold text until power changes, join a front fragment with a back fragment, or speak text whole,
 * then queues one asynchronous Run on the event manager. Run stops current speech or prepares the
 * client, and speaks at once when the client is Ready. Otherwise it parks the text in
 * waitingContents, which the state-change handler speaks once the client reaches Ready. Long text
 * is cut into chunks before it is added to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.SysEvent;
using Tizen.Uix.Tts;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class TtsWrapper : IConfigBoolListener, FSPowerManager.IListener
    {
        /// <summary>
        /// Returns the instance built at type initialization, whose constructor has already
        /// registered the config listener.
        /// </summary>
        internal static TtsWrapper GetInstance()
        {
            return instance;
        }

        private TtsClient client = null;
        private Tizen.NUI.Timer waitFrontContentTimer = null;
        private string frontContent = null;
        private string backContent = null;
        /// <summary>
        /// Text parked while the client is not Ready; TtsStateChanged speaks it and resets it to
        /// empty, and each Play that gets past the first-focus check also clears it.
        /// </summary>
        private string waitingContents = "";
        /// <summary>
        /// True while a Run is queued or running; a Play arriving meanwhile queues no second Run,
        /// so its text is not spoken by that pending Run.
        /// </summary>
        private bool waitTtsPlay = false;
        /// <summary>
        /// Cached config flag: null until FlagEnable first reads it, then updated by OnChange and
        /// forced false by AddTextAndPlay when the screen reader is off.
        /// </summary>
        private bool? ttsOn = null;
        /// <summary>
        /// Text of this length or longer is split into chunks of maxTextSize minus 100 characters.
        /// </summary>
        private readonly uint maxTextSize = 1900;
        private string standbyTtsString = null;
        private static readonly TtsWrapper instance = new TtsWrapper();
        private FSPowerManager pm = null;

        private TtsWrapper()
        {
            // Timer for WaitFrontContentTimerTick()
            waitFrontContentTimer = new Tizen.NUI.Timer(500);
            waitFrontContentTimer.Tick += WaitFrontContentTimerTick;

            // Listening config value
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.BOOL_TTS_ON, this);
        }

        ~TtsWrapper()
        {
            if (client != null)
            {
                if (client.CurrentState != State.Created && client.CurrentState != State.Unavailable)
                {
                    FSLogger.Debug("client.CurrentState: " + FSLogger.GetEnumName(client.CurrentState));
                    client.Unprepare();
                }
                client.StateChanged -= TtsStateChanged;
                client.Dispose();
                client = null;
            }
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.BOOL_TTS_ON, this);
        }

        /// <summary>
        /// Keeps the cached flag current, so FlagEnable never has to read the config again.
        /// </summary>
        public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            if (key == FSConfigAdapter.BoolKey.BOOL_TTS_ON)
            {
                ttsOn = changedValue;
                FSLogger.Error("tts = " + (changedValue ? "TRUE" : "FALSE"));
            }
        }

        /// <summary>
        /// Reads the config only while ttsOn is null; after that it returns the cached value.
        /// </summary>
        internal bool FlagEnable()
        {
            if(ttsOn == null)
            {
                bool tmp;
                FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.BOOL_TTS_ON, out tmp);
                ttsOn = tmp;
                FSLogger.Error("tts = " + (tmp ? "TRUE" : "FALSE"));
            }
            return (bool)ttsOn;
        }

        /// <summary>
        /// Front and Back let a caller deliver one utterance in two parts: Back "OK" followed by
        /// Front "Channel 5" gives "Channel 5, OK", and the same text results when the two calls
        /// come in the other order.
        /// </summary>
        internal void Play(string contents, TtsPlayer.ContentPosition position = TtsPlayer.ContentPosition.Total)
        {
            pm = new FSPowerManager();
            // With first focus set and power on, the text is only stored and a power listener is
            // registered on a parallel task; FirstFocus stays set here, so each such call
            // overwrites standbyTtsString with its own text.
            if (CurrentState.FirstFocus && pm.PowerState() == FSPowerManager.State.ON)
            {
                standbyTtsString = contents;
                FSParallelThread.Task((Object o) =>
                {
                    pm.SetListener(this);
                    return null;
                }, null, false, 5000);
                return;
            }

            CurrentState.FirstFocus = false;

            FSLogger.Info("play " + contents);
            waitingContents = "";
            if (!CurrentState.TtsEnabled)
                FSLogger.Debug("csfs isn't focused, no need play tts");
            else if (!FlagEnable())
                FSLogger.Debug("ttsOn is false do nothing");
            else
            {
                // Empty or null text becomes a space, so the pairing below treats it as a fragment
                // that has arrived, since null means one not yet received.
                if (string.IsNullOrEmpty(contents))
                    contents = " ";

                if (position == TtsPlayer.ContentPosition.Front)
                {
                    // A lone front fragment is held without a timer until the matching Back call.
                    if (backContent == null)
                    {
                        FSLogger.Debug("Wait back content, current content is " + contents);
                        frontContent = contents;
                        return;
                    }
                    else
                        contents = contents + ", " + backContent;
                }
                else if (position == TtsPlayer.ContentPosition.Back)
                {
                    // If a back fragment is already stored, the new one is spoken as given and the
                    // stored one is discarded by the reset below.
                    if (backContent == null)
                    {
                        if (frontContent == null)
                        {
                            FSLogger.Debug("Wait front content, current content is " + contents);
                            backContent = contents;
                            // If no front fragment arrives within the 500 ms timer period, the
                            // tick speaks this back fragment alone.
                            waitFrontContentTimer.Start();
                            return;
                        }
                        else
                            contents = frontContent + ", " + contents;
                    }
                }
                else
                    FSLogger.Debug("Current call plays total content = " + contents);

                // Any text that reaches this point consumes both fragments and cancels the timer,
                // so the next Front/Back pair starts empty.
                frontContent = null;
                backContent = null;
                waitFrontContentTimer.Stop();

                // The client is created only once; if the session bus is not ready within the
                // wait, this call ends without speaking. The client's move to Ready is reported
                // through TtsStateChanged.
                if (client == null)
                {
                    using (new CheckTime("CT:Wait SESSION_BUS ready"))
                    {
                        if (SysEvent.WaitDbusReady(SysEvent.BusType.SESSION_BUS, 10000) == 0)
                        {
                            FSLogger.Error("SESSION_BUS is not ready!!");
                            return;
                        }
                    }
                    try
                    {
                        client = new TtsClient();
                        client.CurrentMode = Mode.ScreenReader;
                        client.StateChanged += TtsStateChanged;
                        FSLogger.Error("Request to prepare by client creation");
                        client.Prepare();
                    }
                    catch (InvalidOperationException ex)
                    {
                        FSLogger.Error("InvalidOperation[State=" + FSLogger.GetEnumName(client?.CurrentState) + "], msg:" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Exception(ex);
                    }
                }

                if (!waitTtsPlay)
                {
                    waitTtsPlay = true;
                    FSEventManager.Send<FSEventManager.Object>(async (o) =>
                    {
                        await Run(contents);
                        waitTtsPlay = false;
                    }, null, FSEventManager.Priority.NORMAL);
                }
            }
        }

        /// <summary>
        /// Hands the stored text to TtsPlayer.Play once power reads OFF while first focus is still
        /// set, then stops listening; pm is the manager created by the latest Play.
        /// </summary>
        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            if (CurrentState.FirstFocus && pm.PowerState() == FSPowerManager.State.OFF)
            {
                TtsPlayer.Play(standbyTtsString);
                pm.RemoveListener(this);
            }
        }

        /// <summary>
        /// Checks the flag and the client again, because either may change between queuing and
        /// running.
        /// </summary>
        private async global::System.Threading.Tasks.Task Run(string contents)
        {
            FSLogger.Info("run " + contents);
            if (!FlagEnable())
            {
                FSLogger.Error("tts off!");
                return;
            }

            if (client == null)
            {
                FSLogger.Error("Client is not created!");
                return;
            }

            try
            {
                FSLogger.Debug("state=[" + FSLogger.GetEnumName(client.CurrentState) + "], " + "Contents=[" + contents + "]");

                // Speech that is Playing or Paused is stopped so the new text replaces it, and a
                // Created client is asked to prepare; if the state is still not Ready afterwards,
                // the text is parked.
                switch (client.CurrentState)
                {
                    case State.Playing:
                    case State.Paused:
                        client.Stop();
                        break;
                    case State.Created:
                        FSLogger.Error("Request to prepare by Created state");
                        client.Prepare();
                        break;
                }
                if ((client.CurrentState == State.Ready) && (contents != null) && (contents.Length > 0))
                    AddTextAndPlay(contents);
                else
                {
                    waitingContents = contents;
                    FSLogger.Error("tts is not played current state: " + FSLogger.GetEnumName(client.CurrentState));
                }
            }
            catch (InvalidOperationException ex)
            {
                FSLogger.Error("InvalidOperation[State=" + FSLogger.GetEnumName(client.CurrentState) + "], msg:" + ex.Message);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// Calls Play with the default Total position, which speaks the back fragment alone and
        /// clears both fragments; returning false keeps the timer from firing again.
        /// </summary>
        private bool WaitFrontContentTimerTick(object o, EventArgs args)
        {
            Play(backContent);
            return false;
        }

        /// <summary>
        /// On reaching Ready, speaks the text parked by Run and empties the slot so it is spoken
        /// only once.
        /// </summary>
        private void TtsStateChanged(object sender, StateChangedEventArgs e)
        {
            if (client == null)
            {
                FSLogger.Error("tts client null");
                return;
            }
            if (client.CurrentState == State.Ready)
            {
                if ((waitingContents != null) && (waitingContents.Length > 0))
                {
                    AddTextAndPlay(waitingContents);
                    waitingContents = "";
                }
            }
        }

        /// <summary>
        /// When the screen reader mode is off, the cached flag is forced false, so FlagEnable
        /// blocks later speech until the config reports a change.
        /// </summary>
        private void AddTextAndPlay(string contents)
        {
            if (!client.IsScreenReaderOn)
            {
                FSLogger.Error("VoiceGuide Off");
                ttsOn = false;
                return;
            }

            try
            {
                if (contents.Length < maxTextSize)
                    client.AddText(contents, null, 0, 0);
                else
                {
                    IEnumerable<string> tempArray;
                    getSplitStringArray(contents, out tempArray);
                    if (tempArray != null)
                    {
                        foreach (var temp in tempArray)
                        {
                            FSLogger.Info("---CHUNK[" + temp + "]CHUNK---");
                            client.AddText(temp, null, 0, 0);
                        }
                    }
                }
                client.Play();
            }
            catch (InvalidOperationException ex)
            {
                FSLogger.Error("InvalidOperation[State=" + FSLogger.GetEnumName(client.CurrentState) + "], msg:" + ex.Message);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// Cuts text into consecutive 1800-character chunks (maxTextSize - 100), with a shorter
        /// last chunk: 4000 characters gives (4000 + 1799) / 1800 = 3 chunks of 1800, 1800 and 400,
        /// and exactly 1900 gives 1800 and 100. The sequence is lazy, so substrings are taken while
        /// AddTextAndPlay iterates it. Without a client it returns false and a null sequence.
        /// </summary>
        private bool getSplitStringArray(string longString, out IEnumerable<string> splitStringArray)
        {
            splitStringArray = null;
            if (client == null)
            {
                FSLogger.Error("tts client null");
                return false;
            }
            uint chunkSize = maxTextSize - 100;
            splitStringArray = Enumerable.Range(0, (longString.Length + (int)chunkSize - 1) / (int)chunkSize).Select(i => longString.Substring(i * (int)chunkSize, Math.Min((int)chunkSize, longString.Length - i * (int)chunkSize)));
            return true;
        }
    }
}
