// Stand-in for NUI's vector animation view (Tizen.NUI.BaseComponents.AnimatedVectorImageView): plays
// the frames of a vector animation file between a min and max frame. There is no renderer here:
// the frame count is set by the caller or taken from a Lottie JSON file's "ip"/"op" (its markers
// from "markers"); Play, Pause and Stop set the state, and Stop raises Finished.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Tizen.NUI.BaseComponents
{
    /// <summary>
    /// Keeps a frame range, a current frame and a play state without rendering; setting ResourceURL
    /// clears the markers, then reads TotalFrame as op minus ip (ip 0, op 60 gives 60) and each
    /// marker as tm to tm plus dr; a missing or unreadable file leaves TotalFrame as it was.
    /// </summary>
    public class AnimatedVectorImageView : ImageView
    {
        private string resourceUrl = "";
        private int minFrame;
        private int maxFrame = -1;
        private int currentFrame;
        private readonly Dictionary<string, (int Start, int End)> markers = new Dictionary<string, (int, int)>();

        public enum EndActions
        {
            Cancel,
            Discard,
            StopFinal,
        }

        public enum RepeatModes
        {
            Restart,
            Reverse,
            Auto = Restart,
            AutoReverse = Reverse,
        }

        public enum AnimationStates
        {
            Stopped,
            Playing,
            Paused,
        }

        public AnimatedVectorImageView()
        {
        }

        public event EventHandler Finished;

        public string ResourceURL
        {
            get => resourceUrl;
            set
            {
                resourceUrl = value ?? "";
                ResourceUrl = resourceUrl;
                ReadFile();
            }
        }

        public int RepeatCount { get; set; }

        public RepeatModes RepeatMode { get; set; } = RepeatModes.Restart;

        public Color Color { get; set; }

        public int TotalFrame { get; set; }

        public int CurrentFrame
        {
            get => currentFrame;
            set => currentFrame = Math.Clamp(value, 0, Math.Max(0, TotalFrame - 1));
        }

        public AnimationStates AnimationState { get; private set; } = AnimationStates.Stopped;

        public EndActions LastEndAction { get; private set; }

        public void SetMinAndMaxFrame(int minFrame, int maxFrame)
        {
            this.minFrame = minFrame;
            this.maxFrame = maxFrame;
        }

        /// <summary>
        /// Plays from the start of the first marker to the end of the second one (or of the first
        /// when there is no second); an unknown marker leaves the range as it was.
        /// </summary>
        public void SetMinMaxFrameByMarker(string marker1, string marker2 = null)
        {
            if (marker1 != null && markers.TryGetValue(marker1, out var first))
            {
                minFrame = first.Start;
                maxFrame = first.End;
                if (marker2 != null && markers.TryGetValue(marker2, out var second))
                {
                    maxFrame = second.End;
                }
            }
        }

        public void Play()
        {
            // Play never advances the frame here, unlike NUI, which renders the animation over
            // time; it only sets the state, restarting at the min frame when stopped.
            if (AnimationState == AnimationStates.Stopped)
            {
                currentFrame = minFrame;
            }
            AnimationState = AnimationStates.Playing;
        }

        public void Pause() => AnimationState = AnimationStates.Paused;

        public void Stop(EndActions endAction = EndActions.Cancel)
        {
            LastEndAction = endAction;
            if (endAction == EndActions.Discard)
            {
                currentFrame = minFrame;
            }
            else if (endAction == EndActions.StopFinal)
            {
                currentFrame = maxFrame >= 0 ? maxFrame : Math.Max(0, TotalFrame - 1);
            }
            bool wasRunning = AnimationState != AnimationStates.Stopped;
            AnimationState = AnimationStates.Stopped;
            if (wasRunning)
            {
                Finished?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ReadFile()
        {
            markers.Clear();
            try
            {
                if (!File.Exists(resourceUrl))
                {
                    return;
                }
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(resourceUrl));
                JsonElement root = doc.RootElement;
                if (root.TryGetProperty("ip", out JsonElement ip) && root.TryGetProperty("op", out JsonElement op))
                {
                    TotalFrame = (int)(op.GetDouble() - ip.GetDouble());
                }
                if (root.TryGetProperty("markers", out JsonElement list) && list.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement m in list.EnumerateArray())
                    {
                        int start = (int)m.GetProperty("tm").GetDouble();
                        markers[m.GetProperty("cm").GetString()] = (start, start + (int)m.GetProperty("dr").GetDouble());
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
            {
            }
        }
    }
}
