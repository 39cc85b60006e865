extern alias TVNUI;
using System;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using FrameAnimation = TVNUI::Tizen.TV.NUI.FrameAnimation;
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Loads and presents a series of images to create animation effect.<br />
    /// FrameImageBox provides the AnimationState property to support the ability to check the animation state.
    /// </summary>
    /// <remarks>Performance varies based on the type of resource used.<br />
    /// - JSON &gt; PNG sequence
    /// </remarks>
    public class FrameImageBox : Component
    {
        /// <summary>
        /// FinishedEventArgs Class
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public class FinishedEventArgs : EventArgs
        {
            /// <summary>
            /// Finished event args.
            /// </summary>
            public FinishedEventArgs()
            {
            }
        }

        /// <summary>
        /// Animation status.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public enum AnimationStates
        {
            /// <summary>
            /// Stopped state.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <hide />
            Stopped,

            /// <summary>
            /// Playing state.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <hide />
            Playing,

            /// <summary>
            /// Paused state.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <hide />
            Paused
        };

        /// <summary>
        /// Describes how the resource is scaled.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public enum ScaleTypes
        {
            /// <summary>
            /// Fill
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <hide />
            Fill = 0,
            /// <summary>
            /// Fit
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <hide />
            Fit = 1,
            Crop = Fill,
        };

        /// <summary>
        /// Provides Animation Playing End of Action.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public enum EndActions
        {
            /// <summary>
            /// Stop animation playing and keep current frame.
            /// </summary>
            /// <remarks>
            /// Cancel means that stop at current frame (In lite mode it means stop at 3rd fps frame index).
            /// </remarks>
            /// <since_tizen> 3 </since_tizen>
            Cancel = 0,

            /// <summary>
            /// Stop animation playing and keep last frame.
            /// </summary>
            /// <remarks>
            /// Discard means that show empty image when stop animation.
            /// </remarks>
            /// <since_tizen> 3 </since_tizen>
            Discard = 1,

            /// <summary>
            /// Stop animation playing and keep last frame.
            /// </summary>
            /// <remarks>
            /// StopFinal means that keep last frame of animation even in lite mode if stop called.<br />
            /// In lite mode Only last frame and 3rd fps frame index can be shown.<br />
            /// And also 3rd fps frame index could be shown just for 130ms.
            /// After this time animation will discard and show last frame (BaseValue).<br />
            /// Motion file from UX should be added to last frame for this action, otherwise animation will look different.
            /// </remarks>
            /// <since_tizen> 3 </since_tizen>
            StopFinal = 2,
            // Name the ViewPlugin Home tiles (139) use: stop at the current frame.
            StopCurrent = Cancel,
            // Names the ViewPlugin page (140) uses.
            DiscardInstance = Discard,
        }

        /// <summary>
        /// Called when play animation is finished.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public event EventHandler<FinishedEventArgs> Finished

        {
            // Handlers are kept in finishedHandler, which AnimatedVectorFinished invokes.
            add
            {
                finishedHandler += value;
            }
            remove
            {
                finishedHandler -= value;
            }
        }

        /// <summary>
        /// Theme : Color for source image
        /// </summary>
        public const string OverlayThemeColor = "OverlayColor";

        private EventHandler<FinishedEventArgs> finishedHandler;

        private AnimationStates animationStates;

        private ImageView imageView = null;
        private string[] frameImageArry = null;
        private string[] userImageArry = null;
        private FrameAnimation frameAnimation = null;

        private AnimatedVectorImageView vectorAnimationView = null;
        private bool isVector = false;
        private string vectorResourceUrl = null;

        private string folderPath = null;

        /// <summary>
        /// Loop count value for infinite looping.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public const int INFINITELOOP = -1;
        private static readonly int defaultCurrentFrameIndex = 0;
        private static readonly int defaultLoopCount = 0;
        private static readonly Color defaultOverlayColor = Color.Transparent;

        private int currentFrameIndex = defaultCurrentFrameIndex;
        private string jsonFilePath = null;
        private Color overlayColor = defaultOverlayColor;
        private int loopCount = defaultLoopCount;

        private int totalFrameCount = 0;
        private int lastFrameIndex = 0;

        private bool liteAnimationoff = true;
        private ScaleTypes scaleType = ScaleTypes.Fill;

        /// <summary>
        /// Creates a new instance of a FrameImageBox.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public FrameImageBox()
        {
            Initialize();
        }

        /// <summary>
        /// Creates a new instance of a FrameImageBox.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <param name="folderPath">directory path.</param>
        public FrameImageBox(string folderPath)
        {
            Initialize(folderPath);
        }

        internal FrameImageBox(string preset, string name) : base(preset, name)
        {
            Initialize();
        }

        /// <summary>
        /// Release main object of component.
        /// </summary>
        /// <param name="type">Enumeration DisposeTypes indicate i the state of dispose.</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                // In explicit disposal this control destroys the child views it created itself.
                DestroyUtility.DestroyFrameAnimation<FrameAnimation>(ref frameAnimation);
                DestroyUtility.DestroyView<ImageView>(ref imageView);
                if (vectorAnimationView != null)
                {
                    // The handler is removed before Stop, so Finished is not raised from this view
                    // while it is being torn down.
                    vectorAnimationView.Finished -= AnimatedVectorFinished;
                    vectorAnimationView.Stop(AnimatedVectorImageView.EndActions.Cancel);
                    DestroyUtility.DestroyView<AnimatedVectorImageView>(ref vectorAnimationView);
                }
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Starts an animation.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public void Play()
        {
            // Play first starts the animation. On a profile that is not full smart, with
            // LiteAnimationOff true, it then stops at once with StopFinal, so only the final frame
            // is kept on screen.
            if (isVector)
            {
                vectorAnimationView?.Play();
                if (!(UIConfig.IsFullSmart) && liteAnimationoff)
                    vectorAnimationView?.Stop(AnimatedVectorImageView.EndActions.StopFinal);
            }
            else
            {
                frameAnimation?.Play();
                if (!(UIConfig.IsFullSmart) && liteAnimationoff)
                    frameAnimation?.Stop(Animation.EndActions.StopFinal);
            }
        }

        /// <summary>
        /// Pauses an animation.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public void Pause()
        {
            if (isVector)
                vectorAnimationView?.Pause();
            else
                frameAnimation?.Pause();
        }

        /// <summary>
        /// Stops an animation.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        public void Stop(EndActions action = EndActions.Cancel)
        {
            // The cast is by numeric value, so Cancel=0, Discard=1 and StopFinal=2 must stay equal
            // to the matching members of the NUI EndActions enums.
            if (isVector)
                vectorAnimationView?.Stop((AnimatedVectorImageView.EndActions)action);
            else
                frameAnimation?.Stop((Tizen.NUI.Animation.EndActions)action);
        }

        /// <summary>
        /// Sets the playing range of frame.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <param name="minFrame">The value of minFrame for frame range.</param>
        /// <param name="maxFrame">The value of maxFrame for frame range.</param>
        public void SetMinandMaxFrame(int minFrame, int maxFrame, bool reverse = false)
        {
            // The range must lie within 0..TotalFrameCount-1. maxFrame below minFrame is not
            // rejected here.
            if ((minFrame < 0) || (maxFrame >= TotalFrameCount))
            {
                FluxLogger.ErrorP("min[%d1], max[%d2] frame is wrong, TotalFrameCount:[%d3]", minFrame, maxFrame, TotalFrameCount);
                return;
            }
            if (isVector)
            {
                // For a reverse range the bounds are passed swapped, and AutoReverse is set. A
                // later non-reverse call sets the repeat mode back to Auto.
                if (reverse == true)
                {
                    vectorAnimationView.RepeatMode = AnimatedVectorImageView.RepeatModes.AutoReverse;
                    vectorAnimationView.SetMinAndMaxFrame(maxFrame, minFrame);
                }
                else
                {
                    vectorAnimationView.RepeatMode = AnimatedVectorImageView.RepeatModes.Auto;
                    vectorAnimationView.SetMinAndMaxFrame(minFrame, maxFrame);
                }
            }
            else
            {
                // Builds a sub-array of the loaded frames. For example, min 2 and max 5 give 4
                // entries: frames 2,3,4,5, or 5,4,3,2 when reverse. frameImageArry itself is kept,
                // so a later range can still pick from all frames.
                int index = 0;
                userImageArry = new string[maxFrame - minFrame + 1];

                if (reverse)
                {
                    for (int i = maxFrame; i >= minFrame; i--)
                    {
                        userImageArry[index++] = frameImageArry[i];
                    }
                }
                else
                {
                    for (int i = minFrame; i <= maxFrame; i++)
                    {
                        userImageArry[index++] = frameImageArry[i];
                    }
                }
                // Replaces the array the frame animation plays. frameImageArry is unchanged, so
                // TotalFrameCount still counts every loaded frame.
                frameAnimation.ImageArray = userImageArry;
            }
        }

        /// <summary>
        /// Sets the playing range of frame.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <param name="minMarker">The value of minMarker for marker range.</param>
        /// <param name="maxMarker">The value of maxMarker for marker range.</param>
        public void SetMinandMaxFrameByMarker(string minMarker, string maxMarker, bool reverse = false)
        {
            // Markers only exist in vector resources. For an image sequence this only logs an
            // error.
            if (isVector)
            {
                if (reverse == true)
                {
                    vectorAnimationView.RepeatMode = AnimatedVectorImageView.RepeatModes.AutoReverse;
                    vectorAnimationView.SetMinMaxFrameByMarker(maxMarker, minMarker);
                }
                else
                {
                    vectorAnimationView.RepeatMode = AnimatedVectorImageView.RepeatModes.Auto;
                    vectorAnimationView.SetMinMaxFrameByMarker(minMarker, maxMarker);
                }
            }
            else
            {
                FluxLogger.ErrorP("Not supported this for png sequence type");
            }
        }

        /// <summary>
        /// Shows the component.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <publishedapi_internal/>
        new public void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Sets the color property.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <param name="property">The property key ( overlayColor )</param>
        /// <param name="color">The value</param>
        /// <returns></returns>
        /// <hide />
        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                // The overlay key is handled here, and every other key is passed to the base
                // class.
                case OverlayThemeColor:
                    OverlayColor = color;
                    return true;
                default:
                    if (base.SetColorByPropertyInternal(property, color))
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Indicates the json file path. The default is empty.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <remarks>
        /// Set Folder or Image Array of Json File Path.<br />
        /// * This is binding properties for animetion.<br />
        /// * Example <br />
        /// <![CDATA[
        /// FrameImageBox1.JsonFilePath = "2MCOUNT_Light";
        /// FrameImageBox2.JsonFilePath = "animation/2MCOUNT_Light.json";
        /// ]]>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty JsonFilePathProperty = BindableProperty.Create("JsonFilePath", typeof(string), typeof(FrameImageBox), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Every bindable property forwards to a private setter. The defaultValueCreator reads
            // the field, so GetValue matches the current state.
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateJsonFilePath = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateJsonFilePath;
        });

        /// <summary>
        /// Set Image Array of Frame image file list.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        ///<example>
        /// <code>
        /// FrameImageBox[] fbox = new FrameImageBox[9];
        /// string[] imageslice1 = { "animation/FrameImageBox_Volume_Slice1.a", "animation/FrameImageBox_Volume_Slice2.a" };
        /// string[] imageslice2 = { "animation/FrameImageBox_Volume_Slice2.b", "animation/FrameImageBox_Volume_Slice2.c.heif", "animation/FrameImageBox_Volume_Slice2.d" };
        /// for (int i = 0; i < 9; i++)
        /// {
        ///     fbox[i] = new FrameImageBox();
        ///     if (i< 4)
        ///     {
        ///         fbox[i].ImageArray = imageslice1;
        ///     }
        ///     else
        ///     {
        ///         fbox[i].ImageArray = imageslice2;
        ///     }
        ///     this.Add(fbox[i]);
        /// }
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ImageArrayProperty = BindableProperty.Create("ImageArray", typeof(string[]), typeof(FrameImageBox), default(string[]), propertyChanged: (bindable, oldValue, newValue) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateImageArray = (string[])newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateImageArray;
        });

        /// <summary>
        /// Set Image Array of Frame image location.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        ///<remarks>
        /// Set Folder for Array of image Files.<br />
        /// *This is some API of folder path for animation<br />
        /// *The format of parameter shows whether animation data as a file list.
        ///</remarks>
        ///<example>
        /// <code>
        /// FrameImageBox[] fbox = new FrameImageBox[9];
        /// string imageslice1 = "image/";
        /// for (int i = 0; i < 9; i++)
        /// {
        ///     fbox[i] = new FrameImageBox();
        ///     fbox[i].FolderPath = imageslice1;
        ///     this.Add(fbox[i]);
        /// }
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FolderPathProperty = BindableProperty.Create("FolderPath", typeof(string), typeof(FrameImageBox), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateFolderPath = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateFolderPath;
        });

        /// <summary>
        /// Describes how images resources are scaled to fit the size of the FrameImageBox.<para/>
        /// Indicates whether to fit entire resource within component or to fill the component
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScaleTypeProperty = BindableProperty.Create("ScaleType", typeof(ScaleTypes), typeof(FrameImageBox), default(ScaleTypes), propertyChanged: (bindable, oldValue, newValue) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateScaleType = (ScaleTypes)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateScaleType;
        });

        /// <summary>
        /// Provide ability to minimize the animation frame to 3 and stop animation when call animation STOP with setting StopFinal action.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <remarks>
        /// if this bindable property set to false, PSS check will gome, and size will be decreased from 7 to 5 and also console logs some additional logs every time function ResourceIsSet called about lite animation.<br />
        /// For smart profile use always set this bindable to true, not to break the pss parameters.<br />
        /// * Example <br />
        /// <![CDATA[
        /// LiteAnimationOff="true"
        /// ]]>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LiteAnimationOffProperty = BindableProperty.Create("LiteAnimationOff", typeof(bool), typeof(FrameImageBox), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateLiteAnimationOff = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateLiteAnimationOff;
        });
        /// <summary>
        /// Set CurrentFrameIndex.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentFrameIndexProperty = BindableProperty.Create("CurrentFrameIndex", typeof(int), typeof(FrameImageBox), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateCurrentFrameIndex = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateCurrentFrameIndex;
        });

        /// <summary>
        /// Set repeated frame number.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LoopCountProperty = BindableProperty.Create("LoopCount", typeof(int), typeof(FrameImageBox), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;
            animation.privateLoopCount = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            FrameImageBox animation = (FrameImageBox)bindable;

            return animation.privateLoopCount;
        });

        //----------------------------------------------------------- private properties
        private string privateJsonFilePath
        {
            get
            {
                return jsonFilePath;
            }
            set
            {
                // The view must exist before ResourceURL is set on it. isVector is set even for a
                // null or empty path, which switches later calls to the vector view.
                CreateVectorAnimator();
                jsonFilePath = value;
                vectorAnimationView.ResourceURL = jsonFilePath;
                isVector = true;

                // Frame and cached properties are reapplied only when there is a resource to apply
                // them to.
                if (!string.IsNullOrEmpty(jsonFilePath))
                {
                    vectorAnimationView.CurrentFrame = 0;
                    SetProperty();
                }
            }
        }

        private string[] privateImageArray
        {
            get
            {
                return frameImageArry;
            }
            set
            {
                // The value is dereferenced, so a null array is not accepted here. The
                // new-then-assign pair leaves frameImageArry referring to the caller's array, not
                // to a copy.
                CreateNativeAnimator();
                frameImageArry = new string[value.Length];
                frameImageArry = value;
                frameAnimation.ImageArray = frameImageArry;
                isVector = false;
                // SetProperty reapplies the cached loop count, colour and frame index to the image
                // view.
                SetProperty();
            }
        }

        private string privateFolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
                UpdateResource(folderPath);
            }
        }

        private ScaleTypes privateScaleType
        {
            get
            {
                return scaleType;
            }
            set
            {
                scaleType = value;
                ApplyScaleType();
            }
        }

        private bool privateLiteAnimationOff
        {
            get
            {
                return liteAnimationoff;
            }
            set
            {
                liteAnimationoff = value;
            }
        }

        private int privateCurrentFrameIndex
        {
            get
            {
                return currentFrameIndex;
            }
            set
            {
                // An index outside 0..TotalFrameCount-1 is logged and ignored, and the cached
                // index stays as it was.
                if ((value < 0) || (value >= TotalFrameCount))
                {
                    FluxLogger.ErrorP("current Frame is wrong [%d1], currentFrameIndex:TotalFrameCount:[%d2]", value, TotalFrameCount);
                    return;
                }

                currentFrameIndex = value;

                if (isVector)
                {
                    if (vectorAnimationView != null)
                        vectorAnimationView.CurrentFrame = currentFrameIndex;
                }
                else
                {
                    if (imageView != null)
                    {
                        // For an image sequence, a frame is shown by stopping the frame animation
                        // with Discard and then pointing the image view straight at that frame's
                        // file.
                        frameAnimation.Stop(Animation.EndActions.Discard);
                        imageView.ResourceUrl = frameImageArry[currentFrameIndex];
                    }
                }
            }
        }

        private int privateLoopCount
        {
            get
            {
                return loopCount;
            }
            // The cache is updated even when no view exists yet, so SetProperty can apply it once
            // a view is created.
            set
            {
                loopCount = value;

                if (isVector)
                {
                    if (vectorAnimationView != null)
                        vectorAnimationView.RepeatCount = loopCount - 1;
                }
                else
                {
                    if (imageView != null)
                    {
                        // For an image sequence, any negative count, including INFINITELOOP (-1),
                        // turns on endless looping. Otherwise the count is passed through as it
                        // is.
                        if (loopCount < 0)
                        {
                            frameAnimation.Looping = true;
                        }
                        else
                        {
                            frameAnimation.LoopCount = loopCount;
                        }
                    }
                }
            }
        }

        //----------------------------------------------------------- public properties
        /// <summary>
        /// Set Image Array of Json File Path.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <remarks>
        /// Set Folder or Image Array of Json File Path.<br />
        /// *This is some API of folder path for animation<br />
        /// *Today set to support on json animation only.
        /// *The format of parameter should be json file.<br />
        /// *This is provide same to API usage with ImageArray.
        /// </remarks>
        /// <example>
        ///  <code>
        /// <![CDATA[
        /// FrameImageBox1.JsonFilePath = "2MCOUNT_Light";
        /// FrameImageBox2.JsonFilePath = "animation/2MCOUNT_Light.json";
        /// ]]>
        ///  </code>
        /// </example>
        public string JsonFilePath
        {
            get { return (string)GetValue(JsonFilePathProperty); }
            set { SetValue(JsonFilePathProperty, value); }
        }

        /// <summary>
        /// Set Image Array of Frame image file list.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string[] ImageArray
        {
            get { return (string[])GetValue(ImageArrayProperty); }
            set { SetValue(ImageArrayProperty, value); }
        }

        /// <summary>
        /// Set the folder that holds the frame image files.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string FolderPath
        {
            get { return (string)GetValue(FolderPathProperty); }
            set { SetValue(FolderPathProperty, value); }
        }

        /// <summary>
        /// Describes how images resources are scaled to fit the size of the FrameImageBox.<para/>
        /// Indicates whether to fit entire resource within component or to fill the component.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public ScaleTypes ScaleType
        {
            get { return (ScaleTypes)GetValue(ScaleTypeProperty); }
            set { SetValue(ScaleTypeProperty, value); }
        }

        /// <summary>
        /// Provide ability to minimize the animation frame to 3 and stop animation when call animation STOP with setting StopFinal action.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <remarks>
        /// if this property set to false, PSS check will gome, and size will be decreased from 7 to 5 and also console logs some additional logs every time function ResourceIsSet called about lite animation.<br />
        /// For smart profile use always set this to true always, not to break the pss parameters.
        /// * Example <br />
        /// <![CDATA[
        /// LiteAnimationOff = "true";
        /// ]]>
        /// </remarks>
        public bool LiteAnimationOff
        {
            get { return (bool)GetValue(LiteAnimationOffProperty); }
            set { SetValue(LiteAnimationOffProperty, value); }
        }
        /// <summary>
        /// Set CurrentFrameIndex.
        /// </summary>
        public int CurrentFrameIndex
        {
            get { return (int)GetValue(CurrentFrameIndexProperty); }
            set { SetValue(CurrentFrameIndexProperty, value); }
        }

        /// <summary>
        /// Set repeated frame number.
        /// </summary>
        public int LoopCount
        {
            get { return (int)GetValue(LoopCountProperty); }
            set { SetValue(LoopCountProperty, value); }
        }

        /// <summary>
        /// Provides the total frame count.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int TotalFrameCount
        {
            // The value is cached. When the active view does not exist, the last computed count is
            // returned, which starts at 0.
            get
            {
                if (isVector)
                {
                    if (vectorAnimationView != null)
                        totalFrameCount = vectorAnimationView.TotalFrame;
                }
                else
                {
                    if (imageView != null)
                        totalFrameCount = frameImageArry.Length;
                }

                return totalFrameCount;
            }
        }

        /// <summary>
        /// Provides the last frame index.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int LastFrameIndex
        {
            get
            {
                // This is always TotalFrameCount - 1 of the active view; for example, 30 frames
                // give 29. It falls back to the cached value when there is no view.
                if (isVector)
                {
                    if (vectorAnimationView != null)
                        lastFrameIndex = vectorAnimationView.TotalFrame - 1;
                }
                else
                {
                    if (imageView != null)
                        lastFrameIndex = frameImageArry.Length - 1;
                }

                return lastFrameIndex;
            }
        }

        /// <summary>
        /// Provides FrameImageBox's animation state, Playing, Paused, Stopped.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public AnimationStates AnimationState
        {
            get
            {
                // The vector state is converted by numeric value into AnimationStates. For an
                // image sequence, the last stored value is returned, which starts as Stopped.
                if (isVector)
                {
                    animationStates = (AnimationStates)vectorAnimationView?.AnimationState;
                }
                else
                {
                    //Image animation don't support state at this moment.
                }
                return animationStates;
            }
        }

        /// <summary>
        /// Theme Color for OverlayColor with colorPreset
        /// </summary>
        /// <hide />
        [Obsolete("@Deprecated ThemeOverlayColorPreset is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeOverlayColorPreset
        {
            get
            {
                return ThemeColor[OverlayThemeColor].ColorPreset;
            }
            set
            {
                ThemeColor[OverlayThemeColor].ColorPreset = value;
            }
        }

        /// <summary>
        /// Theme Color for OverlayColor with colorChip
        /// </summary>
        [Obsolete("@Deprecated ThemeOverlayColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeOverlayColorChip
        {
            get
            {
                return ThemeColor[OverlayThemeColor].ColorChip;
            }
            set
            {
                ThemeColor[OverlayThemeColor].ColorChip = value;
            }
        }
        /// <summary>
        /// Indicates an overlay color. The default is transparent.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        [Obsolete("@Deprecated OverlayColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color OverlayColor

        {
            get { return overlayColor; }
            // The colour is cached even without a view. It only reaches the view that matches the
            // current resource type.
            set
            {
                overlayColor = value;

                if (isVector)
                {
                    if (vectorAnimationView != null)
                        vectorAnimationView.Color = overlayColor;
                }
                else
                {
                    if (imageView != null)
                        imageView.Color = overlayColor;
                }
            }
        }

        /// <summary>
        /// Internal method for applying state property on the visual.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <param name="changeState">State for apply.</param>
        /// <param name="animator">Animation player.</param>
        /// <hide />
        internal override void ApplyStateProperty(string changeState, FluxAnimationPlayer animator = null)
        {
            if (State == null)
            {
                FluxLogger.FatalP("State is null");
                return;
            }
            var property = State.GetCurrentStateProperty();
            if (property == null)
            {
                FluxLogger.FatalP("Property of state :{%s1} is null", s1: changeState);
                return;
            }
            // Animatable values go through the boosted setter, and the others are set directly. An
            // empty group is skipped.
            if (property.animatable.Count != 0)
                base.SetPropertyBoost(property.animatable);
            if (property.unanimatable.Count != 0)
                base.SetProperty(property.unanimatable);

            FluxLogger.DebugP("ApplyStateProperty done animtable [%d1] unanimatable [%d2] ", property.animatable.Count, property.unanimatable.Count);
        }

        /// <summary>
        /// initilization the component.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        /// <param name="folderPath">directory path.</param>
        private void Initialize(string folderPath = null)
        {
            UpdateResource(folderPath);
        }

        /// <summary>
        /// Apply the scale type(FIT/FILL) to the FrameImageBox.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        private void ApplyScaleType()
        {
            // The scale type is cached and applied when the image view is created. Vector views
            // are not affected.
            if (imageView == null)
                return;

            switch (scaleType)
            {
                case ScaleTypes.Fit:
                    imageView.FittingMode = FittingModeType.ShrinkToFit;
                    break;

                // Any value other than Fit, including undefined casts, falls back to Fill.
                default:
                    imageView.FittingMode = FittingModeType.Fill;
                    break;
            }
        }

        /// <summary>
        /// update the component.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        private void UpdateResource(string folderPath)
        {
            // A null folder means no resource. The constructors pass null, so no view is created
            // until a resource is set.
            if (folderPath == null)
            {
                return;
            }

            var dir = new DirectoryInfo(folderPath);
            var files = dir.GetFiles();

            // An empty folder is an error rather than an empty animation.
            if ((files != null) && (files.Length == 0))
            {
                throw new InvalidDataException("There are no files in " + folderPath);
            }

            // Only the first entry returned by GetFiles decides the mode. A folder whose first
            // file is .json is treated as a vector animation, and any other files in it are
            // ignored.
            isVector = ExistJsonFile(files[0]);

            // The order matters. The view must exist before SetFiles uses it. InitProperty resets
            // the cached values first, so settings from a previous resource are not reapplied.
            CreateFrameAnimator(isVector);
            InitProperty();
            SetFiles(files);
        }

        private void CreateFrameAnimator(bool isVector)
        {
            if (isVector)
            {
                CreateVectorAnimator();
            }
            else
            {
                CreateNativeAnimator();
            }
        }

        private void CreateVectorAnimator()
        {
            // The vector view is created once and reused when the resource changes.
            if (vectorAnimationView == null)
            {
                vectorAnimationView = new AnimatedVectorImageView()
                {
                    ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                    PivotPoint = Tizen.NUI.PivotPoint.Center,
                    PositionUsesPivotPoint = true
                };
                vectorAnimationView.Finished += AnimatedVectorFinished;
                Add(vectorAnimationView);
                // LowerToBottom keeps the animation view beneath any other children of the
                // control.
                vectorAnimationView.LowerToBottom();
            }
        }

        private void CreateNativeAnimator()
        {
            // The image view and the frame animation are created together, so a non-null imageView
            // means frameAnimation is also set.
            if (imageView == null)
            {
                imageView = new ImageView();
                frameAnimation = new FrameAnimation();
                Add(imageView);
                imageView.LowerToBottom();
                frameAnimation.Attach(imageView);
                // This is called after imageView exists, because ApplyScaleType does nothing while
                // imageView is null.
                ApplyScaleType();
            }
        }

        /// <summary>
        /// When animation is finished, call event handler.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        private void AnimatedVectorFinished(object sender, EventArgs e)
        {
            FluxLogger.DebugP("isVector :%d1, AnimatedVectorFinished", Convert.ToInt32(isVector));
            // Finished is raised only for vector playback. Image sequences never raise it.
            if (isVector)
            {
                if (finishedHandler != null)
                {
                    FinishedEventArgs args = new FinishedEventArgs();
                    finishedHandler(this, args);
                }
            }
        }

        private void InitProperty()
        {
            // These defaults are the same values SetProperty skips, so after a reset nothing is
            // pushed to the new view.
            loopCount = defaultLoopCount;
            currentFrameIndex = defaultCurrentFrameIndex;
            overlayColor = defaultOverlayColor;
        }

        /// <summary>
        /// check if existed of json format.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        private bool ExistJsonFile(FileInfo fileInfo)
        {
            string extension = fileInfo.Extension;
            // The extension includes the dot, and the comparison ignores case, so ".JSON" counts
            // too.
            if ((extension != null) && (extension.ToLowerInvariant().CompareTo(".json") == 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set image set into FrameImageBox.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        private void SetFiles(FileInfo[] fileInfo)
        {
            if (isVector)
            {
                vectorResourceUrl = fileInfo[0].FullName;
                vectorAnimationView.ResourceURL = vectorResourceUrl;
            }
            else
            {
                // Sorts by the digits in the part of the name before the first dot, so
                // "frame_2.png" (2) comes before "frame_10.png" (10), not after it as plain string
                // order would place it. Names without digits are placed after numbered names, in
                // name order.
                Array.Sort(fileInfo, delegate (FileInfo f1, FileInfo f2)
                {
                    string[] num_str = f1.Name.Split('.');
                    string[] num_str2 = f2.Name.Split('.');
                    string result = null;
                    string result2 = null;

                    try
                    {
                        // Only the part before the first dot is used, so the extension's digits do
                        // not count.
                        result = Regex.Replace(num_str[0], @"[^0-9]+", "");
                        result2 = Regex.Replace(num_str2[0], @"[^0-9]+", "");
                    }
                    catch (ArgumentException e)
                    {
                        FluxLogger.ErrorP("Failed to extract numbers from string : %s1", s1: e.Message);
                    }
                    catch (RegexMatchTimeoutException e)
                    {
                        FluxLogger.ErrorP("Failed to extract numbers from string : %s1", s1: e.Message);
                    }

                    // Both TryParse calls fail on a null or empty string, which the checks below
                    // then handle.
                    bool try1 = Int32.TryParse(result, NumberStyles.Integer, CultureInfo.CurrentCulture, out int num1);
                    bool try2 = Int32.TryParse(result2, NumberStyles.Integer, CultureInfo.CurrentCulture, out int num2);

                    if (try1 && try2)
                    {
                        return num1.CompareTo(num2);
                    }
                    // Names with digits come before names without, and names without digits are
                    // ordered by name.
                    if (try1 != try2)
                    {
                        return try1 ? -1 : 1;
                    }
                    return string.CompareOrdinal(f1.Name, f2.Name);
                });

                // Filtering happens after sorting, so non-image files take part in the sort but
                // are dropped here. Only the listed extensions become frames.
                var list = new List<string>();

                foreach (FileInfo file in fileInfo)
                {
                    if (CheckImageType(file.Extension))
                    {
                        list.Add(file.FullName);
                    }
                }

                // When the folder has no image files, the previous frame array and the resize
                // policy are left untouched, because this returns before SetProperty.
                if (list.Count == 0)
                {
                    return;
                }
                frameImageArry = list.ToArray();
                frameAnimation.ImageArray = frameImageArry;
            }
            SetProperty();
        }

        private bool CheckImageType(string extension)
        {
            // The extension includes the dot and is compared in lower case. Anything not listed is
            // skipped.
            switch (extension?.ToLowerInvariant())
            {
                case ".webp":
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Set Loop count, Color property into FrameImageBox.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <hide />
        private void SetProperty()
        {
            // Only non-default values are reapplied, through the public setters, so they also pass
            // through the bindable properties and reach the view that now exists.
            if (loopCount != 0)
            {
                LoopCount = loopCount;
            }

            if (overlayColor != Color.Transparent)
            {
                OverlayColor = overlayColor;
            }

            if (currentFrameIndex != 0)
            {
                CurrentFrameIndex = currentFrameIndex;
            }

            // The active view always fills the control. Size and scaling are set on the view, not
            // on the resource.
            if (isVector)
            {
                vectorAnimationView.WidthResizePolicy = ResizePolicyType.FillToParent;
                vectorAnimationView.HeightResizePolicy = ResizePolicyType.FillToParent;
            }
            else
            {
                imageView.WidthResizePolicy = ResizePolicyType.FillToParent;
                imageView.HeightResizePolicy = ResizePolicyType.FillToParent;
            }
        }
    }
}
