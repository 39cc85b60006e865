using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// A frame-by-frame animation: Play shows the images of ImageArray one after the other on the
    /// attached image view, FPS frames a second, then raises Finished (or starts again when
    /// Looping). Stop with StopFinal jumps to the last frame; Cancel and Discard leave the frame
    /// shown.
    /// </summary>
    public class FrameAnimation
    {
        private ImageView target;
        private Timer timer;
        private int frame;

        public event EventHandler Finished;

        public string[] ImageArray { get; set; }

        public int FPS { get; set; } = 30;

        public bool Looping { get; set; }

        /// <summary>
        /// How many times a looping animation plays its frames (0: until stopped).
        /// </summary>
        public int LoopCount { get; set; }

        private int loops;

        public Animation.States State { get; private set; } = Animation.States.Stopped;

        public void Attach(ImageView view)
        {
            target = view;
        }

        public void Detach()
        {
            Stop(Animation.EndActions.Cancel);
            target = null;
        }

        public void Play()
        {
            Stop(Animation.EndActions.Cancel);
            if (target == null || ImageArray == null || ImageArray.Length == 0)
            {
                return;
            }
            frame = 0;
            loops = 0;
            target.ResourceUrl = ImageArray[0];
            State = Animation.States.Playing;
            timer = new Timer((uint)(1000 / (FPS > 0 ? FPS : 30)));
            timer.Tick += OnTick;
            timer.Start();
        }

        /// <summary>
        /// Holds the frame shown; Play starts again from the first frame.
        /// </summary>
        public void Pause()
        {
            if (State != Animation.States.Playing)
            {
                return;
            }
            timer?.Stop();
            timer = null;
            State = Animation.States.Paused;
        }

        public void Stop()
        {
            Stop(Animation.EndActions.Cancel);
        }

        public void Stop(Animation.EndActions action)
        {
            if (State != Animation.States.Playing)
            {
                return;
            }
            timer?.Stop();
            timer = null;
            State = Animation.States.Stopped;
            if (action == Animation.EndActions.StopFinal && target != null && ImageArray != null && ImageArray.Length > 0)
            {
                target.ResourceUrl = ImageArray[ImageArray.Length - 1];
            }
        }

        private bool OnTick(object sender, Timer.TickEventArgs e)
        {
            frame++;
            if (Looping && ImageArray != null && frame >= ImageArray.Length && (LoopCount <= 0 || ++loops < LoopCount))
            {
                frame = 0;
            }
            if (target == null || ImageArray == null || frame >= ImageArray.Length)
            {
                timer = null;
                State = Animation.States.Stopped;
                Finished?.Invoke(this, EventArgs.Empty);
                return false;
            }
            target.ResourceUrl = ImageArray[frame];
            return true;
        }
    }
}
