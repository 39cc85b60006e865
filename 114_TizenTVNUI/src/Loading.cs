using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// This is a Loading component: it turns through its style's frame images, FPS frames a second,
    /// from the moment its attributes are applied until it is disposed.
    /// </summary>
    public class Loading : Control
    {
        private Loading.Attributes loadingAttrs = new Attributes();
        private ImageView imageView = null;
        private Timer timer = null;
        private int frame = 0;

        /// <summary>
        /// Create an instance of Loading with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public Loading(string style) : base(style, "Loading")
        {
            Initialize();
        }

        /// <summary>
        /// Create an instance of Loading with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public Loading(Attributes attrs = null) : base(attrs, "Loading")
        {
            Initialize();
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type != DisposeTypes.Implicit)
            {
                timer?.Stop();
                timer = null;
                if (imageView != null)
                {
                    Remove(imageView);
                    imageView.Dispose();
                    imageView = null;
                }
            }

            base.Dispose(type);
        }

        protected override void OnUpdate(Control.Attributes attrs)
        {
            Attributes attributes = attrs as Attributes;
            if (attributes == null)
            {
                return;
            }

            if (attributes.FPS != null)
            {
                loadingAttrs.FPS = attributes.FPS;
            }
            if (attributes.ImageArray != null)
            {
                loadingAttrs.ImageArray = attributes.ImageArray.Clone() as string[];
            }

            timer?.Stop();
            timer = null;
            frame = 0;
            if (loadingAttrs.ImageArray == null || loadingAttrs.ImageArray.Length == 0)
            {
                return;
            }

            imageView.ResourceUrl = loadingAttrs.ImageArray[0];
            if (loadingAttrs.FPS > 0)
            {
                timer = new Timer((uint)(1000 / loadingAttrs.FPS.Value));
                timer.Tick += OnTick;
                timer.Start();
            }
        }

        private void Initialize()
        {
            imageView = new ImageView()
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center
            };
            this.Add(imageView);
        }

        // shows the next frame, back to the first after the last.
        private bool OnTick(object source, Timer.TickEventArgs e)
        {
            if (imageView == null || loadingAttrs.ImageArray == null)
            {
                return false;
            }
            frame = (frame + 1) % loadingAttrs.ImageArray.Length;
            imageView.ResourceUrl = loadingAttrs.ImageArray[frame];
            return true;
        }

        /// <summary>
        /// This class is about the loading component attributes.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Frames shown a second.
            /// </summary>
            public int? FPS = null;

            /// <summary>
            /// The frame images, in the order they are shown.
            /// </summary>
            public string[] ImageArray = null;

            public Attributes()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                FPS = attrs.FPS;
                ImageArray = attrs.ImageArray?.Clone() as string[];
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
