using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The pagination control allows to display a number of pages and the current page by indicator.
    /// </summary>
    /// <since_tizen> 7 </since_tizen>
    public class Pagination : Control
    {
        private string[] focusOutImageArray;
        private string[] focusInImageArray;

        private static Pagination CreateInstance()
        {
            return new Pagination();
        }

        static Pagination()
        {
        }

        private bool attrsApplied = false;
        Tizen.NUI.BaseComponents.View indicatorContainer = null;

        int indicatorCount = 0;
        int focusedIndicatorIndex = -1;

        FrameAnimation indicatorFocusOutAni = null;
        FrameAnimation indicatorFocusInAni = null;
        ImageView indicatorFocusOut = null;
        ImageView indicatorFocusIn = null;

        List<ImageView> indicatorList = new List<ImageView>();

        float indicatorWidth = 0;
        float indicatorHeight = 0;
        float indicatorGap = 0;
#if TV_NUI_DEBUG
        /// <summary>
        /// Construct a pagination.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <example>
        /// The following example shows how to create a pagination component.
        /// <code>
        /// using Tizen.NUI;
        /// using Tizen.NUI.BaseComponents;
        /// using Tizen.TV.NUI;
        ///
        /// /// create a pagination control instance
        /// Pagination pagination = new Pagination();
        /// </code>
        /// </example>
#endif

        public Pagination()
        {
            Initialize();
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// Construct a pagination instance with parameter attrs.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <param name="attrs"> Attributes class instance for pagination </param>
#endif

        public Pagination(Attributes attrs = null) : base(attrs, "Pagination")
        {
            Initialize();
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// Construct a pagination instance with parameter style.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <param name="style"> Style string for pagination </param>
        /// <example>
        /// The following example shows how to create a pagination component with two pages.
        /// <code>
        /// using Tizen.NUI;
        /// using Tizen.NUI.BaseComponents;
        /// using Tizen.TV.NUI;
        ///
        /// // Create a pagination
        /// Pagination pagination = new Pagination() {
        ///     Size2D = new Size2D(350, 40),
        ///     ParentOrigin = ParentOrigin.BottomCenter,
        ///     PivotPoint = PivotPoint.BottomCenter,
        /// };
        ///
        /// // Number of pages: 2
        /// pagination.IndicatorCount = 2;
        ///
        /// // Set the focused index to 1
        /// pagination.FocusedIndicatorIndex = 1;
        /// </code>
        /// </example>
#endif

        public Pagination(string style) : base(style, "Pagination")
        {
            Initialize();
            EnlargeEnable = false;
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// Gets or sets the number of indicator.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <exception cref="ArgumentException"> An error [if the value of IndicatorCount is negative]. </exception>
#endif

        public int IndicatorCount
        {
            set
            {
                TNLog.I($"[{Name}] Set IndicatorCount from {indicatorCount} to {value}");
                if (value < 0)
                {
                    throw new ArgumentException($"The number of pages should not be negative!");
                }
                if (indicatorCount == value)
                {
                    return;
                }
                if (indicatorCount < value)
                {
                    if (attrsApplied)
                    {
                        for (int i = indicatorCount; i < value; i++)
                        {
                            Attributes attrs = this.attrs as Attributes;
                            if (attrs != null)
                            {
                                CreateIndicator(attrs);
                            }
                        }
                    }
                }
                else
                {
                    if (focusedIndicatorIndex >= value)
                    {
                        if (value > 0)
                        {
                            FocusedIndicatorIndex = 0;
                        }
                        else
                        {
                            focusedIndicatorIndex = -1;
                        }
                    }
                    if (attrsApplied)
                    {
                        for (int i = value; i < indicatorCount; i++)
                        {
                            indicatorContainer.Remove(indicatorList.ElementAt(i));
                            indicatorList.ElementAt(i).Dispose();
                        }
                        indicatorList.RemoveRange(value, indicatorCount - value);
                        if (indicatorList.Count >= 1)
                        {
                            indicatorContainer.SizeWidth = (indicatorWidth + indicatorGap) * indicatorList.Count - indicatorGap;
                        }
                        else
                        {
                            indicatorContainer.SizeWidth = 0;
                        }
                        indicatorContainer.PositionX = (int)((SizeWidth - indicatorContainer.SizeWidth) / 2.0f);
                    }
                }
                indicatorCount = value;
            }
            get
            {
                return indicatorCount;
            }
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// Gets or sets the focused indicator index.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <exception cref="IndexOutOfRangeException"> An error occurs when setting the index outside of the range of indicator count. </exception>
#endif

        public int FocusedIndicatorIndex
        {
            set
            {
                TNLog.I($"[{Name}] Set focused indicator index from {focusedIndicatorIndex} to {value}");
                if (IndicatorCount == 0)
                {
                    return;
                }
                if (value < 0 || value >= indicatorCount)
                {
                    throw new IndexOutOfRangeException(string.Format("Focused indicator index is out of range! index {0} of count {1}", value, indicatorCount));
                }
                if (focusedIndicatorIndex == value)
                {
                    return;
                }
                if (attrsApplied)
                {
                    if (focusedIndicatorIndex != -1)
                    {
                        FrameAnimation temp = indicatorFocusOutAni;
                        indicatorFocusOutAni = indicatorFocusInAni;
                        indicatorFocusInAni = temp;
                        ImageView temp2 = indicatorFocusOut;
                        indicatorFocusOut = indicatorFocusIn;
                        indicatorFocusOut.Name = "FocusOutIndicator";
                        indicatorFocusIn = temp2;
                        indicatorFocusIn.Name = "FocusInIndicator";
                        if (indicatorFocusOutAni != null)
                        {
                            indicatorFocusOutAni.Stop();
                            indicatorFocusOutAni.ImageArray = focusOutImageArray;
                            indicatorFocusOutAni.Play();
                        }
                    }
                    indicatorList.ElementAt(value).Add(indicatorFocusIn);
                    if (indicatorFocusInAni != null)
                    {
                        indicatorFocusInAni.Stop();
                        indicatorFocusInAni.ImageArray = focusInImageArray;
                        indicatorFocusInAni.Play();
                    }
                }
                focusedIndicatorIndex = value;
            }
            get
            {
                return focusedIndicatorIndex;
            }
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// Get or set the Opacity of indicator when indicator is focused.
        /// This is helpful when you need fading-in/out effect when set animation index.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
#endif
        public float FocusedIndicatorOpacity
        {
            get
            {
                return indicatorFocusIn.Opacity;
            }
            set
            {
                TNLog.I($"[{Name}] Set FocusedIndicatorOpacity to {value}");
                indicatorFocusIn.Opacity = value;
            }
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// For handling OnUpdate event.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <param name="attrs"> Attributes class instance for view </param>
#endif

        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.D($"[{Name}] Width: {SizeWidth} Height: {SizeHeight}");
            if (this.attrs == null)
            {
                this.attrs = attrs;
                ApplyAttributes(attrs as Attributes);
            }
            else
            {
                if (this.attrs is Attributes lastAttrs && attrs is Attributes newAttrs)
                {
                    if (newAttrs.IndicatorNormalBG != null)
                    {
                        if (newAttrs.IndicatorNormalBG != lastAttrs.IndicatorNormalBG)
                        {
                            foreach (ImageView indicator in indicatorList)
                            {
                                indicator.ResourceUrl = newAttrs.IndicatorNormalBG;
                            }
                            lastAttrs.IndicatorNormalBG = newAttrs.IndicatorNormalBG;
                        }
                    }

                    bool changePosition = false;

                    if (!ReferenceEquals(newAttrs.IndicatorSize, null))
                    {
                        if (!ReferenceEquals(newAttrs.IndicatorSize, lastAttrs.IndicatorSize))
                        {
                            changePosition = true;
                            for (int i = 0; i < indicatorList.Count; i++)
                            {
                                ImageView indicator = indicatorList.ElementAt(i);
                                indicator.Size = newAttrs.IndicatorSize;
                            }
                            lastAttrs.IndicatorSize = newAttrs.IndicatorSize;
                            indicatorWidth = newAttrs.IndicatorSize.Width;
                            indicatorHeight = newAttrs.IndicatorSize.Height;
                        }
                    }
                    if (newAttrs.IndicatorGap != null)
                    {
                        if (newAttrs.IndicatorGap != lastAttrs.IndicatorGap)
                        {
                            changePosition = true;
                            lastAttrs.IndicatorGap = newAttrs.IndicatorGap;
                            indicatorGap = (float)newAttrs.IndicatorGap;
                        }
                    }
                    if (changePosition)
                    {
                        for (int i = 0; i < indicatorList.Count; i++)
                        {
                            ImageView indicator = indicatorList.ElementAt(i);
                            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
                            {
                                indicator.Position = new Position(-((indicatorWidth + indicatorGap) * i), 0, 0);
                            }
                            else
                            {
                                indicator.Position = new Position((indicatorWidth + indicatorGap) * i, 0, 0);
                            }
                        }
                    }

                    if (newAttrs.IndicatorFocusOutImages != null)
                    {
                        focusOutImageArray = newAttrs.IndicatorFocusOutImages;
                        indicatorFocusOutAni.Detach();
                        indicatorFocusOutAni.ImageArray = focusOutImageArray;
                        indicatorFocusOutAni.Attach(indicatorFocusOut);
                        lastAttrs.IndicatorFocusOutImages = newAttrs.IndicatorFocusOutImages;
                    }
                    if (newAttrs.IndicatorFocusInImages != null)
                    {
                        focusInImageArray = newAttrs.IndicatorFocusInImages;
                        indicatorFocusInAni.Detach();
                        indicatorFocusInAni.ImageArray = focusInImageArray;
                        indicatorFocusInAni.Attach(indicatorFocusIn);
                        lastAttrs.IndicatorFocusInImages = newAttrs.IndicatorFocusInImages;
                    }
                    if (newAttrs.IndicatorFocusOutFPS != null)
                    {
                        indicatorFocusOutAni.FPS = (int)newAttrs.IndicatorFocusOutFPS;
                        lastAttrs.IndicatorFocusOutFPS = newAttrs.IndicatorFocusOutFPS;
                    }
                    if (newAttrs.IndicatorFocusInFPS != null)
                    {
                        indicatorFocusInAni.FPS = (int)newAttrs.IndicatorFocusInFPS;
                        lastAttrs.IndicatorFocusInFPS = newAttrs.IndicatorFocusInFPS;
                    }
                }
            }
        }

        private void Initialize()
        {
            indicatorContainer = new Tizen.NUI.BaseComponents.View
            {
                Name = "IndicatorContainer",
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.CenterLeft,
                PivotPoint = Tizen.NUI.PivotPoint.CenterLeft
            };
            this.Add(indicatorContainer);

            indicatorFocusIn = new ImageView
            {
                Name = "FocusInIndicator",
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
            };
            indicatorFocusInAni = new FrameAnimation { Looping = false };
            indicatorFocusInAni.Attach(indicatorFocusIn);

            indicatorFocusOut = new ImageView
            {
                Name = "FocusOutIndicator",
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
            };
            indicatorFocusOutAni = new FrameAnimation { Looping = false };
            indicatorFocusOutAni.Attach(indicatorFocusOut);

            this.UIDirectionChangedEvent += OnUIDirectionChagned;
        }

        private void ApplyAttributes(Attributes attrs)
        {
            if (attrs == null)
            {
                return;
            }
            focusInImageArray = attrs.IndicatorFocusInImages;
            indicatorFocusInAni.ImageArray = focusInImageArray;
            indicatorFocusInAni.FPS = attrs.IndicatorFocusInFPS ?? 60;
            focusOutImageArray = attrs.IndicatorFocusOutImages;
            indicatorFocusOutAni.ImageArray = focusOutImageArray;
            indicatorFocusOutAni.FPS = attrs.IndicatorFocusOutFPS ?? 60;
            if (!ReferenceEquals(attrs.IndicatorSize, null))
            {
                indicatorWidth = attrs.IndicatorSize.Width;
                indicatorHeight = attrs.IndicatorSize.Height;
            }
            if (attrs.IndicatorGap != null)
            {
                indicatorGap = (float)attrs.IndicatorGap;
            }
            indicatorContainer.SizeHeight = indicatorHeight;
            for (int i = 0; i < indicatorCount; i++)
            {
                CreateIndicator(attrs);
            }
            if (focusedIndicatorIndex != -1)
            {
                indicatorList.ElementAt(focusedIndicatorIndex).Add(indicatorFocusIn);
                indicatorFocusInAni.Play();
            }
            attrsApplied = true;
        }

        private void CreateIndicator(Attributes attrs)
        {
            ImageView indicator = new ImageView
            {
                Name = "Indicator",
                ResourceUrl = attrs.IndicatorNormalBG,
                Size = attrs.IndicatorSize,
                PositionUsesPivotPoint = true
            };
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                indicator.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                indicator.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                indicator.Position = new Position(-((indicatorWidth + indicatorGap) * indicatorList.Count), 0, 0);
            }
            else
            {
                indicator.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                indicator.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                indicator.Position = new Position((indicatorWidth + indicatorGap) * indicatorList.Count, 0, 0);
            }
            indicatorList.Add(indicator);
            indicatorContainer.Add(indicator);
            if (indicatorList.Count >= 1)
            {
                indicatorContainer.SizeWidth = (indicatorWidth + indicatorGap) * indicatorList.Count - indicatorGap;
            }
            else
            {
                indicatorContainer.SizeWidth = 0;
            }
            indicatorContainer.PositionX = (int)((SizeWidth - indicatorContainer.SizeWidth) / 2.0f);
        }

        private void OnUIDirectionChagned(object sender, DirectionChangedEventArgs e)
        {
            TNLog.D($"[{Name}] e.ParentUIDirection: {e.ParentUIDirection} e.OwnUIDirection: {e.OwnUIDirection}");

            if (attrs == null)
            {
                return;
            }

            for (int i = 0; i < indicatorList.Count; i++)
            {
                ImageView indicator = indicatorList.ElementAt(i);
                if (e.ParentUIDirection == UIDirection.RTL)
                {
                    indicator.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                    indicator.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                    indicator.Position = new Position(-((indicatorWidth + indicatorGap) * i), 0, 0);
                }
                else if (e.ParentUIDirection == UIDirection.LTR)
                {
                    indicator.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                    indicator.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                    indicator.Position = new Position((indicatorWidth + indicatorGap) * i, 0, 0);
                }
            }
        }

#if TV_NUI_DEBUG
        /// <summary>
        /// Pagination attributes
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
#endif
        public new class Attributes : Control.Attributes
        {
            /// <summary>
            /// Indicator size
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public Size IndicatorSize;

            /// <summary>
            /// Gap between two adjacent indicators.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            public float? IndicatorGap = null;

            /// <summary>
            /// Indicator normal background
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public string IndicatorNormalBG;

            /// <summary>
            /// A set of indicator focus out image.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public string[] IndicatorFocusOutImages;

            /// <summary>
            /// A set of indicator focus in image.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public string[] IndicatorFocusInImages;

            /// <summary>
            /// FPS for indicator focusing out animation
            /// If not setted, the default value is 60.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int? IndicatorFocusOutFPS = null;

            /// <summary>
            /// FPS for indicator focusing in animation.
            /// If not setted, the default value is 60.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int? IndicatorFocusInFPS = null;

#if TV_NUI_DEBUG
            /// <summary>
            /// Initialize instance of Attributes class;
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
#endif
            public Attributes()
            {
            }

#if TV_NUI_DEBUG
            /// <summary>
            /// A copy constructor of Attributes.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            /// <param name="attrs"> Attributes class instance for copy </param>
#endif
            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (!ReferenceEquals(attrs.IndicatorSize, null))
                {
                    this.IndicatorSize = new Size(attrs.IndicatorSize.Width, attrs.IndicatorSize.Height, attrs.IndicatorSize.Depth);
                }
                this.IndicatorGap = attrs.IndicatorGap;
                this.IndicatorNormalBG = attrs.IndicatorNormalBG;
                if (attrs.IndicatorFocusOutImages != null)
                {
                    this.IndicatorFocusOutImages = (string[])attrs.IndicatorFocusOutImages.Clone();
                }
                if (attrs.IndicatorFocusInImages != null)
                {
                    this.IndicatorFocusInImages = (string[])attrs.IndicatorFocusInImages.Clone();
                }
                this.IndicatorFocusOutFPS = attrs.IndicatorFocusOutFPS;
                this.IndicatorFocusInFPS = attrs.IndicatorFocusInFPS;
            }

            /// <summary>
            /// Clone the attributes.
            /// Because the attributes of pagination are not shared between multiple instances,
            /// the parent's attributes cloned will be used by child.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            /// <returns>Cloned object of attributes of the pagination class</returns>
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
