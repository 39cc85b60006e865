/*
 * Gathers voice command texts from the controls visible on screen and, when the voice control
 * widget recognizes one, moves focus to the matching control and feeds a synthetic Return press.
 * The single instance tries to set up the widget in its constructor, and if that fails a 100 ms
 * timer retries until it succeeds. When the widget asks for the current commands, layers and views
 * are walked front to back. Each text goes into a lookup table, where the first control to claim
 * it keeps it, and also into the list handed back. Recognition results are resolved through that
 * table, and CleanUp tears the widget down.
 */
using System;
using System.Collections.Generic;
using Tizen.Uix.VoiceControlWidget;

namespace Tizen.TV.NUI
{
    internal sealed class VoiceService
    {
        // Commands coming from VCW
        private VoiceCommandList voiceTextList = null;
        /// <summary>
        /// Maps each voice text to the VoiceIndex of the first control that supplied it in the
        /// latest traversal. It is created only after the widget is fully prepared, so it stays
        /// null while vcw is null.
        /// </summary>
        private Dictionary<string, VoiceIndex> voiceTextTable = null;
        /// <summary>
        /// The static initializer runs the constructor, and with it the first setup attempt, when
        /// the type is first used.
        /// </summary>
        private static readonly VoiceService instance = new VoiceService();
        /// <summary>
        /// Null whenever the widget is unusable; the event handlers and
        /// RemoveTargetControlFromVoiceTextTable check it before touching the table.
        /// </summary>
        private VoiceControlWidget vcw;
        // This variable is used to solve a issue that vcw is not initaialized.
        private Tizen.NUI.Timer retryTimer = null;
        public static VoiceService Instance
        {
            get
            {
                return instance;
            }
        }

        public static void CleanUp()
        {
            // Afterwards vcw is null and both handlers return early; nothing in this class sets
            // the widget up again.
            instance.Terminate();
        }

        public void RemoveTargetControlFromVoiceTextTable(string[] voiceTexts)
        {
            // Leaving early while the widget is missing also avoids using voiceTextTable, which is
            // still null in that state. voiceTexts itself must not be null, or the foreach throws.
            if (vcw == null) return;
            foreach (var voiceText in voiceTexts)
            {
                if (voiceText != null && voiceText != string.Empty && voiceTextTable.ContainsKey(voiceText))
                {
                    // Only table entries are removed. The command list already handed to the
                    // widget keeps the text until the next rebuild, but a match no longer triggers
                    // anything.
                    voiceTextTable.Remove(voiceText);
                }
            }

        }

        // This method is used to solve a issue that vcw is not initaialized.
        private void Initialize()
        {
            // Setup has two phases. A failure in either one leaves vcw null, which the constructor
            // and the retry timer treat as a signal to try again.
            try
            {
                vcw = new VoiceControlWidget();
                vcw.Initialize();
            }
            catch (OutOfMemoryException e)
            {
                TNLog.E("VoiceControlWidget initalization fails : Exception message: " + e.Message);
                vcw = null;
                return;
            }
            catch (InvalidOperationException e)
            {
                TNLog.E("VoiceControlWidget initalization fails : Exception message: " + e.Message);
                vcw = null;
                return;
            }

            try
            {
                // If Prepare throws, the catch below detaches both handlers and deinitializes, so
                // the next retry starts from a new widget without double subscriptions.
                vcw.RecognitionResult += OnRecognitionResult;
                vcw.CurrentCommandList += OnMakeCandidatedVoiceTextList;
                // Prepare runs only in the Initialized state; in any other state it is skipped and
                // the setup still counts as successful.
                if (vcw.State == State.Initialized)
                {
                    vcw.Prepare();
                }
                voiceTextTable = new Dictionary<string, VoiceIndex>();
            }
            catch (InvalidOperationException e)
            {
                TNLog.E("VoiceControlWidget Prepare fails : Exception message: " + e.Message);
                // Undoes the setup in reverse: handlers first, then Deinitialize, then the
                // reference is dropped.
                vcw.CurrentCommandList -= OnMakeCandidatedVoiceTextList;
                vcw.RecognitionResult -= OnRecognitionResult;
                vcw.Deinitialize();
                vcw = null;
                return;
            }
        }

        private VoiceService()
        {
            Initialize();
            // This code is used to solve a issue that vcw is not initaialized.
            if (vcw == null)
            {
                // The interval is in milliseconds, so ticks repeat every 100 ms until the handler
                // returns false.
                retryTimer = new Tizen.NUI.Timer(100);  // Works after 0.1 sec.
                retryTimer.Tick += OnRetryToInitializeVCW;
                retryTimer.Start();
            }

        }

