/*
 * Exposes the Banner's settings as NUI bindable properties. Each one is built from three parts: a
 * static BindableProperty registered for two-way binding, a public wrapper that goes through
 * GetValue/SetValue, and a private property that does the real work. The propertyChanged callback
 * passes every new value to the private property. Where a defaultValueCreator exists, it reads
 * that private property back, so the first GetValue mirrors live state instead of a fixed default.
 * Most private properties forward to the inner BannerView in basicBannerView and do nothing while
 * it is null; others edit named child elements found with GetElement, or drive the auto-scroll
 * timer.
 */
using FluxView = Tizen.TV.FLUX.FluxView;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Banner.
    /// </summary>
    public partial class Banner
    {
        #region Public properties
        #region FocusedItemScaleFactor
        /// <summary>
        /// Identifies the <see cref="FocusedItemScaleFactor"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty FocusedItemScaleFactorProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(FocusedItemScaleFactor), typeof(float), typeof(Banner), default(float), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // The property is registered with Banner as its declaring type, so the
                    // bindable handed to this callback is cast straight to Banner.
                    Banner view = (Banner)bindable;
                    view.privateFocusedItemScaleFactor = (float)newValue;
                }, defaultValueCreator: bindable =>
                {
                    // Because the default is read from the private property, a fresh Banner
                    // reports the inner view's current scale factor rather than 0.
                    Banner view = (Banner)bindable;
                    return view.privateFocusedItemScaleFactor;
                });
        /// <summary>
        /// Gets or sets the FocusedItemScaleFactor.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public float FocusedItemScaleFactor
        {
            get => (float)GetValue(FocusedItemScaleFactorProperty);
            set => SetValue(FocusedItemScaleFactorProperty, value);
        }
        /// <summary>
        /// Reads and writes go straight to the inner view and nothing is cached on the Banner, so a
        /// value set while basicBannerView is null is dropped and the getter reports 0.
        /// </summary>
        private float privateFocusedItemScaleFactor
        {
            get
            {
                if (this.basicBannerView != null)
                {
                    return this.basicBannerView.FocusedItemScaleFactor;
                }
                return default(float);
            }
            set
            {
                if (this.basicBannerView != null)
                {
                    this.basicBannerView.FocusedItemScaleFactor = value;
                }
            }
        }
        #endregion FocusedItemScaleFactor
        #region EnableLoopScroll

        /// <summary>
        /// Identifies the <see cref="EnableLoopScroll"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty EnableLoopScrollProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(EnableLoopScroll), typeof(bool), typeof(Banner), default(bool), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // The new flag is handed to the private property, which only stores it on the
                    // Banner.
                    Banner view = (Banner)bindable;
                    view.privateEnableLoopScroll = (bool)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    return view.privateEnableLoopScroll;
                });
        /// <summary>
        /// Gets or sets the EnableLoopScroll.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool EnableLoopScroll
        {
            get => (bool)GetValue(EnableLoopScrollProperty);
            set => SetValue(EnableLoopScrollProperty, value);
        }
        /// <summary>
        /// Unlike the neighbouring properties, this flag is kept on the Banner itself and nothing
        /// in this file passes it to basicBannerView.
        /// </summary>
        private bool privateEnableLoopScroll { get; set; }

        #endregion EnableLoopScroll
        #region FocusedItemIndex
        /// <summary>
        /// Identifies the <see cref="FocusedItemIndex"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty FocusedItemIndexProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(FocusedItemIndex), typeof(uint), typeof(Banner), default(uint), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // Every bound change reaches the private setter, which relays out, syncs
                    // pagination and may raise FocusChangedEvent.
                    Banner view = (Banner)bindable;
                    view.privateFocusedItemIndex = (uint)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    // The default comes from the inner view's current focused index, or 0 when
                    // there is no inner view.
                    return view.privateFocusedItemIndex;
                });
        /// <summary>
        /// Gets or sets the FocusedItemIndex.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public uint FocusedItemIndex
        {
            get => (uint)GetValue(FocusedItemIndexProperty);
            set => SetValue(FocusedItemIndexProperty, value);
        }
        private uint privateFocusedItemIndex
        {
            // When the inner view is null the null-conditional gives a null int?, which is
            // replaced by 0 before the cast to uint.
            get => (uint)(basicBannerView?.FocusedIndex ?? 0);
            set
            {
                // The uint is widened to long, so it is compared with the int index without
                // wrapping. When basicBannerView is null, the right side is a null long? and the
                // test is false, so that case falls to the null check below. For example, setting
                // 2 while FocusedIndex is already 2 returns here, with no relayout and no event.
                if ((long)value == basicBannerView?.FocusedIndex)
                {
                    return;
                }
                if (this.basicBannerView != null)
                {
                    // The index before the change is kept so the event fires only when the index
                    // the inner view ends up holding differs from it.
                    int prevIndex = this.basicBannerView.FocusedIndex;
                    // An unchecked uint-to-int cast wraps: for example, 4294967295 becomes -1
                    // before it reaches the inner view.
                    this.basicBannerView.FocusedIndex = (int)value;
                    // The inner view is laid out before pagination is synced, and the step is read
                    // back from the view rather than taken from the requested value.
                    this.basicBannerView.UpdateLayout();
                    Pagination pagination = GetElement("Pagination") as Pagination;
                    if (pagination != null)
                    {
                        pagination.CurrentStep = this.basicBannerView.FocusedIndex;
                    }

                    if (this.basicBannerView.FocusedIndex != prevIndex)
                    {
                        // SendFocusChangedEvent passes the inner view's new FocusedIndex to
                        // FocusChangedEvent subscribers.
                        SendFocusChangedEvent();
                    }
                }
            }
        }
        #endregion FocusedItemIndex

        #region ItemWidth
        /// <summary>
        /// Identifies the <see cref="ItemWidth"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty ItemWidthProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(ItemWidth), typeof(uint), typeof(Banner), default(uint), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateItemWidth = (uint)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    // This default reflects userDefineSize, so before any width is set it reads
                    // back -1 cast to uint.
                    return view.privateItemWidth;
                });
        /// <summary>
        /// Gets or sets the ItemWidth.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public uint ItemWidth
        {
            get => (uint)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }
        /// <summary>
        /// Backed by userDefineSize, which UpdateLayout also reads. The initial -1 reads back
        /// through the uint cast as 4294967295.
        /// </summary>
        private uint privateItemWidth
        {
            get => (uint)userDefineSize;
            set
            {
                // The width is stored even when there is no inner view, so a later UpdateLayout
                // still applies it. A positive value is converted from units to pixels there; 0
                // makes UpdateLayout fall back to the full width minus margins.
                userDefineSize = (int)value;
                if (basicBannerView != null)
                {
                    // The same width in units is also pushed to the inner view as its item width.
                    basicBannerView.BannerItemWidth = userDefineSize;
                }
            }
        }
        #endregion ItemWidth
        #region ItemGap
        /// <summary>
        /// Identifies the <see cref="ItemGap"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty ItemGapProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(ItemGap), typeof(uint), typeof(Banner), default(uint), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateItemGap = (uint)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    return view.privateItemGap;
                });
        /// <summary>
        /// Gets or sets the ItemGap.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public uint ItemGap
        {
            get => (uint)GetValue(ItemGapProperty);
            set => SetValue(ItemGapProperty, value);
        }
        /// <summary>
        /// The gap lives only on the inner view; no copy is kept on the Banner.
        /// </summary>
        private uint privateItemGap
        {
            // Like FocusedItemIndex, this gives 0 when the inner view is null.
            get => (uint)(basicBannerView?.ItemGap ?? 0);
            set
            {
                if (basicBannerView != null)
                {
                    // An unchecked cast: a uint above int.MaxValue arrives as a negative gap.
                    basicBannerView.ItemGap = (int)value;
                }
            }
        }
        #endregion ItemGap
        #region EnableAutoScroll
        /// <summary>
        /// Identifies the <see cref="EnableAutoScroll"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty EnableAutoScrollProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(EnableAutoScroll), typeof(bool), typeof(Banner), default(bool), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateEnableAutoScroll = (bool)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    return view.privateEnableAutoScroll;
                });
        /// <summary>
        /// Gets or sets the EnableAutoScroll.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool EnableAutoScroll
        {
            get => (bool)GetValue(EnableAutoScrollProperty);
            set => SetValue(EnableAutoScrollProperty, value);
        }

        /// <summary>
        /// Also read directly by SetAutoScrollTimer and OnAutoScrollTimerTick, which decide from
        /// this field whether the timer runs.
        /// </summary>
        private bool enableAutoScroll;
        private bool privateEnableAutoScroll
        {
            get
            {
                return enableAutoScroll;
            }
            set
            {
                // The timer is touched only on a real change, so setting true twice does not call
                // Start a second time.
                if (enableAutoScroll != value)
                {
                    enableAutoScroll = value;
                    this.SetAutoScrollTimer();
                }
            }
        }

        #endregion EnableAutoScroll
        #region AutoScrollTimerInterval
        /// <summary>
        /// Identifies the <see cref="AutoScrollTimerInterval"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty AutoScrollTimerIntervalProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(AutoScrollTimerInterval), typeof(uint), typeof(Banner), default(uint), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateAutoScrollTimerInterval = (uint)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    // The default reflects the stored interval, 3000 unless changed.
                    return view.privateAutoScrollTimerInterval;
                });
        /// <summary>
        /// Gets or sets the AutoScrollTimerInterval.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public uint AutoScrollTimerInterval
        {
            get => (uint)GetValue(AutoScrollTimerIntervalProperty);
            set => SetValue(AutoScrollTimerIntervalProperty, value);
        }

        /// <summary>
        /// Interval in milliseconds handed to the Timer constructor when SetAutoScrollTimer first
        /// creates the timer.
        /// </summary>
        private uint autoScrollTimerInterval = 3000;
        private uint privateAutoScrollTimerInterval
        {
            get
            {
                return autoScrollTimerInterval;
            }
            set
            {
                // The value is stored first so that a timer created later, in SetAutoScrollTimer,
                // picks it up.
                this.autoScrollTimerInterval = value;
                if (autoScrollTimer != null)
                {
                    // An existing timer takes the new interval in place, without being recreated
                    // or restarted here.
                    autoScrollTimer.Interval = autoScrollTimerInterval;
                }
                else
                {
                    // With no timer yet, SetAutoScrollTimer creates and starts one only if
                    // auto-scroll is enabled; otherwise its Stop call on a null timer does
                    // nothing.
                    this.SetAutoScrollTimer();
                }
            }
        }
        #endregion AutoScrollTimerInterval
        #region ItemAspectRatio
        /// <summary>
        /// Identifies the <see cref="ItemAspectRatio"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty ItemAspectRatioProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(ItemAspectRatio), typeof(float), typeof(Banner), default(float), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateItemAspectRatio = (float)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    return view.privateItemAspectRatio;
                });
        /// <summary>
        /// Gets or sets the ItemAspectRatio.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public float ItemAspectRatio
        {
            get => (float)GetValue(ItemAspectRatioProperty);
            set => SetValue(ItemAspectRatioProperty, value);
        }
        /// <summary>
        /// Like FocusedItemScaleFactor, this forwards to the inner view, reads 0 without one, and
        /// drops values set before it exists.
        /// </summary>
        private float privateItemAspectRatio
        {
            get
            {
                if (basicBannerView != null)
                {
                    return basicBannerView.ItemAspectRatio;
                }
                return default(float);
            }
            set
            {
                if (this.basicBannerView != null)
                {
                    this.basicBannerView.ItemAspectRatio = value;
                }
            }
        }
        #endregion ItemAspectRatio
        #region EnableGeneralHighlightScaleAnimation
        /// <summary>
        /// Identifies the <see cref="EnableGeneralHighlightScaleAnimation"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty EnableGeneralHighlightScaleAnimationProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(EnableGeneralHighlightScaleAnimation), typeof(bool), typeof(Banner), default(bool), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateEnableGeneralHighlightScaleAnimation = (bool)newValue;
                }, defaultValueCreator: bindable =>
                {
                    Banner view = (Banner)bindable;
                    return view.privateEnableGeneralHighlightScaleAnimation;
                });
        /// <summary>
        /// Gets or sets the EnableGeneralHighlightScaleAnimation.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool EnableGeneralHighlightScaleAnimation
        {
            get => (bool)GetValue(EnableGeneralHighlightScaleAnimationProperty);
            set => SetValue(EnableGeneralHighlightScaleAnimationProperty, value);
        }

        /// <summary>
        /// Stored on the Banner only, like privateEnableLoopScroll.
        /// </summary>
        private bool privateEnableGeneralHighlightScaleAnimation { get; set; }

        #endregion EnableGeneralHighlightScaleAnimation
        #region BannerItemList
        /// <summary>
        /// Identifies the <see cref="BannerItemList"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty BannerItemListProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(BannerItemList), typeof(List<ComponentBase>), typeof(Banner), default(List<ComponentBase>), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // There is no defaultValueCreator and no getter, so this property is
                    // write-only from outside.
                    Banner view = (Banner)bindable;
                    view.privateBannerItemList = (List<ComponentBase>)newValue;
                }, defaultValueCreator: null);
        /// <summary>
        /// Gets or sets the BannerItemList.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public List<ComponentBase> BannerItemList
        {
            set => SetValue(BannerItemListProperty, value);
        }
        private List<ComponentBase> privateBannerItemList
        {
            set
            {
                // A null list is ignored and the current items stay.
                if (value == null)
                {
                    return;
                }

                // Items are appended through AddItem rather than replacing the current set, so
                // assigning a second list adds to the first. AddItem returns early for every item
                // while there is no inner view.
                foreach (var item in value)
                {
                    AddItem(item);
                }

            }
        }
        #endregion BannerItemList
        #region ADText
        /// <summary>
        /// Identifies the <see cref="ADText"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty ADTextProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(ADText), typeof(string), typeof(Banner), default(string), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    // There is no getter, so the text can be set but not read back through this
                    // property.
                    view.privateADText = (string)newValue;
                }, defaultValueCreator: null);
        /// <summary>
        /// Gets or sets the ADText.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string ADText
        {
            set => SetValue(ADTextProperty, value);
        }
        private string privateADText
        {
            set
            {
                // The ADText element is looked up by name on each set; when the preset has none,
                // the value is discarded. UpdateLayout later hides the ad layout when this text is
                // null or only whitespace.
                TextBox textBox = GetElement("ADText") as TextBox;
                if (textBox != null)
                {
                    textBox.Text = value;
                }
            }
        }
        #endregion ADText

        #region RootLayoutItemGap
        /// <summary>
        /// Identifies the <see cref="RootLayoutItemGap"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty RootLayoutItemGapProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(RootLayoutItemGap), typeof(int), typeof(Banner), default(int), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateRootLayoutItemGap = (int)newValue;
                }, defaultValueCreator: null);
        /// <summary>
        /// Gets or sets the RootLayoutItemGap.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int RootLayoutItemGap
        {
            set => SetValue(RootLayoutItemGapProperty, value);
        }
        private int privateRootLayoutItemGap
        {
            set
            {
                // This writes the gap into the root layout's parameters. GetHeightByWidth reads it
                // back and counts it twice, once above and once below the ad layout.
                Layout rootLayout = GetElement("RootLayout") as Layout;
                if (rootLayout != null)
                {
                    rootLayout.LayoutParam.ItemGap = value;
                }
            }
        }
        #endregion RootLayoutItemGap

        #region ADTextPropertyMap
        /// <summary>
        /// Identifies the <see cref="ADTextPropertyMap"/> bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly Tizen.NUI.Binding.BindableProperty ADTextPropertyMapProperty =
            Tizen.NUI.Binding.BindableProperty.Create(
                nameof(ADTextPropertyMap), typeof(Dictionary<string, object>), typeof(Banner), default(Dictionary<string, object>), Tizen.NUI.Binding.BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    Banner view = (Banner)bindable;
                    view.privateADTextPropertyMap = (Dictionary<string, object>)newValue;
                }, defaultValueCreator: null);
        /// <summary>
        /// Gets or sets the ADTextPropertyMap.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Dictionary<string, object> ADTextPropertyMap
        {
            set => SetValue(ADTextPropertyMapProperty, value);
        }
        private Dictionary<string, object> privateADTextPropertyMap
        {
            set
            {
                // A null map is ignored.
                if (value == null)
                {
                    return;
                }
                TextBox textBox = GetElement("ADText") as TextBox;
                if (textBox != null)
                {
                    // The keys are copied into a new list because removing entries from a
                    // Dictionary while enumerating its Keys throws InvalidOperationException.
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            // Keys the TextBox refuses are removed from the caller's own
                            // dictionary, so the map passed in is changed. This happens only when
                            // an ADText element exists.
                            value.Remove(key);
                        }
                    }
                    // Only the keys that passed CanBeChanged are applied to the TextBox.
                    textBox.SetProperty(value);
                }
            }
        }
        #endregion ADTextPropertyMap
        #endregion Public properties
    }
}
