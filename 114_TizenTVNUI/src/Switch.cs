using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// This is a Switcher UI Component used for turning on and off element or state.
    /// </summary>
    public class Switch : Control
    {
        private OnOffStates currentState;
        private TapGestureDetector tapGestrueDector;
        private FrameAnimation frameAni = null;
        private ImageView imageView = null;
        private Attributes switchAttr = null;
        private bool isEnable = true;


        private event SwitchEventHandler StateChangeHandler = null;

        /// <summary>
        /// The initial on/off state.
        /// </summary>
        public enum OnOffStates
        {
            /// <summary>
            /// The off state represents switch status is off.
            /// </summary>
            OffState = 0,
            /// <summary>
            /// The on state represents switch status is on.
            /// </summary>
            OnState,

            Off = OffState,

            On = OnState,
        }

        /// <summary>
        /// The attributes to initialize the Switch.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            public string[] OnImageArray = null;
            public string[] OffImageArray = null;
            public int? FPS = null;
            public OnOffStates? CurrentState = null;
            public Attributes()
            {
            }

            public Attributes(Attributes attrs):base(attrs)
            {
                if (null == attrs)
                {
                    return;
                }

                FPS = attrs.FPS;
                OnImageArray = attrs.OnImageArray?.Clone() as string[];
                OffImageArray = attrs.OffImageArray?.Clone() as string[];
                CurrentState = attrs.CurrentState;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        /// <summary>
        /// Switch constructor initialized by attributes.
        /// </summary>
        /// <param name="attr">The attributes.</param>
        /// <privilege>http://tizen.org/privilege/tv.display</privilege>
        public Switch(Attributes attr = null) : base(attr, "Switch")
        {
#if TV_NUI_INFO
            TNLog.I("Initalize Switch by Attributes!");
#endif
            Initialize();
        }

        /// <summary>
        /// Switch constructor initialized by style.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <privilege>http://tizen.org/privilege/tv.display</privilege>
        public Switch(string style) : base(style, "Switch")
        {
#if TV_NUI_INFO
            TNLog.I("Initalize Switch by style!");
#endif
            Initialize();
        }

        /// <summary>
        /// Create a Switch.
        /// </summary>
        private static Switch CreateInstance()
        {
            Switch ret = new Switch(attr: null);
            return ret;
        }

        /// <summary>
        /// The current on/off state.
        /// </summary>
        public OnOffStates CurrentState
        {
            get
            {
                return currentState;
            }
            set
            {
#if TV_NUI_INFO
                TNLog.I("CurrentState is called!" + value);
#endif
                if (IsEnable)
                {
                    if (switchAttr == null)
                    {
                        currentState = value;
                        return;
                    }

                    if (!switchAttr.CurrentState.HasValue)
                    {
                        switchAttr.CurrentState = value;
                        UpdateAttributes();
                    }
                    else
                    {
                        switchAttr.CurrentState = value;
                        if (UpdateOnOff())
                        {
                            StateChangeHandler?.Invoke(this, new SwitchEvent() { OnOffState = currentState }); 
                        }
                    }
                }
            }
        }

        public bool IsEnable
        {
            get
            {
                return isEnable;
            }
            set
            {
                isEnable = value;
                if (!isEnable)
                {
                    Opacity = 0.4f;
                }
                else
                {
                    Opacity = 1f;
                }
            }
        }

        public bool StateEnlargeEnable { get; set; }


        public class SwitchEvent : EventArgs
        {
            public OnOffStates OnOffState;
        }

        /// <summary>
        /// The delegate when switch state change.
        /// </summary>
        public delegate void SwitchEventHandler(object sender, SwitchEvent e);

        /// <summary>
        /// The event when switch state change.
        /// </summary>
        public event SwitchEventHandler StateChangeEvent
        {
            add
            {
                StateChangeHandler += value;
            }
            remove
            {
                StateChangeHandler -= value;
            }
        }

        /// <summary>
        /// The Dispose.
        /// </summary>
        /// <param name="type">The dispose type.</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                frameAni.Stop(Animation.EndActions.Cancel);
                frameAni.Detach();
                frameAni = null;

                if (imageView != null)
                {
                    Remove(imageView);
                    imageView.Dispose();
                    imageView = null;
                }
                tapGestrueDector.Detected -= OnTapGestrueDetected;
                tapGestrueDector.Dispose();
                tapGestrueDector = null;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// The Switch apply the attribute.
        /// </summary>
        /// <param name="attrs">The attribute.</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
#if TV_NUI_INFO
            TNLog.I("OnUpdate!");
#endif
            switchAttr = attrs as Attributes;
            UpdateAttributes();
        }

        /// <summary>
        /// Update attributes.
        /// </summary>
        private void UpdateAttributes()
        {
            if (switchAttr == null)
            {
                return;
            }

            if (switchAttr.FPS.HasValue && switchAttr.FPS != frameAni.FPS)
            {
                frameAni.FPS = switchAttr.FPS.Value;
            }

            if (switchAttr.CurrentState.HasValue &&
                switchAttr.CurrentState.Value != currentState)
            {
                currentState = switchAttr.CurrentState.Value;
            }

            if (switchAttr.OnImageArray != null && switchAttr.OnImageArray.Length >= 1 &&
                currentState == OnOffStates.OnState)
            {
                imageView.SetImage(switchAttr.OnImageArray[switchAttr.OnImageArray.Length - 1]);
            }

            if (switchAttr.OffImageArray != null && switchAttr.OffImageArray.Length >= 1 &&
                currentState == OnOffStates.OffState)
            {
                imageView.SetImage(switchAttr.OffImageArray[switchAttr.OffImageArray.Length - 1]);
            }
        }

        /// <summary>
        /// The Switch initialize.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/tv.display</privilege>
        private void Initialize()
        {
            imageView = new ImageView()
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                PositionUsesPivotPoint = true
            };

            Add(imageView);

            frameAni = new FrameAnimation() 
            {
                Looping = false
            };
            frameAni.Attach(imageView);

            tapGestrueDector = new TapGestureDetector();
            tapGestrueDector.Attach(this);
            tapGestrueDector.Detected += OnTapGestrueDetected;
        }

        /// <summary>
        /// The on tap gestrue detected.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The TapGesture.</param>
        /// <privilege>http://tizen.org/privilege/tv.display</privilege>
        private void OnTapGestrueDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            var gesture = e.TapGesture;
            // Check tap count.
            if (1u == gesture.NumberOfTaps)
            {
                if (isEnable)
                {
                    CurrentState = (currentState == OnOffStates.OnState ? OnOffStates.OffState : OnOffStates.OnState);
                }
            }
        }

        /// <summary>
        /// Run state change.
        /// </summary>
        private void RunStateChange()
        {
            if (frameAni != null)
            {
                frameAni.Stop(Animation.EndActions.Cancel);
                frameAni.Play();
            }
        }

        /// <summary>
        /// Update on/off state.
        /// </summary>
        /// <returns>whether the on/off state changed.</returns>
        private bool UpdateOnOff()
        {
#if TV_NUI_INFO
            TNLog.I(" [------enter into switch UpdateOnOff ------]" + currentState + " -> " + switchAttr.CurrentState);
#endif
            if (switchAttr.CurrentState.HasValue &&
                switchAttr.CurrentState.Value != currentState)
            {
                frameAni.Stop(Animation.EndActions.Cancel);

                currentState = switchAttr.CurrentState.Value;

                if (currentState == OnOffStates.OnState)
                {
                    imageView.SetImage(switchAttr.OnImageArray[switchAttr.OnImageArray.Length - 1]);
                    frameAni.ImageArray = switchAttr.OnImageArray;
                }
                else if (currentState == OnOffStates.OffState)
                {
                    imageView.SetImage(switchAttr.OffImageArray[switchAttr.OffImageArray.Length - 1]);
                    frameAni.ImageArray = switchAttr.OffImageArray;
                }

                RunStateChange();
                return true;
            }
            return false;
        }
    }
}
