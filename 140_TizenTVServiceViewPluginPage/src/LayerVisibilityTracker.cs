/*
 * Tracks which child layers of a layout sit in a vertical window around the focused view and
 * reports layers that left or entered it. Up, Down and Left key presses on the layout, and
 * NotifyDataChanged, arm a 100 ms one-shot timer whose tick runs the check. CheckVisibilityChange
 * can also be called directly. Layers are indexed by their order after sorting by PositionY, not
 * by their order among the children.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class LayerVisibilityTracker : global::System.IDisposable
    {
        private readonly Timer updateTimer;
        private Layout bgLayout;

        public event global::System.Action<List<int>, List<int>> LayerVisibilityChanged;
        public event global::System.Action<string> KeyPressedEvent;
        /// <summary>
        /// Layer indices found visible by the last completed check; it starts empty, so the first
        /// check reports every layer in the window as entered.
        /// </summary>
        private List<int> visibleLayerIndexList = new List<int>();
        public LayerVisibilityTracker(Layout layout)
        {
            bgLayout = layout;
            bgLayout.KeyEvent += OnKeyEvent;
            updateTimer = new Timer(100);
            updateTimer.Tick += UpdateTimerOnTick;
        }

        public void Dispose()
        {
            updateTimer.Stop();
            updateTimer.Tick -= UpdateTimerOnTick;
            updateTimer.Dispose();
            bgLayout.KeyEvent -= OnKeyEvent;
            visibleLayerIndexList.Clear();
        }

        /// <summary>
        /// Only key-down events for the three listed keys are consumed with true, after a check is
        /// scheduled; other keys, including Right, and key-up events return false.
        /// </summary>
        private bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.Debug("OnKeyEvent.ContentView Key : " + e.Key.KeyPressedName);
                if (e.Key.KeyPressedName == "Down" ||
                    e.Key.KeyPressedName == "Up" ||
                    e.Key.KeyPressedName == "Left")
                {
                    KeyPressedEvent?.Invoke(e.Key.KeyPressedName);
                    
                    CheckVisibilityChangeDelayed();
                    return true;
                }
            }

            return false;
        }

        public void NotifyDataChanged()
        {
            CheckVisibilityChangeDelayed();
        }

        private bool UpdateTimerOnTick(object source, Timer.TickEventArgs tickEventArgs)
        {
            CheckVisibilityChange();
            // Returning false ends the timer after this tick, so the next trigger starts a new
            // delay.
            return false;
        }

        private void CheckVisibilityChangeDelayed()
        {
            if (!updateTimer.IsRunning())
            {
                updateTimer.Start();
            }
        }

        public void CheckVisibilityChange()
        {
            // A copy is taken because the live list is cleared and refilled below.
            List<int> oldVisibleLayers = visibleLayerIndexList.ToList();
            View currentFocusView = Tizen.NUI.FocusManager.Instance.GetCurrentFocusView();
            // With no focused view the method returns before clearing, so the previous result
            // stays and no event fires.
            if (currentFocusView == null)
            {
                FSLogger.Error("currentFocusView is null!");
                return;
            }

            // -80 top padding or gap
            int focusY = (currentFocusView.GetRelativePosition(bgLayout).Y - 80);
            // Clamped at 0. Example: a focus Y of 1000 gives focusY 920 and a window of layer
            // PositionY strictly between 220 and 1720.
            focusY = focusY < 0 ? 0 : focusY;
            FSLogger.Info($"currentFocusView : {currentFocusView}, currentFocusView.ID : {currentFocusView.ID}, PositionY : {focusY}");

            List<View> layers = bgLayout.Children.OrderBy(x => x.PositionY).ToList();
            int index = 0;
            visibleLayerIndexList.Clear();
            foreach (View layer in layers)
            {
                FSLogger.Info($"index : {index}, view : {layer}, view.ID : {layer.ID}, PositionY : {layer.PositionY}, ScreenPositionY {layer.ScreenPosition.Y}");
                // Both bounds are strict, so a layer exactly at focusY - 700 or focusY + 800 is
                // not counted. Layers above the window are skipped but still take an index.
                if (focusY - 700 < layer.PositionY && layer.PositionY < focusY + 800)
                {
                    visibleLayerIndexList.Add(index);
                }
                else if (layer.PositionY >= focusY + 800)
                {
                    // The layers are sorted by PositionY, so once one is at or past the lower
                    // bound, none after it can be in the window.
                    break;
                }
                index++;
            }

            List<int> leavedLayerIndex = oldVisibleLayers.Except(visibleLayerIndexList).ToList();
            List<int> enteredLayerIndex = visibleLayerIndexList.Except(oldVisibleLayers).ToList();
            // Set differences give the indices that dropped out and the ones that came in; the
            // event fires only when at least one of them is non-empty.
            if (leavedLayerIndex.Count > 0 || enteredLayerIndex.Count > 0)
            {
                LayerVisibilityChanged?.Invoke(leavedLayerIndex, enteredLayerIndex);
            }
        }
    }
}
