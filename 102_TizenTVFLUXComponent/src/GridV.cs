using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is vertical grid.<br />
    /// Fixed size of grid special is 1 row.
    /// </summary>
    public class GridV : ListBase
    {
        /// <summary>
        /// Creates a new instance of a GridV.
        /// </summary>
        /// <param name="preset">preset style's path</param>
        public GridV(string preset = "P_GridV_01") : base(preset)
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
        public GridV(string preset, int spanCount) : base(preset)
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
        public GridV(string preset, UnitSize itemSize) : base(preset)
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
        /// Define the push back direction of GridV.
        /// <br /> "Horizontal" : Push back horizontally.
        /// <br /> "Vertical" : Push back vertically.<br />
        /// Push backs happen when the item focused.<br />Not supports "vertical" to "Horizontal" or "Horizontal" to "vertical" when change dynamically.
        /// </summary>
        public string PushBackDirection
        {
            // An unset value is read from the layout manager, so the result is always "Horizontal"
            // or "Vertical" until a value is set.
            get { return (string)GetValue(PushBackDirectionProperty); }
            set { SetValue(PushBackDirectionProperty, value); }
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
            BindableProperty.Create("SubtitleMotionType", typeof(string), typeof(GridV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as GridV).privateSubtitleMotionType = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // The default is read from the inner list, not stored. It is null when there is no
                // list.
                return (bindable as GridV).privateSubtitleMotionType;
            });

        /// <summary>
        /// A bindable property to define the push back direction of GridV.
        /// merged-internal
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PushBackDirectionProperty =
            BindableProperty.Create("PushBackDirection", typeof(string), typeof(GridV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as GridV).privatePushBackDirection = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // The default comes from the layout manager's flag, so an unset property reports
                // the current push back direction.
                return (bindable as GridV).privatePushBackDirection;
            });

        /// <summary>
        /// A bindable property to define enables selecting item.
        /// internal
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateSelectEnabledProperty =
            BindableProperty.Create("StateSelectEnabled", typeof(bool), typeof(GridV), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as GridV).privateStateSelectEnabled = (bool)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // The default mirrors the inner list. It is false when there is no list.
                return (bindable as GridV).privateStateSelectEnabled;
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
        /// Private setter/getter to PushBackDirection properties.
        /// Use this property indirectly by using PushBackDirection property,
        /// or binding PushBackDirectionProperty.
        /// </summary>
        private string privatePushBackDirection
        {
            get
            {
                // Reported as "Vertical" whenever there is no GridLayoutManager, even if
                // "Horizontal" was set before.
                string value = "Vertical";
                if ((listBasePreset.List?.GetLayoutManager() as GridLayoutManager) is GridLayoutManager layoutManager)
                {
                    value = layoutManager.GridVPushBackHorizontally ? "Horizontal" : "Vertical";
                }
                return value;
            }
            set
            {
                // With no list or a manager of another type the set is ignored.
                if ((listBasePreset.List?.GetLayoutManager() as GridLayoutManager) is GridLayoutManager layoutManager)
                {
                    // The match is exact and case-sensitive. Only "Horizontal" turns horizontal
                    // push back on. Any other string, "horizontal" and null included, selects
                    // vertical.
                    layoutManager.GridVPushBackHorizontally = value == "Horizontal";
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
        /// If set true, Clipping is on.
        /// </summary>
        [Obsolete("ClippingEnabled is deprecated, please use ExpandingClippingArea for that.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ClippingEnabled
        {
            get
            {
                // Reads true only for ClipToBoundingBox. Any other clipping mode on the root, or
                // no root at all, reads false.
                return listBasePreset.ClipRoot != null ? listBasePreset.ClipRoot.ClippingMode == ClippingModeType.ClipToBoundingBox : false;
            }
            set
            {
                // With no clip root the set is ignored and the getter stays false.
                if (listBasePreset.ClipRoot != null)
                {
                    // Setting false writes Disabled, not whatever mode the root had before
                    // clipping was turned on.
                    listBasePreset.ClipRoot.ClippingMode = value ? ClippingModeType.ClipToBoundingBox : ClippingModeType.Disabled;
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
            // Without a list no layout manager is made. SpanCount then reads 0 and
            // PushBackDirection reads "Vertical".
            if (listBasePreset.List != null)
            {
                // VERTICAL is what makes this the vertical grid. GridH builds the same manager
                // with HORIZONTAL.
                GridLayoutManager layoutManager = new GridLayoutManager(spanCount, LinearLayoutManagerinternal.VERTICAL);
                listBasePreset.List.SetLayoutManager(layoutManager);
            }
        }
#pragma warning restore CA1709 // Identifiers should be cased correctly
    }
}
