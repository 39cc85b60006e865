using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Component for displaying ListV
    /// <br><b>Binding Support: Supported</b></br>
    /// <br><b>Multi-Selection Support: Supported</b></br>
    /// <br><b>Screen Reader Support: Not Supported</b></br>
    /// </summary>
    /// <since_tizen> 8 </since_tizen>
    public class ListV : ListBase
    {
        /// <summary>
        /// ListV constructor
        /// </summary>
        /// <param name="preset">
        /// Preset id used to find from preset scheme.\n
        /// If preset is not founded in the scheme, the preset id will be rolled back to default like "P_ListH_00"
        /// </param>
        /// <since_tizen> 10 </since_tizen>
        /// <seealso cref="ListBase(string)"/>
        public ListV(string preset = "P_ListV_01") : base(preset)
        {
            // This runs after the base constructor has built the preset, because Initialize reads
            // listBasePreset.List.
            Initialize();
        }

        #region Override.
        /// <summary>
        /// Update control layout's and contents' size.
        /// </summary>
        /// <remarks>
        /// If you make your own control, Implement your layout and contents' size update code here.
        /// </remarks>
        /// <since_tizen> 10 </since_tizen>
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            // Do control layout update logic in here.
            // Otherwise, The logic will not apply correctly.
        }
        #endregion Override

        #region methods
        /// <summary>
        /// Sets the editable range of the specified group.
        /// </summary>
        /// <param name="groupIndex">The index of the group.</param>
        /// <param name="itemIndex1">The index of the first item in the editable range.</param>
        /// <param name="itemIndex2">The index of the last item in the editable range.</param>
        /// <since_tizen> 12 </since_tizen>
        public void SetEditableRange(int groupIndex, int itemIndex1, int itemIndex2)
        {
            // Does nothing when the preset has no list. Index validation is left to the list.
            listBasePreset.List?.SetEditableRange(groupIndex, itemIndex1, itemIndex2);
        }

        /// <summary>
        /// Sets custom Edit Arrows with instances of user created views.
        /// </summary>
        /// <param name="editArrowUp">The UP edit arrows view instance.</param>
        /// <param name="editArrowDown">The DOWN edit arrows view instance.</param>
        /// <remarks>
        /// The above Edit Arrows will be used when Edit Mode is enabled.
        /// The focus moves between Edit Arrows when navigationMode is Spatial.
        /// </remarks>
        /// <since_tizen> 12 </since_tizen>
        public void SetEditArrow(Component editArrowUp, Component editArrowDown)
        {
            // Does nothing when the preset has no list. The arrows are handed to the list as they
            // are.
            listBasePreset.List?.SetEditArrow(editArrowUp, editArrowDown);
        }

        /// <summary>
        /// Exit from Edit Mode.
        /// </summary>
        /// <param name="submit">If true, submit layouts, otherwise not submit.</param>
        /// <since_tizen> 12 </since_tizen>
        public void EditModeExit(bool submit)
        {
            // Does nothing when the preset has no list. The submit flag is passed through
            // unchanged.
            listBasePreset.List?.EditModeExit(submit);
        }
        #endregion

        #region properties
        /// <summary>
        /// Subtitle marquee motion type.
        /// </summary>
        /// <since_tizen> 10 </since_tizen>
        public string SubtitleMotionType
        {
            get { return (string)GetValue(SubtitleMotionTypeProperty); }
            set { SetValue(SubtitleMotionTypeProperty, value); }
        }

        /// <summary>
        /// Whether to enable ListV item to have multiple select state.
        /// </summary>
        /// <since_tizen> 12 </since_tizen>
        public bool StateSelectEnabled
        {
            get { return (bool)GetValue(StateSelectEnabledProperty); }
            set { SetValue(StateSelectEnabledProperty, value); }
        }

        /// <summary>
        /// Whether to enable auto edit mode.
        /// </summary>
        /// <remarks>
        /// Auto edit mode activates in every on focused item change.
        /// This function will require bigger/smaller/shake effect on the focused item. \n
        /// If one of the previous visuals is enabled, this function works.
        /// Otherwise, Auto edit mode is ignored.
        /// </remarks>
        /// <since_tizen> 12 </since_tizen>
        public bool AutoEditModeEnabled
        {
            get { return (bool)GetValue(AutoEditModeEnabledProperty); }
            set { SetValue(AutoEditModeEnabledProperty, value); }
        }

        /// <summary>
        /// Whether to exit edit mode when touched outside of ListV area.
        /// </summary>
        /// <remarks>
        /// This property is meaningful only if the AutoEditModeEnabled is true
        /// </remarks>
        /// <since_tizen> 12 </since_tizen>
        public bool AutoEditModeExitEnabled
        {
            get { return (bool)GetValue(AutoEditModeExitEnabledProperty); }
            set { SetValue(AutoEditModeExitEnabledProperty, value); }
        }

        /// <summary>
        /// Whether to enable the item movement in edit mode when item's size is greater than list's area.
        /// </summary>
        /// <remarks>
        /// This property is meaningful only if the AutoEditModeEnabled is true
        /// </remarks>
        /// <since_tizen> 12 </since_tizen>
        public int EditModeFocusedItemGap
        {
            get { return (int)GetValue(EditModeFocusedItemGapProperty); }
            set { SetValue(EditModeFocusedItemGapProperty, value); }
        }

        /// <summary>
        /// Whether to enable the edit indicator in edit mode when GroupRange is set.
        /// </summary>
        /// <remarks>
        /// This property is meaningful only if the AutoEditModeEnabled is true
        /// </remarks>
        /// <since_tizen> 12 </since_tizen>
        public int EditModeIndicatorGap
        {
            get { return (int)GetValue(EditModeIndicatorGapProperty); }
            set { SetValue(EditModeIndicatorGapProperty, value); }
        }

        /// <summary>
        /// Property to customize the Up EditArrow appearance
        /// </summary>
        /// <seealso cref="Tizen.NUI.BaseComponents.View.PropertyMap"/>
        /// <since_tizen> 12 </since_tizen>
        public Dictionary<string, object> UpEditArrowPropertyMap
        {
            // Write-only. Reads would go through the bindable store, which the list never updates.
            set
            {
                SetValue(UpEditArrowPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Property to customize the Down EditArrow appearance
        /// </summary>
        /// <seealso cref="Tizen.NUI.BaseComponents.View.PropertyMap"/>
        /// <since_tizen> 12 </since_tizen>
        public Dictionary<string, object> DownEditArrowPropertyMap
        {
            set
            {
                SetValue(DownEditArrowPropertyMapProperty, value);
            }
        }
        #endregion

        #region property private methods
        /// <summary>
        /// The private properties forward bindable values to the preset list. Each one does nothing
        /// when the list is absent and returns null, false or 0 in that case.
        /// </summary>
        private string privateSubtitleMotionType
        {
            get => listBasePreset.List?.SubtitleMotionType;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.SubtitleMotionType = value;
                }
            }
        }

        private bool privateStateSelectEnabled
        {
            get => listBasePreset.List != null ? listBasePreset.List.StateSelectEnabled : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.StateSelectEnabled = value;
                }
            }
        }

        private bool privateAutoEditModeEnabled
        {
            // Reports true only when both the auto flag and the underlying edit mode are on, so
            // turning edit mode off elsewhere makes this read false even if auto mode was set.
            get => listBasePreset.List != null ? listBasePreset.List.AutoEditModeEnabled && listBasePreset.List.EditModeEnabled : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    // One value drives both flags: enabling auto edit also enables edit mode, and
                    // disabling it turns edit mode off as well. Setting only one of them would
                    // leave the getter reporting false.
                    listBasePreset.List.EditModeEnabled = value;
                    listBasePreset.List.AutoEditModeEnabled = value;
                }
            }
        }

        private bool privateAutoEditModeExitEnabled
        {
            get => listBasePreset.List != null ? listBasePreset.List.AutoTouchEditModeExit : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.AutoTouchEditModeExit = value;
                }
            }
        }

        private int privateEditModeFocusedItemGap
        {
            get => listBasePreset.List != null ? listBasePreset.List.EditItemGap : 0;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditItemGap = value;
                }
            }
        }

        private int privateEditModeIndicatorGap
        {
            get => listBasePreset.List != null ? listBasePreset.List.EditIndicatorGap : 0;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditIndicatorGap = value;
                }
            }
        }

        private Dictionary<string, object> privateUpEditArrowPropertyMap
        {
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditArrow1PropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateDownEditArrowPropertyMap
        {
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditArrow2PropertyMap = value;
                }
            }
        }

        /// <summary>
        /// Whether to use the clipping effect to content overflow the horizontal list area.<br/>
        /// If you use dim out on the limited device(ex. Family Hub Monitor), recommend to set this as false for performance.
        /// </summary>
        /// <since_tizen> 12 </since_tizen>
        [Obsolete("ClippingEnabled is deprecated, please use ExpandingClippingArea for that."), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ClippingEnabled
        {
            // Reads true only for ClipChildren; any other clipping mode on ClipRoot, or a missing
            // ClipRoot, reads false.
            get => listBasePreset.ClipRoot != null ? listBasePreset.ClipRoot.ClippingMode == Tizen.NUI.ClippingModeType.ClipChildren : false;
            set
            {
                if (listBasePreset.ClipRoot != null)
                {
                    // False maps to Disabled rather than restoring any earlier mode, so a preset's
                    // own clipping mode is lost after the first set.
                    listBasePreset.ClipRoot.ClippingMode = value ? Tizen.NUI.ClippingModeType.ClipChildren : Tizen.NUI.ClippingModeType.Disabled;
                }
            }
        }

        /// @cond PRIVATE
        internal bool KeepUnfoldedAtSelectState
        {
            // Falls back to true when there is no list or layout manager, so callers see the
            // unfolded behaviour as the default.
            get => listBasePreset.List?.GetLayoutManager() != null ?
                listBasePreset.List.GetLayoutManager().KeepUnfoldedAtSelectState : true;
            set
            {
                // The setter only applies to a LinearLayoutManager; any other layout manager, or a
                // missing one, silently ignores the value while the getter still reads it.
                LinearLayoutManager manager = listBasePreset.List?.GetLayoutManager() as LinearLayoutManager;
                if (manager != null)
                {
                    manager.KeepUnfoldedAtSelectState = value;
                }
            }
        }
        /// @endcond
        #endregion
        #region private methods
        private void Initialize()
        {
            // Clipping on the control itself is turned off; clipping of content is controlled
            // through the preset's ClipRoot instead (see ClippingEnabled).
            ClippingMode = Tizen.NUI.ClippingModeType.Disabled;
            
            // The vertical orientation is set only when the preset supplied a list; without one
            // the control has no layout manager and the list calls in this class do nothing.
            if (listBasePreset.List != null)
            {
                // This layout manager is what makes the list vertical; the base preset list is not
                // assumed to be vertical on its own.
                LinearLayoutManager layoutManager = new LinearLayoutManager(LinearLayoutManagerinternal.VERTICAL);
                listBasePreset.List.SetLayoutManager(layoutManager);
            }
        }
        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubtitleMotionTypeProperty = BindableProperty.Create("SubtitleMotionType", typeof(string), typeof(ListV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            control.privateSubtitleMotionType = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var control = (ListV)bindable;
            return control.privateSubtitleMotionType;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateSelectEnabledProperty = BindableProperty.Create("StateSelectEnabled", typeof(bool), typeof(ListV), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            control.privateStateSelectEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var control = (ListV)bindable;
            return control.privateStateSelectEnabled;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoEditModeEnabledProperty = BindableProperty.Create("AutoEditModeEnabled", typeof(bool), typeof(ListV), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            control.privateAutoEditModeEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var control = (ListV)bindable;
            return control.privateAutoEditModeEnabled;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoEditModeExitEnabledProperty = BindableProperty.Create("AutoEditModeExitEnabled", typeof(bool), typeof(ListV), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            control.privateAutoEditModeExitEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var control = (ListV)bindable;
            return control.privateAutoEditModeExitEnabled;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EditModeFocusedItemGapProperty = BindableProperty.Create("EditModeFocusedItemGap", typeof(int), typeof(ListV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            control.privateEditModeFocusedItemGap = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var control = (ListV)bindable;
            return control.privateEditModeFocusedItemGap;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EditModeIndicatorGapProperty = BindableProperty.Create("EditModeIndicatorGap", typeof(int), typeof(ListV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            control.privateEditModeIndicatorGap = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var control = (ListV)bindable;
            return control.privateEditModeIndicatorGap;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty UpEditArrowPropertyMapProperty = BindableProperty.Create("UpEditArrowPropertyMap", typeof(Dictionary<string, object>), typeof(ListV), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            // The up map goes to EditArrow1PropertyMap. Like any bindable property, setting the
            // same map instance again does not raise a change, so edits made inside the dictionary
            // are not reapplied.
            control.privateUpEditArrowPropertyMap = (Dictionary<string, object>)newValue;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DownEditArrowPropertyMapProperty = BindableProperty.Create("DownEditArrowPropertyMap", typeof(Dictionary<string, object>), typeof(ListV), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (ListV)bindable;
            // The down map goes to EditArrow2PropertyMap.
            control.privateDownEditArrowPropertyMap = (Dictionary<string, object>)newValue;
        });
    }
}