        // This code is used to solve a issue that vcw is not initaialized.
        private bool OnRetryToInitializeVCW(object source, Tizen.NUI.Timer.TickEventArgs e)
        {
            // Each attempt builds a new widget and replaces vcw, whether it was null or not.
            Initialize();
            if (vcw == null)
            {
                TNLog.E("Retry to intialize VoiceCotrolWidget");
                // Returning true keeps the timer running, so a widget that never comes up is
                // retried every 100 ms and logs each time.
                return true;
            }

            TNLog.E("Finish to intialize VoiceCotrolWidget");
            // Returning false stops the timer after the first success.
            return false;  // only Once.
        }


        /**
        * @brief In Terminate method, unprepared method must be called first in state of Initialized or Ready state.
        *        Pay attention that Unprepare method doesn't operates in others state. When can be raised exception.
        * @since_tizen 5.0
        */
        private void Terminate()
        {
            if (vcw == null) return;
            try
            {
                // This code is used to solve a issue that vcw is not initaialized.
                if (retryTimer != null)
                {
                    // The handler is detached and the timer stopped before disposal, so no late
                    // tick can run Initialize on a torn-down service.
                    retryTimer.Tick -= OnRetryToInitializeVCW;
                    retryTimer.Stop();
                    retryTimer.Dispose();
                    retryTimer = null;
                }

                // Unprepare is called only in the Initialized or Ready state. In any other state
                // the thrown exception jumps to the general catch, which skips the handler removal
                // and Deinitialize below.
                if (vcw.State == State.Initialized || vcw.State == State.Ready)
                {
                    vcw.Unprepare();

                }
                else
                {
                    throw new Exception("vcw state is not initalized or ready");
                }

                vcw.CurrentCommandList -= OnMakeCandidatedVoiceTextList;
                vcw.RecognitionResult -= OnRecognitionResult;
                vcw.Deinitialize();

            }
            catch (InvalidOperationException e)
            {
                TNLog.E("VoiceControlWidget Terminate fails : Exception message: " + e.Message);
            }
            catch (Exception e)
            {
                TNLog.E("VoiceControlWidget Terminate fails : Exception message: " + e.Message);
            }
            finally
            {
                // Runs on every path, so after Terminate the event handlers always see a null
                // widget.
                if (vcw != null)
                {
                    vcw = null;
                }
            }
        }

        private void SendPressedEnterKey()
        {
            // One Key object serves both phases: it is fed as Down, switched to Up, then fed
            // again, giving listeners a full press and release.
            Tizen.NUI.Key keyEvent = new Tizen.NUI.Key
            {
                Time = 0,
                KeyModifier = 0,
                KeyPressedName = "Return",
                KeyCode = 36,
                State = Tizen.NUI.Key.StateType.Down
            };
            Tizen.NUI.Window.Instance.FeedKey(keyEvent);
            keyEvent.State = Tizen.NUI.Key.StateType.Up;
            Tizen.NUI.Window.Instance.FeedKey(keyEvent);
        }

        private void OnRecognitionResult(object sender, RecognitionResult e)
        {
            if (vcw == null)
            {
                TNLog.E("vcw is null.");
                return;
            }

            // Only the list's current command is matched; other entries reported in Count are
            // ignored.
            VoiceCommand vc = e.CommandList.Current;
            if (vc == null)
            {
                TNLog.E("RecognitionResult VoiceCommand result is null.");
                return;
            }
            TNLog.I(String.Format("RecognitionResult Count[{0}] VoiceText[{1}]", e.CommandList.Count, vc.Command));

            // Only texts registered in the latest traversal act. Focus moves to the target at its
            // X and Y indexes before the Return press is fed, so the press comes after the focus
            // change.
            if (voiceTextTable.ContainsKey(vc.Command))
            {
                VoiceIndex voiceIndex = voiceTextTable[vc.Command];
                TouchFocusManager.Instance.SetFocus(voiceIndex.TargetControl, voiceIndex.IndexOfXAxis, voiceIndex.IndexOfYAxis);
                SendPressedEnterKey();
            }
        }

