/*
 * Implements a drop-down button that opens a pop-up option list above or below itself and covers
 * the window with a dimming overlay while the list is open. Setting ListOptionType builds, in
 * order, a window layer, a full-window dim view on that layer and a list inside the dim view. Most
 * list-related setters do nothing until then. ShowListOption and HideListOption toggle the list
 * and overlay and flip the indicator each time. A tap on the overlay, a window resize or a UI
 * direction change closes the list and returns focus to the button. Explicit disposal unhooks the
 * window handler and destroys the list, overlay and layer.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using NUIBindable = Tizen.NUI.Binding.BindableProperty;
using NUIWindow = Tizen.NUI.Window;

namespace Tizen.TV.FLUX.Component
{
    public class ButtonDropDown : ButtonBase
    {
        /// <summary>
        /// Up is 0 and Down is 1; InverseIndicatorDirection relies on these two values to flip
        /// between them with 1 minus the current value.
        /// </summary>
        public enum IndicatorDirectionType
        {
            Up       = 0,
            Down,
        }

        public enum ListOptionTypes
        {
            Type01     = 0,
            Type02,
        }

        /// <summary>
        /// Stays null until ListOptionType is set and the preset is a CButtonDropdown01; until then
        /// every list setter and Show/Hide call does nothing.
        /// </summary>
        private ListOption listOption;
        private ListOptionTypes listOptionType;
        /// <summary>
        /// Full-window overlay that parents the list; its taps close the list.
        /// </summary>
        private Component dimView;
        /// <summary>
        /// Backing delegate for ListOptionItemClickEvent, invoked only after the clicked index has
        /// been stored as the list's selection.
        /// </summary>
        private EventHandler<ListBase.ItemClickEventArgs> listOptionItemClickEvent;
        private PanGestureDetector panGestureDetector;

        /// <summary>
        /// Direction used both for the indicator's rotation and for placing the list above (Up) or
        /// below (Down) the button.
        /// </summary>
        private IndicatorDirectionType indicatordirection = IndicatorDirectionType.Up;
        /// <summary>
        /// Layer created once per button and added to the window, so the overlay and list can be
        /// raised above other content.
        /// </summary>
        private Layer dimLayer = null;

        public ButtonDropDown(string preset = "C_ButtonDropdown_01", string name = null) : base(preset, name)
        {
            // Both constructors run the same setup after the base preset is built.
            Initialize();
        }

        public ButtonDropDown(string preset, string name, ButtonBase.CapsuleTypes capsuleType) : base(preset, name, capsuleType)
        {
            Initialize();
        }

        // NUI Bindable Property
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable TextProperty = NUIBindable.Create(nameof(Text), typeof(string), typeof(ButtonDropDown), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The bindable property keeps no state of its own: changes are forwarded to
                // privateText, and until a value is set GetValue reads the label's current text
                // back through the default value creator.
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateText = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                return instance.privateText;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable IconResourceURLProperty = NUIBindable.Create(nameof(IconResourceURL), typeof(string), typeof(ButtonDropDown), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateIconResourceURL = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                return instance.privateIconResourceURL;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable IndicatorDirectionProperty = NUIBindable.Create(nameof(IndicatorDirection), typeof(IndicatorDirectionType), typeof(ButtonDropDown), default(IndicatorDirectionType),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateIndicatorDirection = (IndicatorDirectionType)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                return instance.privateIndicatorDirection;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable ListOptionTypeProperty = NUIBindable.Create(nameof(ListOptionType), typeof(ListOptionTypes), typeof(ButtonDropDown), default(ListOptionTypes),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateListOptionType = (ListOptionTypes)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                return instance.privateListOptionType;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable ListOptionDataListProperty = NUIBindable.Create(nameof(ListOptionDataList), typeof(List<ListOption.ItemData>), typeof(ButtonDropDown), default(List<ListOption.ItemData>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Write-only property with no default value creator; the list is taken from the
                // setter only and handed to the option list if one exists.
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateListOptionDataList = (List<ListOption.ItemData>)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable ListOptionSelectItemIndexProperty = NUIBindable.Create(nameof(ListOptionSelectItemIndex), typeof(int), typeof(ButtonDropDown), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateListOptionSelectItemIndex = (int)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable DisableItemProperty = NUIBindable.Create(nameof(DisableItem), typeof(int), typeof(ButtonDropDown), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateDisableItem = (int)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable InfoAreaItemGapProperty = NUIBindable.Create(nameof(InfoAreaItemGap), typeof(int), typeof(ButtonDropDown), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateInfoAreaItemGap = (int)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable IconPropertyMapProperty = NUIBindable.Create(nameof(IconPropertyMap), typeof(Dictionary<string, object>), typeof(ButtonDropDown), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateIconPropertyMap = (Dictionary<string, object>)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable LabelPropertyMapProperty = NUIBindable.Create(nameof(LabelPropertyMap), typeof(Dictionary<string, object>), typeof(ButtonDropDown), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateLabelPropertyMap = (Dictionary<string, object>)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable DividerPropertyMapProperty = NUIBindable.Create(nameof(DividerPropertyMap), typeof(Dictionary<string, object>), typeof(ButtonDropDown), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateDividerPropertyMap = (Dictionary<string, object>)newValue;
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable ListOptionItemHeightProperty = NUIBindable.Create(nameof(ListOptionItemHeight), typeof(int), typeof(ButtonDropDown), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateListOptionItemHeight = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                // Guards the throwing getter: while no list exists, reading ListOptionItemHeight
                // yields 0 instead of an exception.
                return instance.listOption != null ? instance.privateListOptionItemHeight : default(int);
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable ListOptionMaxWrapItemNumProperty = NUIBindable.Create(nameof(ListOptionMaxWrapItemNum), typeof(int), typeof(ButtonDropDown), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateListOptionMaxWrapItemNum = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                // Same guard as the item height: 0 while no list exists.
                return instance.listOption != null ? instance.privateListOptionMaxWrapItemNum : default(int);
            });

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly NUIBindable ListOptionFocusedItemIndexProperty = NUIBindable.Create(nameof(ListOptionFocusedItemIndex), typeof(int), typeof(ButtonDropDown), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ButtonDropDown instance = (ButtonDropDown)bindable;
                instance.privateListOptionFocusedItemIndex = (int)newValue;
            });

        /// <summary>
        /// Custom accessors route subscribers to the private delegate, which the internal click
        /// handler raises after updating the selection.
        /// </summary>
        public event EventHandler<ListBase.ItemClickEventArgs> ListOptionItemClickEvent
        {
            add
            {
                listOptionItemClickEvent += value;
            }
            remove
            {
                listOptionItemClickEvent -= value;
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public string IconResourceURL
        {
            get
            {
                return (string)GetValue(IconResourceURLProperty);
            }
            set
            {
                SetValue(IconResourceURLProperty, value);
            }
        }

        public IndicatorDirectionType IndicatorDirection
        {
            get
            {
                return (IndicatorDirectionType)GetValue(IndicatorDirectionProperty);
            }
            set
            {
                SetValue(IndicatorDirectionProperty, value);
            }
        }

        public ListOptionTypes ListOptionType
        {
            get
            {
                return (ListOptionTypes)GetValue(ListOptionTypeProperty);
            }
            set
            {
                SetValue(ListOptionTypeProperty, value);
            }
        }

        /// <summary>
        /// The following properties are write-only; their values are pushed into the preset or the
        /// list and not stored for reading back.
        /// </summary>
        public List<ListOption.ItemData> ListOptionDataList
        {
            set
            {
                SetValue(ListOptionDataListProperty, value);
            }
        }

        public int ListOptionSelectItemIndex
        {
            set
            {
                SetValue(ListOptionSelectItemIndexProperty, value);
            }
        }

        public int DisableItem
        {
            set
            {
                SetValue(DisableItemProperty, value);
            }
        }

        public int InfoAreaItemGap
        {
            set
            {
                SetValue(InfoAreaItemGapProperty, value);
            }
        }

        public Dictionary<string, object> IconPropertyMap
        {
            set
            {
                SetValue(IconPropertyMapProperty, value);
            }
        }

        public Dictionary<string, object> LabelPropertyMap
        {
            set
            {
                SetValue(LabelPropertyMapProperty, value);
            }
        }

        public Dictionary<string, object> DividerPropertyMap
        {
            set
            {
                SetValue(DividerPropertyMapProperty, value);
            }
        }

        public int ListOptionItemHeight
        {
            get
            {
                return (int)GetValue(ListOptionItemHeightProperty);
            }
            set
            {
                SetValue(ListOptionItemHeightProperty, value);
            }
        }

        public int ListOptionMaxWrapItemNum
        {
            get
            {
                return (int)GetValue(ListOptionMaxWrapItemNumProperty);
            }
            set
            {
                SetValue(ListOptionMaxWrapItemNumProperty, value);
            }
        }

        public int ListOptionFocusedItemIndex
        {
            set
            {
                SetValue(ListOptionFocusedItemIndexProperty, value);
            }
        }

        private string privateText
        {
            // Null when the preset has no label; setting is then ignored.
            get
            {
                return buttonBasicPreset.Label?.Text;
            }
            set
            {
                if (buttonBasicPreset.Label != null)
                {
                    buttonBasicPreset.Label.Text = value;
                }
            }
        }

        private string privateIconResourceURL
        {
            get
            {
                return buttonBasicPreset.Icon?.ResourceUrl;
            }
            set
            {
                if (buttonBasicPreset.Icon != null)
                {
                    // The icon is hidden in Initialize, so assigning a URL here is what makes it
                    // visible.
                    buttonBasicPreset.Icon.ResourceUrl = value;
                    buttonBasicPreset.Icon.Show();
                }
            }
        }

        private IndicatorDirectionType privateIndicatorDirection
        {
            get
            {
                return indicatordirection;
            }
            set
            {
                indicatordirection = value;
                // Only a CButtonDropdown01 preset has an indicator; with any other preset only the
                // field is updated.
                var localBtn = buttonBasicPreset as CButtonDropdown01;
                if (localBtn?.Indicator == null)
                    return;
                else if (indicatordirection == IndicatorDirectionType.Up)
                {
                    // Up rotates the indicator 270 degrees about the Z axis and Down rotates it 90
                    // degrees, so the two directions point opposite ways.
                    localBtn.Indicator.Orientation = new Rotation(new Radian(new Degree(270)), Vector3.ZAxis);
                }
                else
                {
                    localBtn.Indicator.Orientation = new Rotation(new Radian(new Degree(90)), Vector3.ZAxis);
                }
            }
        }

        private ListOptionTypes privateListOptionType
        {
            get
            {
                return listOptionType;
            }
            set
            {
                listOptionType = value;
                // Setting a type triggers creation of the layer, overlay and list; each creator
                // returns early if its object exists, so a later type change does not rebuild an
                // existing list.
                CreateListOptionObjects();
            }
        }

        private List<ListOption.ItemData> privateListOptionDataList
        {
            set
            {
                // A null list is ignored, and data is dropped while no list exists.
                if (value == null)
                    return;
                if (listOption != null)
                {
                    listOption.AddData(value);
                }
            }
        }

        private int privateListOptionSelectItemIndex
        {
            set
            {
                if (listOption != null)
                {
                    listOption.SelectItemIndex = value;
                }
            }
        }

        private int privateDisableItem
        {
            set
            {
                if (listOption != null)
                {
                    // Passes true for the item at the given index; there is no counterpart here
                    // that passes false.
                    listOption.DisableItem(value, true);
                }
            }
        }

        private int privateInfoAreaItemGap
        {
            set
            {
                // Sets the gap between items in the button's horizontal info layout, when the
                // preset has one.
                if (buttonBasicPreset.LayoutFlexH != null)
                {
                    buttonBasicPreset.LayoutFlexH.LayoutParam.ItemGap = value;
                }
            }
        }

        private Dictionary<string, object> privateIconPropertyMap
        {
            set
            {
                // A null map is ignored, as is any map given while the preset has no icon.
                if (value == null)
                    return;
                if (buttonBasicPreset.Icon != null)
                {
                    foreach (var item in value)
                    {
                        if (!buttonBasicPreset.Icon.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    buttonBasicPreset.Icon.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateLabelPropertyMap
        {
            set
            {
                // A null map, or a preset without a label, leaves the label unchanged.
                if (value == null)
                    return;
                if (buttonBasicPreset.Label != null)
                {
                    foreach (var item in value)
                    {
                        if (!buttonBasicPreset.Label.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    buttonBasicPreset.Label.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateDividerPropertyMap
        {
            set
            {
                if (value == null)
                    return;
                // The divider is looked up by element name on each set; if there is none the map
                // is not applied.
                Divider localDivider = GetElement("Divider") as Divider;
                if (localDivider != null)
                {
                    foreach (var item in value)
                    {
                        if (!localDivider.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    localDivider.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// The getter throws while no list exists, so the default value creator checks for the
        /// list first and falls back to 0.
        /// </summary>
        private int privateListOptionItemHeight
        {
            get
            {
                if (listOption != null)
                {
                    return listOption.ItemHeight;
                }
                throw new InvalidOperationException("listOption is null.");
            }
            set
            {
                if (listOption != null)
                {
                    listOption.ItemHeight = value;
                }
            }
        }

        private int privateListOptionMaxWrapItemNum
        {
            get
            {
                if (listOption != null)
                {
                    return listOption.MaxWrapItemNum;
                }
                throw new InvalidOperationException("listOption is null.");
            }
            set
            {
                if (listOption != null)
                {
                    listOption.MaxWrapItemNum = value;
                }
            }
        }

        private int privateListOptionFocusedItemIndex
        {
            set
            {
                if (listOption != null)
                {
                    // Moves focus inside the list to the given item index rather than changing its
                    // selection.
                    listOption.SetFocusTo(value);
                }
            }
        }

        /// <summary>
        /// Public equivalent of the ListOptionDataList setter, but without the null check before
        /// AddData.
        /// </summary>
        public void UpdateListOptionData(List<ListOption.ItemData> dataList)
        {
            if (listOption != null)
            {
                listOption.AddData(dataList);
            }
        }

        /// <summary>
        /// Returns the list or null while none has been created.
        /// </summary>
        public ListOption GetListOption()
        {
            if (listOption != null)
            {
                return listOption;
            }
            return null;
        }

        private void CreateListOptionObjects()
        {
            // Order matters: the overlay is added to the layer and the list to the overlay, so
            // each parent must exist before its child.
            CreateLayer();
            CreateDimView();
            CreateListOption();
        }

        private void CreateLayer()
        {
            if (dimLayer != null)
                return;

            dimLayer = new Layer();
            // The layer is added to the window here and removed only through DestroyLayer in
            // Dispose.
            NUIWindow.Instance.AddLayer(dimLayer);
        }

        private void CreateDimView()
        {
            if (dimView != null)
                return;
            // InheritPosition and InheritScale are off so the overlay is placed and sized in
            // window terms, independent of the layer's transform.
            dimView = new Component()
            {
                Name = "DimView",
                InheritPosition = false,
                InheritScale = false,
                ParentOrigin = ParentOrigin.TopLeft,
                PositionUsesPivotPoint = true,
            };
            // Starts hidden; ShowListOption shows it together with the list.
            dimView.Hide();
            dimLayer.Add(dimView);

            dimView.ThemeColor[PlaneThemeColor].ColorChip = "CC_Dim50";
            // Enabling tap and touch lets the overlay receive input and raise Execute when tapped
            // outside the list.
            dimView.InputEnabler["Tap"] = true;
            dimView.InputEnabler["Touch"] = true;
            dimView.Execute += OnDimViewExecute;

            CreatePanGestureDetector();
        }

        private void CreatePanGestureDetector()
        {
            // The detector is attached to the overlay for both horizontal and vertical pans.
            panGestureDetector = new PanGestureDetector();
            panGestureDetector.Attach(dimView);
            panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
            panGestureDetector.Detected += OnPanGestureDetected;
        }

        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            {
                return;
            }
        }

        private void OnDimViewExecute(object sender, Component.ExecuteEventArgs e)
        {
            // Closing from the overlay also moves focus back to this button, so key navigation
            // resumes from it.
            if (listOption != null)
            {
                HideListOption();
                Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(this);
            }
        }

        private void CreateListOption()
        {
            if (listOption != null)
                return;

            // With any other preset type no list is created and listOption remains null.
            CButtonDropdown01 localBtn = buttonBasicPreset as CButtonDropdown01;
            if (localBtn != null)
            {
                // The preset decides which list variant to build from the stored type;
                // listOptionType must be assigned before this call.
                listOption = localBtn.CreateListOption(listOptionType);
                listOption.ItemClickEvent += OnListOptionItemClickEvent;
                // The list starts hidden and lives under the overlay, not under the button.
                listOption.Hide();
                dimView.Add(listOption);
            }
        }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // Keeps the overlay covering the whole window after the base layout pass.
            UpdateDimViewSizePosition();

            if (listOption != null)
            {
                // Copies the button's width units to the list before relaying it out, so the list
                // matches the button's width.
                listOption.UnitSizeWidth = UnitSizeWidth;
                listOption.UpdateLayout();
            }
        }

        public void InverseIndicatorDirection()
        {
            // Example: Up (0) becomes 1 - 0 = 1, Down; Down (1) becomes 1 - 1 = 0, Up.
            IndicatorDirection = (IndicatorDirectionType)(1 - (int)IndicatorDirection);
        }

        public void ShowListOption()
        {
            // The visibility check keeps a repeated call from flipping the indicator twice.
            if (listOption != null && listOption.Visibility == false)
            {
                // Position is computed before the flip, so the list is placed by the direction the
                // indicator had while closed: Up places it above the button.
                UpdateListOptionPosition();
                InverseIndicatorDirection();
                // X and Y are set to the button's world scale divided by SCALE_FOCUS_IN, with Z
                // kept at 1.
                listOption.Scale = new Tizen.NUI.Vector3(WorldScale.X / Constant.SCALE_FOCUS_IN, WorldScale.Y / Constant.SCALE_FOCUS_IN, 1.0f);
                listOption.Show();
                dimView.Show();
                // Raising the layer after showing puts the overlay and list above other layers.
                dimLayer.RaiseToTop();
            }
        }

        public void HideListOption()
        {
            // Hiding flips the indicator back, so a show followed by a hide leaves the direction
            // unchanged.
            if (listOption != null && listOption.Visibility)
            {
                listOption.Hide();
                dimView.Hide();
                InverseIndicatorDirection();
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns at once.
            if (disposed)
                return;

            // Handlers and owned views are released only for explicit disposal; the base class is
            // called in every case.
            if (type == DisposeTypes.Explicit)
            {
                // Matches the Resized subscription made in Initialize.
                NUIWindow.Instance.Resized -= OnWindowResized;
                if (listOption != null)
                {
                    listOption.ItemClickEvent -= OnListOptionItemClickEvent;
                    // The list is released before the overlay that parents it.
                    DestroyUtility.DestroyView(ref listOption);
                }
                if (dimView != null)
                {
                    dimView.Execute -= OnDimViewExecute;
                }
                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    panGestureDetector.DetachAll();
                    panGestureDetector.Dispose();
                    panGestureDetector = null;
                }
                // The overlay and then its layer are destroyed last, once nothing hangs off them.
                DestroyUtility.DestroyView(ref dimView);
                DestroyUtility.DestroyLayer(ref dimLayer);
            }
            base.Dispose(type);
        }

        private void Initialize()
        {
            // The icon stays hidden until IconResourceURL is set.
            buttonBasicPreset.Icon?.Hide();
            // Subscribed for the whole life of the button, not only while the list is open.
            NUIWindow.Instance.Resized += OnWindowResized;
        }

        private void OnListOptionItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            if (listOption != null)
            {
                // The selection is stored before forwarding, so subscribers already see the
                // clicked index as SelectItemIndex.
                listOption.SelectItemIndex = e.ItemIndex;
                if (listOptionItemClickEvent != null)
                {
                    // The original sender, the list, is passed on, not this button.
                    listOptionItemClickEvent(sender, e);
                }
            }
        }

        private void OnWindowResized(object sender, NUIWindow.ResizedEventArgs e)
        {
            UpdateDimViewSizePosition();
            // Focus must be restored before hiding, because RestoreFocusToButton acts only while
            // the list is still visible.
            RestoreFocusToButton();
            HideListOption();
        }

        private void RestoreFocusToButton()
        {
            // Moves focus only when the list is open, so a resize while closed leaves focus where
            // it is.
            if (listOption != null && listOption.Visibility)
            {
                Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(this);
            }
        }

        internal override void UIDirectionChanged(object sender, FluxView.DirectionChangedEventArgs e)
        {
            // Same order as on resize: move focus while the list is still visible, then hide it.
            RestoreFocusToButton();
            HideListOption();
            if (listOption != null)
            {
                // The list adopts the button's new UI direction before the base class handles the
                // change.
                listOption.UIDirection = UIDirection;
            }
            base.UIDirectionChanged(sender, e);
        }

        private void UpdateDimViewSizePosition()
        {
            if (dimView == null)
                return;

            // The overlay is pinned to the window origin at full window size so it catches taps
            // anywhere outside the list.
            dimView.Size2D = NUIWindow.Instance.Size;
            dimView.PositionX = 0.0f;
            dimView.PositionY = 0.0f;
        }

        private void UpdateListOptionPosition()
        {
            if (listOption == null)
                return;
            // Gap stays 0 unless the preset is a CButtonDropdown01 with its own list gap, given in
            // units and converted to pixels below.
            int gap = 0;
            CButtonDropdown01 localBtn = buttonBasicPreset as CButtonDropdown01;
            if (localBtn != null)
            {
                gap = localBtn.ListOptionGap;
            }
            // X starts from the button's screen position plus half the extra width gained from the
            // difference between the two scale constants. Example: width 200 and a difference of
            // 0.1 give 200 * 0.1 / 2 = 10 units, which becomes 10 pixels at a world scale of 1.
            int xpos = (int)(ScreenPosition.X + SizeWidth * (Constant.SCALE_FOCUS_IN - Constant.SCALE_ORIGINAL) / 2.0f * WorldScale.X);
            int ypos = (int)ScreenPosition.Y;
            int ylistpos = 0;
            // Half the extra height gained by the same scale difference. This is not yet
            // multiplied by world scale; that happens in the two branches below.
            int addScaleSize = (int)(SizeHeight * (Constant.SCALE_FOCUS_IN - Constant.SCALE_ORIGINAL) / 2.0f);
            if (indicatordirection == IndicatorDirectionType.Up)
            {
                // The bottom-left pivot makes the computed Y the list's bottom edge, so the list
                // extends upward. Example: addScaleSize 3 and a 10-pixel gap at scale 1 give ypos
                // + (3 - 10) = ypos - 7.
                listOption.PivotPoint = PivotPoint.BottomLeft;
                ylistpos = ypos + (int)((addScaleSize - DisplayMetrics.Instance.UnitToPixel(gap)) * WorldScale.Y);
            }
            else
            {
                // The top-left pivot makes the computed Y the list's top edge below the button.
                // Example: height 60, addScaleSize 3 and a 10-pixel gap at scale 1 give ypos + 73.
                listOption.PivotPoint = PivotPoint.TopLeft;
                ylistpos = ypos + (int)((addScaleSize + SizeHeight + DisplayMetrics.Instance.UnitToPixel(gap)) * WorldScale.Y);
            }
            // Needed so the pivot chosen above decides which edge of the list sits at the computed
            // position.
            listOption.PositionUsesPivotPoint = true;
            listOption.PositionX = (float)xpos;
            listOption.PositionY = (float)ylistpos;
        }
    }
}
