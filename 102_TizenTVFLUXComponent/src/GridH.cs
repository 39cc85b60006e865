using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is a horizontal grid.<br />
    /// Fixed size of grid speical is 1 column.
    /// </summary>
    public class GridH : ListBase
    {
        /// <summary>
        /// Create Grid's constructor, preset can select a style
        /// </summary>
        /// <param name="preset">preset style's path</param>
        public GridH(string preset = "P_GridH_01") : base(preset)
        {
            // Passes -1 as the span count when none is given. The item-size constructor passes the
            // same value.
            Initialize(-1);
        }

        /// <summary>
        /// Create Grid's constructor,
        /// Can specify spanCount, preset can select a style
        /// </summary>
        /// <param name="preset">preset style's path</param>
        /// <param name="spanCount">specify the number of spang</param>
        public GridH(string preset, int spanCount) : base(preset)
        {
            // The span count goes to the layout manager unchecked. Zero or negative values are
            // passed through as given.
            Initialize(spanCount);
        }

        /// <summary>
        /// Create Grid's constructor,
        /// Can specify the itemSize in UnitSize , preset can select a style
        /// </summary>
        /// <param name="preset">preset style's path</param>
        /// <param name="itemSize">specify the item size.</param>
        public GridH(string preset, UnitSize itemSize) : base(preset)
        {
            // Runs only after base(preset) has finished, so the base constructor never sees this
            // item size. It is set before Initialize creates the layout manager.
            this.itemSize = itemSize;
            Initialize(-1);
        }

        /// <summary>
        /// Do set UpdateLayout about itemSize and Grid's layout
        /// </summary>
        public override void UpdateLayout()
        {
            // Only forwards to the base layout pass.
            base.UpdateLayout();
        }

#pragma warning disable API0200 // API is binding-only
        /// <summary>
        /// Get the number of spang
        /// </summary>
        public int SpanCount => listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().SpanCount : 0;

        /// <summary>
        /// Define the motion type when the subtitle is appear.
        /// <br /> "OneTime" : For 0.2 seconds, it appears stopped and appears alpha.
        /// <br /> "StayTime" : It appears alpha for 3 seconds and then it move like a PRESET_STANDARD_MOTION_SWAY_J.
        /// </summary>
        public string SubtitleMotionType
        {
            // Before any set, GetValue falls back to defaultValueCreator, which reads the live
            // value from the inner list.
            get { return (string)GetValue(SubtitleMotionTypeProperty); }
            set { SetValue(SubtitleMotionTypeProperty, value); }
        }

        /// <summary>
        /// Set/Get enables selecting item. If use this one, every list item looks like selected despite of item's focus.
        /// </summary>
        public bool StateSelectEnabled
        {
            get { return (bool)GetValue(StateSelectEnabledProperty); }
            set { SetValue(StateSelectEnabledProperty, value); }
        }

        /// <summary>
        /// A bindable property to define the motion type when the subtitle is appear.
        /// internal
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubtitleMotionTypeProperty =
            BindableProperty.Create("SubtitleMotionType", typeof(string), typeof(GridH), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as GridH).privateSubtitleMotionType = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // The default is read from the inner list, not stored, so an unset property
                // reports what the list holds now. It is null when there is no list.
                return (bindable as GridH).privateSubtitleMotionType;
            });

        /// <summary>
        /// A bindable property to define enables selecting item.
        /// internal
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateSelectEnabledProperty =
            BindableProperty.Create("StateSelectEnabled", typeof(bool), typeof(GridH), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as GridH).privateStateSelectEnabled = (bool)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // The default mirrors the inner list. It is false when there is no list.
                return (bindable as GridH).privateStateSelectEnabled;
            });

#pragma warning disable CA1512 // Use ArgumentOutOfRangeException throw helper
        /// <summary>
        /// Private setter/getter to SubtitleMotionType properties.
        /// Use this property indirectly by using SubtitleMotionType property,
        /// or binding SubtitleMotionTypeProperty.
        /// </summary>
        private string privateSubtitleMotionType
        {
            get
            {
                // Null when the preset has no list.
                return listBasePreset.List?.SubtitleMotionType;
            }
            set
            {
                // Without a list the value is dropped, and a later get returns null rather than
                // what was set.
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.SubtitleMotionType = value;
                }
            }
        }

        /// <summary>
        /// Private setter/getter to StateSelectEnabled properties.
        /// Use this property indirectly by using StateSelectEnabled property,
        /// or binding StateSelectEnabledProperty.
        /// </summary>
        private bool privateStateSelectEnabled
        {
            get
            {
                // False when there is no list, which matches the bindable default.
                return listBasePreset.List != null ? listBasePreset.List.StateSelectEnabled : false;
            }
            set
            {
                // Dropped when there is no list. A later get then returns false.
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.StateSelectEnabled = value;
                }
            }
        }
#pragma warning restore CA1512 // Use ArgumentOutOfRangeException throw helper

        /// <summary>
        /// If set true, Clipping width to view's area
        /// </summary>
        [Obsolete("ExpandClippingWidthToUIArea is deprecated, please use ClippingArea ExpandingClippingArea for that.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ExpandClippingWidthToUIArea
        {
            get
            {
                // Only stores the flag. Nothing in this class reads it.
                return expandClippingWidthToUIArea;
            }
            set
            {
                expandClippingWidthToUIArea = value;
            }
        }

        /// <summary>
        /// If use ClippingWidthToUIArea, this is offset's value
        /// </summary>
        [Obsolete("ClippingOffset is deprecated, please use ClippingArea ExpandingClippingArea for that.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Extents ClippingOffset
        {
            get
            {
                return clippingPixelOffset;
            }
            set
            {
                // Stored as given, null included. Nothing in this class reads it.
                clippingPixelOffset = value;
            }
        }

        /// <summary>
        /// Set scale factor of push-backed item when item's focused.
        /// </summary>
        [Obsolete("PushBackScaleFactor is deprecated, From now, you don't need to set, We will calculate automatically")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float PushBackScaleFactor
        {
            get
            {
                // Returns 1.2 when no layout manager exists, so a read always yields a factor.
                return listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().PushBackScaleFactor : 1.2f;
            }
            set
            {
                // The value only reaches a GridLayoutManager. With no list or another manager
                // type, the set is ignored and a later get does not reflect it.
                if ((listBasePreset.List?.GetLayoutManager() as GridLayoutManager) is GridLayoutManager layoutManager)
                {
                    layoutManager.PushBackScaleFactor = value;
                }
            }
        }
#pragma warning restore API0200 // API is binding-only


#pragma warning disable CA1709 // Identifiers should be cased correctly
        /// <summary>
        /// Initial constructor, this is use for initailize UI resources.
        /// </summary>
        private void Initialize(int spanCount)
        {
            // Turns off clipping on the grid view itself. GridV leaves its own ClippingMode
            // untouched.
            ClippingMode = ClippingModeType.Disabled;

            // Without a list no layout manager is made. SpanCount then reads 0 and
            // PushBackScaleFactor reads 1.2.
            if (listBasePreset.List != null)
            {
                // HORIZONTAL is what makes this the horizontal grid. GridV builds the same manager
                // with VERTICAL.
                GridLayoutManager layoutManager = new GridLayoutManager(spanCount, LinearLayoutManagerinternal.HORIZONTAL);
                listBasePreset.List.SetLayoutManager(layoutManager);
            }
        }
#pragma warning restore CA1709 // Identifiers should be cased correctly
    }
}
