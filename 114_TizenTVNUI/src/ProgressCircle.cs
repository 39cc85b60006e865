/*
 * ProgressCircle shows progress by choosing one picture from a list of image paths according to
 * current/max, with an optional centred label showing the rounded percentage. Each of the three
 * values comes from two layers: a nullable per-instance override written by the public properties,
 * and the progressCircleAttrs object filled by OnUpdate through UpdateAttributes. When both are
 * set, the override wins. Every property setter and OnUpdate ends in ValueChanged, which
 * recomputes the picture and the label. Every constructor runs Initialize to create the two child
 * views, and the nested Attributes class carries the settable values and copies its image list on
 * Clone.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// This is a ProgressCircle component.
    /// And it is inherited from Control.
    /// </summary>
    public class ProgressCircle : Control
    {
        private static ProgressCircle CreateInstance()
        {
            TNLog.I("static CreateInstance()");
            return new ProgressCircle();
        }

        static ProgressCircle()
        {
            TNLog.I("static ProgressCircle()");
        }

        #region component attributes
        // attributes of progress circle.
        private ProgressCircle.Attributes progressCircleAttrs = null;
        #endregion component attributes

        #region inner components
        // imageView component to show image.
        private ImageView imageView = null;
        // textLabel component to show state.
        private TextLabel textLabel = null;
        #endregion inner components

        /// <summary>
        /// Null means the property has not been set on this instance, so readers fall back to the
        /// matching field of progressCircleAttrs.
        /// </summary>
        private bool? isTextEnabled = null;
        private uint? maxValue = null;
        private uint? currentValue = null;

        /// <summary>
        /// Create an instance of ProgressCircle.
        /// </summary>
        public ProgressCircle()
        {
            // The field starts null, so this always creates a fresh Attributes with an empty
            // ImageList and non-null TextAttrs; UpdateAttributes and ApplyTextAttributes rely on
            // both.
            if (progressCircleAttrs == null)
            {
                progressCircleAttrs = new Attributes();
            }
            Initialize();
        }

        /// <summary>
        /// Create an instance of ProgressCircle with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public ProgressCircle(string style) : base(style, "ProgressCircle")
        {
            TNLog.I("style = " + style + ";");
            if (progressCircleAttrs == null)
            {
                progressCircleAttrs = new Attributes();
            }
            Initialize();
        }

        /// <summary>
        /// Create an instance of ProgressCircle with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public ProgressCircle(Attributes attrs = null) : base(attrs, "ProgressCircle")
        {
            TNLog.I("ProgressCircle(attrs)");
            if (progressCircleAttrs == null)
            {
                progressCircleAttrs = new Attributes();
            }
            Initialize();
        }

        /// <summary>
        /// Enable/Disable status text of progress circle or not.
        /// </summary>
        public bool StateTextEnable
        {
            // An explicit property value takes precedence over the attributes value, and the
            // result is false when neither is set.
            get
            {
                if (isTextEnabled != null && isTextEnabled.HasValue)
                {
                    return (bool)isTextEnabled;
                }
                if (progressCircleAttrs.StateTextEnable == null)
                {
                    return false;
                }
                return (bool)progressCircleAttrs.StateTextEnable;
            }
            set
            {
                TNLog.I("value = " + value.ToString());
                isTextEnabled = value;
                ValueChanged();
            }
        }

        /// <summary>
        /// The max value of progress circle.
        /// </summary>
        public uint MaxValue
        {
            get
            {
                if (maxValue != null && maxValue.HasValue)
                {
                    return (uint)maxValue;
                }
                // If neither the override nor the attributes hold a value, the cast of a null
                // uint? throws InvalidOperationException.
                return (uint)progressCircleAttrs.MaxValue;
            }
            set
            {
                // Zero is refused before anything is stored, so the previous maximum and the
                // displayed image stay unchanged.
                if (value == 0)
                {
                    TNLog.E("The max value is 0.");
                    throw new global::System.ArgumentOutOfRangeException("Wrong max value. It should be greater than 0!");
                }
                TNLog.I("value = " + value.ToString());
                maxValue = value;
                ValueChanged();
            }
        }

        /// <summary>
        /// The current value of progress circle.
        /// </summary>
        public uint CurrentValue
        {
            get
            {
                if (currentValue != null && currentValue.HasValue)
                {
                    return (uint)currentValue;
                }
                return (uint)progressCircleAttrs.CurrentValue;
            }
            set
            {
                // The limit is the override maximum, or else the attributes maximum. If both are
                // null the lifted comparison with null is false, so any value is accepted. The
                // check only runs here: lowering MaxValue later below CurrentValue is not
                // rejected, and ValueChanged then simply leaves the display as it was.
                if (value > (maxValue ?? progressCircleAttrs.MaxValue))
                {
                    TNLog.E("Current value is greater than the Max value. value = " + value.ToString() + ";");
                    throw new global::System.ArgumentOutOfRangeException("Wrong Current value. It shoud be less than the Max value!");
                }
                TNLog.I("value = " + value.ToString());
                currentValue = value;
                ValueChanged();
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="type">is disposing or finalizing</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated Dispose calls return here, so the children are released only once.
            if (disposed)
            {
                return;
            }

            // Only an explicit dispose detaches and disposes the child views; the implicit path
            // leaves them alone and goes straight to the base.
            if (type != DisposeTypes.Implicit)
            {
                if (imageView != null)
                {
                    Remove(imageView);
                    imageView.Dispose();
                    imageView = null;
                }

                if (textLabel != null)
                {
                    Remove(textLabel);
                    textLabel.Dispose();
                    textLabel = null;
                }
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Method that should be overrided in order to be aware that When the style is changed.
        /// Do something in this method, such as change text and background's color etc.
        /// </summary>
        /// <param name="attrs"></param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.I("update ProgressCircle");
            
            // Attribute objects of another type are ignored. For a matching one the order matters:
            // merge into progressCircleAttrs first, then push text styling to the label, then
            // recompute, so the recomputation sees the new values.
            Attributes attributes = attrs as Attributes;
            if (attributes != null)
            {
                UpdateAttributes(attributes);
                ApplyTextAttributes();
                ValueChanged();
            }
        }
        #region private functions.
        // initialize components.
        private void Initialize()
        {
            TNLog.I("initialize components");

            // The image fills the control and is centred on it, so the chosen picture scales with
            // the control's size.
            imageView = new ImageView()
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center
            };
            this.Add(imageView);

            // The label keeps its natural size and is centred on the same point as the image. It
            // is added after the image and shows only the percentage number.
            textLabel = new TextLabel()
            {
                WidthResizePolicy = ResizePolicyType.UseNaturalSize,
                HeightResizePolicy = ResizePolicyType.UseNaturalSize,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                MatchSystemLanguageDirection = true
            };
            this.Add(textLabel);
        }

        // update UI when value chanbed.
        private void ValueChanged()
        {
            TNLog.I("value changed");

            // Nothing is drawn until the image list exists and both a current and a maximum value
            // are known from either layer.
            if (imageView == null || progressCircleAttrs.ImageList == null ||
                (progressCircleAttrs.CurrentValue == null && currentValue == null) ||
                (progressCircleAttrs.MaxValue == null && maxValue == null))
            {
                return;
            }

            // -1 serves as "not found"; the check below then stops without touching the display.
            int curVal = -1;
            if (currentValue != null && currentValue.HasValue)
            {
                curVal = (int)currentValue;
            }
            else
            {
                if (progressCircleAttrs.CurrentValue != null && progressCircleAttrs.CurrentValue.HasValue)
                {
                    curVal = (int)progressCircleAttrs.CurrentValue;
                }
            }

            TNLog.I("curVal = " + curVal.ToString());
            if (curVal < 0)
            {
                return;
            }

            int maxVal = -1;
            if (maxValue != null && maxValue.HasValue)
            {
                maxVal = (int)maxValue;
            }
            else
            {
                if (progressCircleAttrs.MaxValue != null && progressCircleAttrs.MaxValue.HasValue)
                {
                    maxVal = (int)progressCircleAttrs.MaxValue;
                }
            }

            TNLog.I("maxVal = " + maxVal.ToString());
            if (maxVal <= 0)
            {
                return;
            }

            // A current value above the maximum can arise when MaxValue is lowered after
            // CurrentValue was set. The display is then left as it was rather than indexing past
            // the list.
            if (curVal > maxVal)
            {
                return;
            }

            int imageCount = progressCircleAttrs.ImageList.Count;
            TNLog.I("imageCount = " + imageCount.ToString());
            if (imageCount <= 0)
            {
                return;
            }

            // 三个数的关系：
            // 1、图片队列中图片的个数(imageCount)；
            // 2、总进度值(maxVal->maxValue)；
            // 3、阶段性进度值(curVal->currentValue)。

            #region 算法一：平分式
            // 算法：将总进度值 maxVal(maxValue)，平分到图片队列中的每一张图片，如果传入的阶段性进度值 curVal(currentValue)
            // 在其中某一个阶段性进度值区间内，则取该区间对应的图片。
            // 计算过程：假如 imageCount 为 2，maxVal(maxValue) 为 100，则一共有三个区间阶段性进度值，分别为
            // 1、curVal 为 0，此时取图片队列中序号为 0 的图片；
            // 2、curVal >= 0 且 curVal < 50(maxVal/(imageCount-1))，此时取图片队列中序号为 0 的图片；
            // 2、curVal = 50，curVal >= 50(maxVal/(imageCount-1))，此时取图片队列中序号为 1 的图片；
            // 3、curVal = 100，imageCount-1(curVal==maxVal)，此时取图片队列中序号为 1 的图片。

            int rateIndex = 0;
            // Worked example: imageCount 5 and maxVal 100 give step = 100 / 4 = 25. curVal 30
            // gives imageIndex (int)(30 / 25) = 1 and rateIndex (int)(30 + 0.5) = 30. curVal 99
            // gives index 3. Only curVal equal to maxVal reaches the last index 4, through the
            // branch below. Since curVal < maxVal in the general branch, curVal / step stays below
            // imageCount - 1, so the index remains inside the list.
            int imageIndex = 0;
            if (curVal == 0)
            {
                rateIndex = 0;
                imageIndex = 0;
            }
            else if (curVal == maxVal)
            {
                rateIndex = 100;
                imageIndex = imageCount - 1;
            }
            else
            {
                // rateIndex is the percentage rounded half up. For example, curVal 2 of maxVal 3
                // gives 66.67 + 0.5 = 67.17, which truncates to 67; curVal 1 of 3 gives 33.
                rateIndex = (int)((float)curVal / (float)maxVal * 100 + 0.5f);
                // With a single image, imageCount - 1 would be zero, so no step is computed and
                // picture 0 is used for every partial value.
                if (imageCount == 1)
                {
                    imageIndex = 0;
                }
                else
                {
                    float step = (float)maxVal / ((float)imageCount - 1);
                    imageIndex = (int)((float)curVal / step);
                }
            }

            TNLog.I("imageIndex = " + imageIndex.ToString() + ", image URL = " + progressCircleAttrs.ImageList[imageIndex]);

            imageView.SetImage(progressCircleAttrs.ImageList[imageIndex]);
            #endregion 算法一：---------------------------------

            if (textLabel != null)
            {
                bool textEnabled = false;
                // The enabled flag is resolved with the same precedence as the StateTextEnable
                // getter: override first, then attributes, else hidden.
                if (isTextEnabled != null && isTextEnabled.HasValue)
                {
                    textEnabled = (bool)isTextEnabled;
                }
                else
                {
                    if (progressCircleAttrs.StateTextEnable != null && progressCircleAttrs.StateTextEnable.HasValue)
                    {
                        textEnabled = (bool)progressCircleAttrs.StateTextEnable;
                    }
                }

                TNLog.I("textEnabled = " + textEnabled.ToString() + ", rateIndex = " + rateIndex.ToString());

                if (textEnabled)
                {
                    // The label shows the percentage, not the raw current value, so maxVal 200 and
                    // curVal 50 display 25.
                    textLabel.Text = rateIndex.ToString();
                    textLabel.Show();
                }
                else
                {
                    textLabel.Hide();
                }
            }
        }

        // update attributes from user set.
        private void UpdateAttributes(Attributes attrs)
        {
            TNLog.I("update attributes");
            if (attrs == null)
            {
                return;
            }

            if (attrs.MaxValue != null && attrs.MaxValue.HasValue)
            {
                progressCircleAttrs.MaxValue = attrs.MaxValue;
            }

            if (attrs.CurrentValue != null && attrs.CurrentValue.HasValue)
            {
                progressCircleAttrs.CurrentValue = attrs.CurrentValue;
            }
            
            // An empty incoming list leaves the previously stored images in place; only a
            // non-empty list replaces them.
            if (attrs.ImageList != null)
            {
                int count = attrs.ImageList.Count;
                TNLog.I("attrs.ImageList.Count = " + count.ToString());
                if (count > 0)
                {
                    // 清空 ImageList 中所有 item 值，注意，即使 ImageList 中已没有 item 也不能把 ImageList 置空，
                    // 否则如果再次 update ImageList 时 ImageList 会变成一个空集合且不是 null。
                    // 因此只能采用清空集合的办法。
                    progressCircleAttrs.ImageList.Clear();

                    // 把设置的 ImageList 中 item 值依次添加进集合中
                    for (int i = 0; i < count; ++i)
                    {
                        // Items are copied one by one, so later changes to the caller's list do
                        // not alter the stored images.
                        progressCircleAttrs.ImageList.Add(attrs.ImageList[i]);
                    }
                }
            }

            if (attrs.StateTextEnable != null && attrs.StateTextEnable.HasValue)
            {
                progressCircleAttrs.StateTextEnable = attrs.StateTextEnable;
            }

            // Font family, point size and colour are merged one at a time, so a partial
            // TextAttributes changes only the fields it sets.
            if (attrs.TextAttrs != null)
            {
                if (attrs.TextAttrs.FontFamily != null)
                {
                    progressCircleAttrs.TextAttrs.FontFamily = attrs.TextAttrs.FontFamily;
                }

                if (attrs.TextAttrs.PointSize != null && attrs.TextAttrs.PointSize.HasValue)
                {
                    progressCircleAttrs.TextAttrs.PointSize = attrs.TextAttrs.PointSize;
                }

                if (attrs.TextAttrs.TextColor != null)
                {
                    progressCircleAttrs.TextAttrs.TextColor = attrs.TextAttrs.TextColor;
                }
            }
        }

        // apply text properties
        private void ApplyTextAttributes()
        {
            // Copies the stored text styling onto the label. Fields still unset leave the label's
            // current values untouched. textLabel is used without a null check, so this must only
            // run after Initialize.
            TNLog.I("apply attributes");
            if (progressCircleAttrs.TextAttrs.FontFamily != null)
            {
                textLabel.FontFamily = progressCircleAttrs.TextAttrs.FontFamily;
            }

            if (progressCircleAttrs.TextAttrs.PointSize != null && progressCircleAttrs.TextAttrs.PointSize.HasValue)
            {
                textLabel.PointSize = (float)progressCircleAttrs.TextAttrs.PointSize;
            }

            if (progressCircleAttrs.TextAttrs.TextColor != null)
            {
                textLabel.TextColor = progressCircleAttrs.TextAttrs.TextColor;
            }
        }
        #endregion private functions.

        #region Attributes
        /// <summary>
        /// This class is about the progress circle component attributes.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// The state text is enable or not.
            /// </summary>
            public bool? StateTextEnable = null;

            /// <summary>
            /// The max value of progress circle.
            /// Cannot set it value to zero.
            /// </summary>
            public uint? MaxValue = null;

            /// <summary>
            /// The current value of progress circle.
            /// Cannot set it value larger than MaxValue.
            /// </summary>
            public uint? CurrentValue = null;

            /// <summary>
            /// A Image list.
            /// </summary>
            public global::System.Collections.Generic.List<string> ImageList = null;

            /// <summary>
            /// Text attributes.
            /// </summary>
            public TextAttributes TextAttrs = null;

            /// <summary>
            /// Initialize Attributes.
            /// </summary>
            public Attributes()
            {
                // Starting with an empty list and a TextAttributes object lets ProgressCircle
                // merge into them without null checks.
                TNLog.I("Attributes()");
                ImageList = new global::System.Collections.Generic.List<string>();
                TextAttrs = new TextAttributes();
            }

            /// <summary>
            /// Initialize Attributes with existed attributes.
            /// </summary>
            /// <param name="attrs"></param>
            public Attributes(Attributes attrs) : base(attrs)
            {
                TNLog.I("Attributes(attrs)");

                // This constructor does not run the parameterless one. With a null source, every
                // field keeps its declared initial null value.
                if (attrs == null)
                {
                    return;
                }

                // Nullable values are copied as they are, including null, so an unset value stays
                // unset in the copy.
                MaxValue = attrs.MaxValue;
                CurrentValue = attrs.CurrentValue;

                StateTextEnable = attrs.StateTextEnable;
                
                // The copy receives its own list. Clear or Add on the source or the clone does not
                // affect the other. A null or empty source list gives the copy no list.
                if (attrs.ImageList != null)
                {
                    int count = attrs.ImageList.Count;
                    TNLog.I("count = " + count.ToString());
                    if (count > 0)
                    {
                        if (ImageList != null)
                        {
                            ImageList.Clear();
                        }
                        else
                        {
                            ImageList = new global::System.Collections.Generic.List<string>();
                        }

                        for (int i = 0; i < count; ++i)
                        {
                            ImageList.Add(attrs.ImageList[i]);
                        }
                    }
                }

                // Text attributes come from the source's own Clone. The as cast yields null if
                // that Clone returns a different type.
                if (attrs.TextAttrs != null)
                {
                    if (TextAttrs == null)
                    {
                        TextAttrs = new TextAttributes();
                    }
                    TextAttrs = attrs.TextAttrs.Clone() as TextAttributes;
                }
            }

            /// <summary>
            /// Clone the attributes.
            /// </summary>
            /// <returns>Return a new instance.</returns>
            public override Control.Attributes Clone()
            {
                // Cloning goes through the copy constructor, so the clone has its own image list
                // rather than sharing the source's.
                TNLog.I("Clone Attributes");
                return new Attributes(this);
            }
        }
        #endregion Attributes
    }
}