        private void OnMakeCandidatedVoiceTextList(object sender, CurrentCommandListEventArgs e)
        {
            if (vcw == null)
            {
                return;
            }

            TNLog.P("Start to make voice text list");
            // The table and the list are rebuilt from scratch on each request, so controls that
            // are now hidden, transparent or detached drop out.
            voiceTextTable.Clear();
            voiceTextList = new VoiceCommandList();
            bool isStopped = false;
            // Layers are walked from the highest index down; isStopped ends the walk of all
            // remaining layers once a modal control has been processed.
            for (int layerIndex = (int)Tizen.NUI.Window.Instance.LayerCount - 1; layerIndex >= 0 && !isStopped; layerIndex--)
            {
                Tizen.NUI.Layer layer = Tizen.NUI.Window.Instance.GetLayer((uint)layerIndex);
                if (layer == null || !layer.Visibility)
                {
                    continue;
                }
                // Children are placed by SiblingOrder in an array one longer than ChildCount, then
                // read from the top slot down, so the front-most view is visited first. For
                // example, orders 0, 1 and 2 give length 4, slot 3 stays empty, and the visit
                // order is 2, 1, 0. If two children share an order, the later one overwrites the
                // earlier.
                Tizen.NUI.BaseComponents.View[] viewsOfLayer = new Tizen.NUI.BaseComponents.View[layer.ChildCount + 1];
                Tizen.NUI.BaseComponents.View view = null;
                for (uint i = 0; i < layer.ChildCount; i++)
                {
                    view = layer.GetChildAt(i);
                    if (view != null)
                    {
                        if (view.SiblingOrder >= 0)
                        {
                            viewsOfLayer[view.SiblingOrder] = view;
                        }
                    }
                }
                for (int i = viewsOfLayer.Length - 1; i >= 0; i--)
                {
                    // A hidden view, or one with opacity below 1e-6, is skipped together with its
                    // whole subtree.
                    if (viewsOfLayer[i] == null || !viewsOfLayer[i].Visibility || viewsOfLayer[i].Opacity < 1e-6f)
                    {
                        continue;
                    }
                    if (!Traverse(viewsOfLayer[i]))
                    {
                        isStopped = true;
                        break;
                    }
                }
            }

            // The rebuilt list is returned to the widget through the event arguments.
            e.CommandList = voiceTextList;

            TNLog.P("End to make voice text list. the count of list " + voiceTextList.Count);
        }

        /// <summary>
        /// Adds the view's own voice texts first, then recurses into its children front to back. It
        /// returns false once a modal control's subtree is finished, which stops every caller up
        /// the chain.
        /// </summary>
        private bool Traverse(Tizen.NUI.BaseComponents.View view)
        {
            if (view as Control is Control viewAsControl && viewAsControl.VoiceTexts != null)
            {
                foreach (string voiceText in viewAsControl.VoiceTexts)
                {
                    // It makes sure that the voiceText is not empty and overlapped.
                    if (voiceText == null || voiceText == string.Empty) continue;
                    // If a text is already present, the table keeps the first mapping, so a
                    // control nearer the front wins a shared text.
                    if (!voiceTextTable.ContainsKey(voiceText))
                    {
                        voiceTextTable.Add(voiceText, viewAsControl.VoiceIndex);
                        TNLog.I(String.Format("VoiceText[{0}] Target[{1}] Index[{2}:{3}:{4}]",
                            voiceText,
                            viewAsControl.VoiceIndex.TargetControl,
                            viewAsControl.VoiceIndex.IndexOfXAxis,
                            viewAsControl.VoiceIndex.IndexOfYAxis,
                            viewAsControl.VoiceIndex.IndexOfZAxis));
                    }
                    else
                    {
                        TNLog.I(String.Format("Detected empty string or duplicated voiceText input[{0}] Target[{1}] Index[{2}:{3}:{4}]",
                            voiceText,
                            viewAsControl.VoiceIndex.TargetControl,
                            viewAsControl.VoiceIndex.IndexOfXAxis,
                            viewAsControl.VoiceIndex.IndexOfYAxis,
                            viewAsControl.VoiceIndex.IndexOfZAxis));
                    }

                    // This runs for every non-empty text, including duplicates, so the list handed
                    // to the widget can hold the same command more than once.
                    VoiceCommand vc = new VoiceCommand();
                    vc.Command = voiceText;
                    vc.Type = CommandType.Widget;
                    vc.Format = CommandFormat.Fixed;
                    voiceTextList.Add(vc);
                }
            }

            // Orders the children by SiblingOrder in the same way as the layer loop, so deeper
            // levels are also visited front-most first.
            Tizen.NUI.BaseComponents.View[] viewsOfView = new Tizen.NUI.BaseComponents.View[view.ChildCount + 1];
            Tizen.NUI.BaseComponents.View child = null;
            for (uint i = 0; i < view.ChildCount; i++)
            {
                child = view.GetChildAt(i);
                if (child != null)
                {
                    if (child.SiblingOrder >= 0)
                    {
                        viewsOfView[child.SiblingOrder] = child;
                    }
                }
            }

            for (int i = viewsOfView.Length - 1; i >= 0; i--)
            {
                if (viewsOfView[i] == null || !viewsOfView[i].Visibility || viewsOfView[i].Opacity < 1e-6f)
                {
                    continue;
                }
                Control c = viewsOfView[i] as Control;
                // A Control with StateVoiceTouchEnable set to false is skipped with its whole
                // subtree; views that are not Controls are always descended into.
                if (c != null && c.StateVoiceTouchEnable == false)
                {
                    continue;
                }
                if (!Traverse(viewsOfView[i]))
                {
                    // A false result propagates at once and abandons the remaining siblings.
                    return false;
                }
            }

            // A modal control still contributes its own texts and its children's texts. Returning
            // false then hides everything behind it, meaning lower siblings and lower layers, so
            // only the modal area's commands are offered.
            if (view as Control is Control viewAsControlForModal && viewAsControlForModal.StateModalEnable == true)
            {
                return false;
            }

            return true;
        }
    }
}
