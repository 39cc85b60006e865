using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A ImageTileBase presents the ImageTileBase UX.
    /// </summary>
    public class ImageTileBase : Component
    {
        /// <summary>
        /// Identifies the MainImageResourceURLProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainImageResourceURLProperty = BindableProperty.Create(nameof(MainImageResourceURL), typeof(string), typeof(ImageTileBase), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateMainImageResourceURL = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateMainImageResourceURL;
        });

        [Obsolete("UIPlateEffectProperty is deprecated. This effect was deleted in principle. So not work")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty UIPlateEffectProperty;

        /// <summary>
        /// Gets or sets UIPlateEffect for the Customized Edge Focus Ring.
        /// </summary>
        [Obsolete("UIPlateEffect is deprecated. This effect was deleted in principle. So not work")]
        public string UIPlateEffect { get; set; } = "";

        /// <summary>
        /// Identifies the VisibleMainInfoOnFocusedStateOnlyProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty VisibleMainInfoOnFocusedStateOnlyProperty = BindableProperty.Create(nameof(VisibleMainInfoOnFocusedStateOnly), typeof(bool), typeof(ImageTileBase), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateVisibleMainInfoOnFocusedStateOnly = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateVisibleMainInfoOnFocusedStateOnly;
        });

        internal InnerLine innerLine;
        internal bool visibleMainInfoOnFocusedStateOnly = false;
        internal ImageTilePreset imageTilePreset = null;
        internal bool enableUIPlate = true;
        private EventHandler<ImageBox.LoadingStatusTypes> mainImageReceivedLoadingStateHandler;
        private bool checkBoxVisibility;
        private List<string> infoTrayResourceURLList;

        /// <summary>
        /// Constructor for Manual layout.
        /// </summary>
        public ImageTileBase() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for Auto layout.
        /// </summary>
        /// <param name="preset">preset name</param>
        public ImageTileBase(string preset) : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Handle focus lost event.
        /// </summary>
        public override void OnFocusLost()
        {
            FluxLogger.InfoP("name = %s1, --- lost focus ---, State.CurrentState = %s2", Name, State.CurrentState);
            // The main info is faded only when VisibleMainInfoOnFocusedStateOnly is set. Otherwise
            // focus changes leave its opacity alone. This method dereferences imageTilePreset
            // without a null check.
            if (visibleMainInfoOnFocusedStateOnly)
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.Opacity = 0f;
                }
                UpdateInnerLineSize();
            }
        }

        /// <summary>
        /// Handle focus gained event.
        /// </summary>
        public override void OnFocusGained()
        {
            FluxLogger.InfoP("name = %s1, --- gained focus ---, State.CurrentState = %s2", Name, State.CurrentState);
            if (visibleMainInfoOnFocusedStateOnly)
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.Opacity = 1f;
                }
                UpdateInnerLineSize();
            }
        }

        /// <summary>
        /// Update the side around the ImageTileBase.
        /// </summary>
        public override void UpdateLayout()
        {
            // The outline is resized even on the early-return path, so it follows the tile size
            // before the first real layout.
            UpdateInnerLineSize();
            // skip the first calling until current direction is registered.
            if (currentDirection == UIDirection && (SizeWidth <= 0 || SizeHeight <= 0))
            {
                return;
            }

            // The plate is resized only while it is attached. A detached plate gets its size in
            // AddCommonUIPlate just before it is added.
            if (enableUIPlate && commonUIplate != null && commonUIplateAdded)
            {
                UpdateRectUIPlateSize();
            }
            AdjustMainInfoAreaOpacity();

            base.UpdateLayout();
            // Only an ImageTileBasic placed in the second extra info slot gets its own layout pass
            // here. Other content types are left to base.UpdateLayout.
            if (imageTilePreset?.AdditionalInfo2 is ImageTileBasic info)
            {
                info.UpdateLayout();
            }
        }

        /// <summary>
        /// The user specified URL of the image resource of MainImage.
        /// </summary>
        /// <remarks>
        /// If mainImageResourceURL is set, use the mainImageResourceURL to show the main image and ignore the MainImageBuffers
        /// </remarks>
        public string MainImageResourceURL
        {
            get
            {
                return (string)GetValue(MainImageResourceURLProperty);
            }
            set
            {
                SetValue(MainImageResourceURLProperty, value);
            }
        }

        /// <summary>
        /// Whether main information is visible using only inner line, when focus has lost or not.
        /// true - main information is visible when the focus is gained.
        /// false - all fucoused state is visible when the focus has lost or gained.
        /// </summary>
        public bool VisibleMainInfoOnFocusedStateOnly
        {
            get
            {
                return (bool)GetValue(VisibleMainInfoOnFocusedStateOnlyProperty);
            }
            set
            {
                SetValue(VisibleMainInfoOnFocusedStateOnlyProperty, value);
            }
        }

        /// <summary>
        /// Identifies the CheckBoxVisibilityProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CheckBoxVisibilityProperty = BindableProperty.Create(nameof(CheckBoxVisibility), typeof(bool), typeof(ImageTileBase), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateCheckBoxVisibility = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateCheckBoxVisibility;
        });

        /// <summary>
        /// Gets or sets a value that determines whether a checkbox appears in the ImageTile.
        /// Exists only in top_right corner of the ImageTile.
        /// The default is false, which means the checkbox is not visible.
        /// </summary>
        public bool CheckBoxVisibility
        {
            get
            {
                return (bool)GetValue(CheckBoxVisibilityProperty);
            }
            set
            {
                SetValue(CheckBoxVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Identifies the InfoTrayResourceURLList property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InfoTrayResourceURLListProperty = BindableProperty.Create(nameof(InfoTrayResourceURLList), typeof(List<string>), typeof(ImageTileBase), default(List<string>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateInfoTrayResourceURLList = (List<string>)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateInfoTrayResourceURLList;
        });

        /// <summary>
        /// Gets or sets path value that determines the infoTray's image path that is located on the ImageTile.
        /// Exists only in top_left corner of the ImageTile.
        /// The default is null, which means the infoTray is not visible.
        /// </summary>
        public List<string> InfoTrayResourceURLList
        {
            get
            {
                return (List<string>)GetValue(InfoTrayResourceURLListProperty);
            }
            set
            {
                SetValue(InfoTrayResourceURLListProperty, value);
            }
        }

        /// <summary>
        /// Identifies the AdditionalInfo2ContentProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfo2ContentProperty = BindableProperty.Create(nameof(AdditionalInfo2Content), typeof(ComponentBase), typeof(ImageTileBase), default(ComponentBase), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateAdditionalInfo2Content = (ComponentBase)newValue;
        });

        /// <summary>
        /// Gets or sets a ImageTile's additional information area's component 2.
        /// The default is null, which means the information is not visible.
        /// </summary>
        public ComponentBase AdditionalInfo2Content
        {
            set
            {
                SetValue(AdditionalInfo2ContentProperty, value);
            }
        }

        /// <summary>
        /// Identifies the AdditionalInfo3ContentProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfo3ContentProperty = BindableProperty.Create(nameof(AdditionalInfo3Content), typeof(ComponentBase), typeof(ImageTileBase), default(ComponentBase), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateAdditionalInfo3Content = (ComponentBase)newValue;
        });

        /// <summary>
        /// Gets or sets a ImageTile's additional information area's component 3.
        /// The default is null, which means the information is not visible.
        /// </summary>
        public ComponentBase AdditionalInfo3Content
        {
            set
            {
                SetValue(AdditionalInfo3ContentProperty, value);
            }
        }

        /// <summary>
        /// Identifies the AdditionalInfo4ContentProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfo4ContentProperty = BindableProperty.Create(nameof(AdditionalInfo4Content), typeof(ComponentBase), typeof(ImageTileBase), default(ComponentBase), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateAdditionalInfo4Content = (ComponentBase)newValue;
        });

        /// <summary>
        /// Gets or sets a ImageTile's additional information area's component 4.
        /// The default is null, which means the information is not visible.
        /// </summary>
        public ComponentBase AdditionalInfo4Content
        {
            set
            {
                SetValue(AdditionalInfo4ContentProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileProgressBarVisibilityProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileProgressBarVisibilityProperty = BindableProperty.Create(nameof(TextTileProgressBarVisibility), typeof(bool), typeof(ImageTileBase), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileProgressBarVisibility = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateTextTileProgressBarVisibility;
        });

        /// <summary>
        /// Gets or sets a value that determines whether a progress bar appears in the TextTile.
        /// Exists only in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// The default is false, which means the progress bar is not visible.
        /// </summary>
        public bool TextTileProgressBarVisibility
        {
            get
            {
                return (bool)GetValue(TextTileProgressBarVisibilityProperty);
            }
            set
            {
                SetValue(TextTileProgressBarVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileProgressBarMinValueProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileProgressBarMinValueProperty = BindableProperty.Create(nameof(TextTileProgressBarMinValue), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileProgressBarMinValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateTextTileProgressBarMinValue;
        });

        /// <summary>
        /// Gets or sets a value that the progress bar's minimum value.
        /// Exists only in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileProgressBarMinValue
        {
            get
            {
                return (int)GetValue(TextTileProgressBarMinValueProperty);
            }
            set
            {
                SetValue(TextTileProgressBarMinValueProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileProgressBarMaxValueProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileProgressBarMaxValueProperty = BindableProperty.Create(nameof(TextTileProgressBarMaxValue), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileProgressBarMaxValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateTextTileProgressBarMaxValue;
        });

        /// <summary>
        /// Gets or sets a value that the progress bar's maximum value.
        /// Exists only in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileProgressBarMaxValue
        {
            get
            {
                return (int)GetValue(TextTileProgressBarMaxValueProperty);
            }
            set
            {
                SetValue(TextTileProgressBarMaxValueProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileProgressBarCurrentValueProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileProgressBarCurrentValueProperty = BindableProperty.Create(nameof(TextTileProgressBarCurrentValue), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileProgressBarCurrentValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateTextTileProgressBarCurrentValue;
        });

        /// <summary>
        /// Gets or sets a value that the progress bar's current value.
        /// Exists only in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileProgressBarCurrentValue
        {
            get
            {
                return (int)GetValue(TextTileProgressBarCurrentValueProperty);
            }
            set
            {
                SetValue(TextTileProgressBarCurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Identifies the AdditionalAreaPaddingProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalAreaPaddingProperty = BindableProperty.Create(nameof(AdditionalAreaPadding), typeof(Padding), typeof(ImageTileBase), default(Padding), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateAdditionalAreaPadding = (Padding)newValue;
        });

        /// <summary>
        /// Gets or sets additional area's padding.
        /// This property is valid in case of the auto layout because we calculate additional area's width in pixel unit value.
        /// In case of the manual layout, it is invalid.
        /// </summary>
        public Padding AdditionalAreaPadding
        {
            set
            {
                SetValue(AdditionalAreaPaddingProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileInfoAreaPaddingProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileInfoAreaPaddingProperty = BindableProperty.Create(nameof(TextTileInfoAreaPadding), typeof(Padding), typeof(ImageTileBase), default(Padding), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileInfoAreaPadding = (Padding)newValue;
        });

        /// <summary>
        /// Gets or sets infomation area's padding.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public Padding TextTileInfoAreaPadding
        {
            set
            {
                SetValue(TextTileInfoAreaPaddingProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileInfoAreaItemGapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileInfoAreaItemGapProperty = BindableProperty.Create(nameof(TextTileInfoAreaItemGap), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileInfoAreaItemGap = (int)newValue;
        });

        /// <summary>
        /// Gets or sets infomation area's item gap.
        /// Setting an item gap determines the distance between items.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileInfoAreaItemGap
        {
            set
            {
                SetValue(TextTileInfoAreaItemGapProperty, value);
            }
        }
        /// <summary>
        /// Identifies the TextTileInfoAreaAlignmentProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileInfoAreaAlignmentProperty = BindableProperty.Create(nameof(TextTileInfoAreaAlignment), typeof(Aligns), typeof(ImageTileBase), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileInfoAreaAlignment = (Aligns)newValue;
        });

        /// <summary>
        /// Gets or sets infomation area's alignment.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public Aligns TextTileInfoAreaAlignment
        {
            set
            {
                SetValue(TextTileInfoAreaAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileMainImagePropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileMainImagePropertyMapProperty = BindableProperty.Create(nameof(TextTileMainImagePropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileMainImagePropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets imagebox's property map.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileMainImagePropertyMap
        {
            set
            {
                SetValue(TextTileMainImagePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileMainTextPropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileMainTextPropertyMapProperty = BindableProperty.Create(nameof(TextTileMainTextPropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileMainTextPropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileMainTextPropertyMap
        {
            set
            {
                SetValue(TextTileMainTextPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileSubText1PropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileSubText1PropertyMapProperty = BindableProperty.Create(nameof(TextTileSubText1PropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileSubText1PropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileSubText1PropertyMap
        {
            set
            {
                SetValue(TextTileSubText1PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileSubText2PropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileSubText2PropertyMapProperty = BindableProperty.Create(nameof(TextTileSubText2PropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileSubText2PropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileSubText2PropertyMap
        {
            set
            {
                SetValue(TextTileSubText2PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileSubText1_1PropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileSubText1_1PropertyMapProperty = BindableProperty.Create(nameof(TextTileSubText1_1PropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileSubText1_1PropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileSubText1_1PropertyMap
        {
            set
            {
                SetValue(TextTileSubText1_1PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileSubText1_2PropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileSubText1_2PropertyMapProperty = BindableProperty.Create(nameof(TextTileSubText1_2PropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileSubText1_2PropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileSubText1_2PropertyMap
        {
            set
            {
                SetValue(TextTileSubText1_2PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileSubText2_1PropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileSubText2_1PropertyMapProperty = BindableProperty.Create(nameof(TextTileSubText2_1PropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileSubText2_1PropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> TextTileSubText2_1PropertyMap
        {
            set
            {
                SetValue(TextTileSubText2_1PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileUnitSizeHeightProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileUnitSizeHeightProperty = BindableProperty.Create(nameof(TextTileUnitSizeHeight), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileUnitSizeHeight = (int)newValue;
        });

        /// <summary>
        /// Gets or sets UnitSizeHeight for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileUnitSizeHeight
        {
            set
            {
                SetValue(TextTileUnitSizeHeightProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileMainTextUnitSizeHeightProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileMainTextUnitSizeHeightProperty = BindableProperty.Create(nameof(TextTileMainTextUnitSizeHeight), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileMainTextUnitSizeHeight = (int)newValue;
        });

        /// <summary>
        /// Gets or sets MainTextUnitSizeHeight for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileMainTextUnitSizeHeight
        {
            set
            {
                SetValue(TextTileMainTextUnitSizeHeightProperty, value);
            }
        }

        /// <summary>
        /// Identifies the TextTileSubTextUnitSizeHeightProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileSubTextUnitSizeHeightProperty = BindableProperty.Create(nameof(TextTileSubTextUnitSizeHeight), typeof(int), typeof(ImageTileBase), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateTextTileSubTextUnitSizeHeight = (int)newValue;
        });

        /// <summary>
        /// Gets or sets SubTextUnitSizeHeight for the TextTile.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// </summary>
        public int TextTileSubTextUnitSizeHeight
        {
            set
            {
                SetValue(TextTileSubTextUnitSizeHeightProperty, value);
            }
        }

        /// <summary>
        /// Identifies the MainInfoPropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainInfoPropertyMapProperty = BindableProperty.Create(nameof(MainInfoPropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateMainInfoPropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets textview's property map for the ImageTileBasic.
        /// This property is valid in case of the TextTile such as the TextTileSingleLine, the TextTileDoubleLine, and the TextTileTripleLine.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        /// <remarks>
        /// If key was not dot properties of the TextTile, MainInfoPropertyMap skip the key automatically.
        /// </remarks>
        public Dictionary<string, object> MainInfoPropertyMap
        {
            set
            {
                SetValue(MainInfoPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Identifies the EnableUIplateShadowProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EnableUIplateShadowProperty = BindableProperty.Create(nameof(EnableUIplateShadow), typeof(bool), typeof(ImageTileBase), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateEnableUIplateShadow = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var tile = (ImageTileBase)bindable;
            return tile.privateEnableUIplateShadow;
        });

        /// <summary>
        /// Defaults to true, and the bindable default value is read from here.
        /// </summary>
        private bool enableUIPlateShadow = true;

        /// <summary>
        /// Gets or sets the value of whether to show the shadow image of UIPlate.
        /// <see langword="true"/> if the shadow image should be shown on the focused image where available; otherwise, <see langword="false"/>.
        /// </summary>
        public bool EnableUIplateShadow
        {
            get
            {
                return (bool)GetValue(EnableUIplateShadowProperty);
            }
            set
            {
                SetValue(EnableUIplateShadowProperty, value);
            }
        }

        /// <summary>
        /// Identifies the MainImagePropertyMapProperty property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainImagePropertyMapProperty = BindableProperty.Create(nameof(MainImagePropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBase), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var tile = (ImageTileBase)bindable;
            tile.privateMainImagePropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Gets or sets imagebox's property map.
        /// If this map is NULL, we don't update anything.
        /// </summary>
        public Dictionary<string, object> MainImagePropertyMap
        {
            set
            {
                SetValue(MainImagePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Reads and writes go straight to the main image. Without a main image, the getter returns
        /// null and the setter does nothing.
        /// </summary>
        private string privateMainImageResourceURL
        {
            get
            {
                return imageTilePreset.MainImage?.ResourceUrl;
            }
            set
            {
                if (imageTilePreset.MainImage != null)
                {
                    imageTilePreset.MainImage.ResourceUrl = value;
                }
            }
        }

        private bool privateVisibleMainInfoOnFocusedStateOnly
        {
            get
            {
                return visibleMainInfoOnFocusedStateOnly;
            }
            // Setting the same value again returns early, so the subclass style hook runs only on
            // a real change.
            set
            {
                if (visibleMainInfoOnFocusedStateOnly == value)
                {
                    return;
                }
                visibleMainInfoOnFocusedStateOnly = value;
                UpdateMainInfoAreaStyle();
            }
        }

        private bool privateCheckBoxVisibility
        {
            get
            {
                return checkBoxVisibility;
            }
            // Setting the same value again returns early, so the show, hide and realign calls run
            // only on a real change.
            set
            {
                if (checkBoxVisibility == value)
                {
                    return;
                }
                checkBoxVisibility = value;
                UpdateCheckBoxVisibility();
                UpdateCheckBoxItemAlign();
            }
        }

        private List<string> privateInfoTrayResourceURLList
        {
            get
            {
                return infoTrayResourceURLList;
            }
            // Unlike the boolean setters, this runs even when the same list is set again, so
            // setting it again refreshes visibility, alignment and the additional area layout.
            set
            {
                infoTrayResourceURLList = value;
                UpdateInfoTrayVisibility();
                UpdateInfoTrayItemAlign();
                UpdateAdditionalArea();
            }
        }

        private ComponentBase privateAdditionalInfo2Content
        {
            // Content is added to the slot element and never removed, so setting it again adds
            // another child. Null is ignored. The slot starts passing state to its children once
            // content that propagates state is added.
            set
            {
                if (value != null)
                {
                    if (value.EnablePropagateState)
                    {
                        ((ComponentBase)GetElement("AdditionalInfo2")).EnablePropagateState = true;
                    }
                    GetElement("AdditionalInfo2").Add(value);
                }
            }
        }

        private ComponentBase privateAdditionalInfo3Content
        {
            // Content is added to the slot element and never removed, so setting it again adds
            // another child. Null is ignored. The slot starts passing state to its children once
            // content that propagates state is added.
            set
            {
                if (value != null)
                {
                    if (value.EnablePropagateState)
                    {
                        ((ComponentBase)GetElement("AdditionalInfo3")).EnablePropagateState = true;
                    }
                    GetElement("AdditionalInfo3").Add(value);
                }
            }
        }

        private ComponentBase privateAdditionalInfo4Content
        {
            // Content is added to the slot element and never removed, so setting it again adds
            // another child. Null is ignored. The slot starts passing state to its children once
            // content that propagates state is added.
            set
            {
                if (value != null)
                {
                    if (value.EnablePropagateState)
                    {
                        ((ComponentBase)GetElement("AdditionalInfo4")).EnablePropagateState = true;
                    }
                    GetElement("AdditionalInfo4").Add(value);
                }
            }
        }

        private bool privateTextTileProgressBarVisibility
        {
            // Returns false when there is no main info, instead of throwing like the value
            // getters.
            get
            {
                if (imageTilePreset.MainInfo)
                {
                    return imageTilePreset.MainInfo.ProgressBarVisibility;
                }
                return false;
            }
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.ProgressBarVisibility = value;
                }
            }
        }

        private int privateTextTileProgressBarMinValue
        {
            // Reading this without a main info throws, while the setter ignores the value. Because
            // the bindable default reads this getter, the public getter can throw on such presets.
            get
            {
                if (imageTilePreset.MainInfo != null)
                {
                    return imageTilePreset.MainInfo.ProgressBarMinValue;
                }
                throw new InvalidOperationException("There is no TextTile object in this ImageTile.");
            }
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.ProgressBarMinValue = value;
                }
            }
        }

        private int privateTextTileProgressBarMaxValue
        {
            // Reading this without a main info throws, while the setter ignores the value. Because
            // the bindable default reads this getter, the public getter can throw on such presets.
            get
            {
                if (imageTilePreset.MainInfo != null)
                {
                    return imageTilePreset.MainInfo.ProgressBarMaxValue;
                }
                throw new InvalidOperationException("There is no TextTile object in this ImageTile.");
            }
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.ProgressBarMaxValue = value;
                }
            }
        }

        private int privateTextTileProgressBarCurrentValue
        {
            // Reading this without a main info throws, while the setter ignores the value. Because
            // the bindable default reads this getter, the public getter can throw on such presets.
            get
            {
                if (imageTilePreset.MainInfo != null)
                {
                    return imageTilePreset.MainInfo.ProgressBarCurrentValue;
                }
                throw new InvalidOperationException("There is no TextTile object in this ImageTile.");
            }
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.ProgressBarCurrentValue = value;
                }
            }
        }

        /// <summary>
        /// Applies only when the preset has an additional area. The padding is written to its
        /// layout parameters without another layout pass.
        /// </summary>
        private Padding privateAdditionalAreaPadding
        {
            set
            {
                if (imageTilePreset.AdditionalArea != null)
                {
                    imageTilePreset.AdditionalArea.LayoutParam.Padding = value;
                }
            }
        }

        private Padding privateTextTileInfoAreaPadding
        {
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.InfoAreaPadding = value;
                }
            }
        }

        private int privateTextTileInfoAreaItemGap
        {
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.InfoAreaItemGap = value;
                }
            }
        }

        private Aligns privateTextTileInfoAreaAlignment
        {
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.InfoAreaAlignment = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileMainImagePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainImagePropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileMainTextPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainTextPropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileSubText1PropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                // SubText1 exists only on the single-line and double-line text tiles. Other main
                // info types ignore the map.
                if (imageTilePreset.MainInfo is TextTileSingleLine single)
                {
                    single.SubText1PropertyMap = value;
                }
                else if (imageTilePreset.MainInfo is TextTileDoubleLine doubleLine)
                {
                    doubleLine.SubText1PropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileSubText2PropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                // Only the double-line text tile has SubText2.
                if (imageTilePreset.MainInfo is TextTileDoubleLine doubleLine)
                {
                    doubleLine.SubText2PropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileSubText1_1PropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                // These sub-text slots exist only on the triple-line text tile.
                if (imageTilePreset.MainInfo is TextTileTripleLine triple)
                {
                    triple.SubText1_1PropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileSubText1_2PropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (imageTilePreset.MainInfo is TextTileTripleLine triple)
                {
                    triple.SubText1_2PropertyMap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextTileSubText2_1PropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (imageTilePreset.MainInfo is TextTileTripleLine triple)
                {
                    triple.SubText2_1PropertyMap = value;
                }
            }
        }

        private int privateTextTileUnitSizeHeight
        {
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.UnitSizeHeight = value;
                }
            }
        }

        /// <summary>
        /// Applies only when the main info is a TextTileBase. Otherwise the value is dropped.
        /// </summary>
        private int privateTextTileMainTextUnitSizeHeight
        {
            set
            {
                if (imageTilePreset.MainInfo is TextTileBase textTileBase)
                {
                    textTileBase.MainTextUnitSizeHeight = value;
                }
            }
        }

        private int privateTextTileSubTextUnitSizeHeight
        {
            set
            {
                if (imageTilePreset.MainInfo is TextTileBase textTileBase)
                {
                    textTileBase.SubTextUnitSizeHeight = value;
                }
            }
        }

        /// <summary>
        /// Keys the text tile reports it cannot change are taken out of the caller's dictionary
        /// itself before the rest is applied. A null map or a main info that is not a TextTileBase
        /// does nothing.
        /// </summary>
        private Dictionary<string, object> privateMainInfoPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (imageTilePreset.MainInfo is TextTileBase textTileBase)
                {
                    foreach (var i in value)
                    {
                        if (!textTileBase.CanBeChanged(i.Key))
                        {
                            value.Remove(i.Key);
                        }
                    }
                    textTileBase.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// This only stores the flag. It takes effect when AddCommonUIPlate next writes it into the
        /// plate's focused state.
        /// </summary>
        private bool privateEnableUIplateShadow
        {
            get
            {
                return enableUIPlateShadow;
            }
            set => enableUIPlateShadow = value;
        }

        /// <summary>
        /// Keys the image box reports it cannot change are taken out of the caller's dictionary
        /// itself before the rest is applied. A null map or a main image that is not an ImageBox
        /// does nothing.
        /// </summary>
        private Dictionary<string, object> privateMainImagePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (imageTilePreset.MainImage is ImageBox imageBox)
                {
                    foreach (var i in value)
                    {
                        if (!imageBox.CanBeChanged(i.Key))
                        {
                            value.Remove(i.Key);
                        }
                    }
                    imageBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Handle MainImageReceivedLoadingState event. That is a callback when image has been loaded and transferred from ImageBox.
        /// </summary>
        /// <param name="sender">The ImageTile</param>
        /// <param name="value">State Property when transitioning start.</param>
        public event EventHandler<ImageBox.LoadingStatusTypes> MainImageReceivedLoadingState
        {
            // The handlers are stored in a private delegate, so they are raised only from
            // ImageResourceReady.
            add
            {
                mainImageReceivedLoadingStateHandler += value;
            }
            remove
            {
                mainImageReceivedLoadingStateHandler -= value;
            }
        }

        /// <summary>
        /// Dispose ImageTileBase and all children on it.
        /// </summary>
        /// <remarks>
        /// It can be called by user ImageTileBase.Dispose(), but not as good practice.
        /// It should be called by Garbage Collector.
        /// </remarks>
        /// <param name="type">Dispose type. Dispose is called in Desctructor if EO called Dispose().</param>
        /// <exception cref="FluxException">Failed to release allocated memory.</exception>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Child views and event hooks are released only on explicit dispose. imageTilePreset
            // is cleared after base.Dispose on every path, so any later member access that reads
            // the preset fails.
            if (type == DisposeTypes.Explicit)
            {
                if (innerLine != null)
                {
                    DestroyUtility.DestroyView(ref innerLine);
                }
                // This must run before imageTilePreset is set to null below, because it reads
                // MainImage through the preset.
                UnregisterImageResourceReady();

                // The plate is removed only while it is attached. When it is detached, the plate
                // is not a child here.
                if (commonUIplate != null && commonUIplateAdded)
                {
                    Remove(commonUIplate);
                }
                infoTrayResourceURLList?.Clear();
                infoTrayResourceURLList = null;
            }

            // The base dispose runs before the preset reference is dropped, so base cleanup can
            // still reach preset elements.
            base.Dispose(type);
            imageTilePreset = null;
        }

        /// <summary>
        /// Called when accessibility highcontrast changed even is raised..
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        protected override void OnHighContrastChanged(object sender, EventArgs e)
        {
            // Transparent-background presets ignore high-contrast changes entirely, so no outline
            // is created or destroyed for them.
            if (HasTransparentBG())
            {
                return;
            }

            if (AccessibilityManager.Instance.HighContrast)
            {
                // The outline is created lazily on the first switch to high contrast and destroyed
                // when high contrast is off. Later switches to high contrast only resize an
                // existing outline.
                if (innerLine == null)
                {
                    CreateHighContrastInnerLine();
                }
                else
                {
                    UpdateInnerLineSize();
                }
            }
            else
            {
                DestroyUtility.DestroyView(ref innerLine);
            }
        }

        /// <summary>
        /// Only an ImageTilePreset is accepted. Any other preset type, including null, throws, so
        /// every other member can assume the preset has this type.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            imageTilePreset = preset as ImageTilePreset;

            if (imageTilePreset == null)
            {
                throw new System.ArgumentNullException($"preset was wrong : {preset}");
            }
        }

        /// <summary>
        /// The FocusIn_01 motion animates only Scale, to the fixed focus-in value. Every other
        /// motion animates the whole current state property set.
        /// </summary>
        internal override void PrepareStateMotion(FluxAnimationPlayer animator)
        {
            if (animator != null)
            {
                // The animator is reset before use so that earlier animation steps are cleared
                // first.
                animator.Reset();

                StateProperty currentStateProperty = State.GetCurrentStateProperty();

                if (animator.MotionType == MotionTypes.FocusIn_01)
                {
                    animator.AnimateTo(this, currentStateProperty, "Scale", MotionSpec.ImageTileFocusInScaleValue);
                }
                else
                {
                    animator.AnimateTo(this, currentStateProperty);
                }
            }
        }

        /// <summary>
        /// The plate is attached only in a state that contains Focused and detached otherwise. This
        /// happens before the base applies its state spec, so the plate is in place when the state
        /// is applied.
        /// </summary>
        internal override void ApplyComponentStateSpec(string currentState)
        {
            if (currentState.Contains(StateUtility.Focused))
            {
                AddCommonUIPlate();
            }
            else
            {
                RemoveCommonUIPlate();
            }

            // Extra info opacity is recomputed on every state change, so leaving Disabled restores
            // full opacity.
            UpdateAdditionalAreaOpacity(currentState);

            base.ApplyComponentStateSpec(currentState);
        }

        /// <summary>
        /// Reads the plate color while the plate is attached, matching where SetPlaneColor stores
        /// it. Otherwise the base color is used.
        /// </summary>
        internal override Tizen.NUI.Color GetPlaneColor()
        {
            if (commonUIplateAdded && commonUIplate != null)
            {
                return commonUIplate.PlaneColorInternal;
            }
            return base.GetPlaneColor();
        }

        /// <summary>
        /// Set UIPlate of ImageTile with the specified color value.
        /// </summary>
        /// <param name="color">The color of UIPlate. Specified with NUI.Color type.</param>
        internal override void SetPlaneColor(Tizen.NUI.Color color)
        {
            // The color goes to the plate only while the tile is focused and the plate is
            // attached. The tile background is made transparent so the color does not show twice.
            // In any other case the color is set as the tile background.
            if (enableUIPlate && State.CurrentState.Contains(StateUtility.Focused) && commonUIplateAdded && commonUIplate != null)
            {
                FluxLogger.InfoP(" %s1 enableUIPlate %d1 , commonUIPlateAdded %d2", Convert.ToInt32(enableUIPlate), Convert.ToInt32(commonUIplateAdded), Name);
                BackgroundColor = Tizen.NUI.Color.Transparent;
                commonUIplate.PlaneColorInternal = color;
            }
            else
            {
                FluxLogger.InfoP(" %s1 BackgroundColor is set  %d1 , %d2 , %d3 , %d4", (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255), (int)(color.A * 255), Name);
                BackgroundColor = color;
            }
        }

        /// <summary>
        /// Update "main info" area when focus out/in.
        /// </summary>
        internal virtual void UpdateMainInfoAreaStyle()
        {

        }

        /// <summary>
        /// Update a focused plate on base ImageTile.
        /// </summary>
        internal virtual void UpdateRectUIPlateSize()
        {
            // Matches the plate to the tile size, so it always covers the whole tile.
            if (commonUIplate == null)
            {
                return;
            }
            commonUIplate.SizeWidth = SizeWidth;
            commonUIplate.SizeHeight = SizeHeight;
        }

        internal virtual void UpdateInnerLineSize()
        {
            if (innerLine == null)
            {
                return;
            }
            innerLine.SizeWidth = SizeWidth;
            innerLine.SizeHeight = SizeHeight;
        }

        /// <summary>
        /// Returns the tile width minus the preset's start and end padding, with padding converted
        /// from units to pixels. A missing padding counts as 0. For example, width 400 with start
        /// and end each converting to 20 px gives 360. The result can be negative when the padding
        /// exceeds the width.
        /// </summary>
        internal int GetAdditionAreaPixelWidth()
        {
            int paddingeSart = DisplayMetrics.Instance.UnitToPixel(imageTilePreset.Padding?.Start ?? 0);
            int paddingeEnd = DisplayMetrics.Instance.UnitToPixel(imageTilePreset.Padding?.End ?? 0);
            int additionalAreaWidth = (int)SizeWidth - paddingeSart - paddingeEnd;

            FluxLogger.InfoP("name = %s1, w = %d1, AdditionalArea.Width = %d2", (int)SizeWidth, additionalAreaWidth, Name);
            return additionalAreaWidth;
        }

        /// <summary>
        /// Get on demand created element by element name.
        /// </summary>
        /// <param name="eName">Element name.</param>
        internal override ComponentBase GetOnDemandCreatedElement(string eName)
        {
            if (CheckAdditionalInfoName(eName))
            {
                return imageTilePreset.CreateAdditionalInfoElement(eName);
            }
            return null;
        }

        /// <summary>
        /// Sizes the extra info slots 3 and 4 from the additional area width. For example, with 360
        /// px: slot 3 aligned BottomLeft gets 360 alone or 180 when slot 4 exists, and slot 4
        /// always gets 180. Integer division drops the odd pixel, so 361 gives 180.
        /// </summary>
        internal void UpdateAdditionalInfoWidth()
        {
            var additionalAreaWidth = GetAdditionAreaPixelWidth();

            if (imageTilePreset.AdditionalInfo3 != null)
            {
                if (imageTilePreset.AdditionalInfo3.LayoutParam.ItemAlign == Aligns.BottomLeft)
                {
                    if ((imageTilePreset.AdditionalInfo4 == null))
                    {
                        imageTilePreset.AdditionalInfo3.SizeWidth = additionalAreaWidth;
                    }
                    else
                    {
                        imageTilePreset.AdditionalInfo3.SizeWidth = additionalAreaWidth / 2;
                    }
                }
                else if (imageTilePreset.AdditionalInfo3.LayoutParam.ItemAlign == Aligns.BottomCenter)
                {
                    imageTilePreset.AdditionalInfo3.SizeWidth = additionalAreaWidth;
                }
            }

            if (imageTilePreset.AdditionalInfo4 != null)
            {
                imageTilePreset.AdditionalInfo4.SizeWidth = additionalAreaWidth / 2;
            }
        }

        /// <summary>
        /// Sets up input, focus motions, the image-ready hook, the focus plate and the
        /// high-contrast outline. RegisterImageResourceReady dereferences imageTilePreset, so this
        /// relies on the preset already being in place when the constructors call it.
        /// </summary>
        private void Initialize()
        {
            InputEnabler["Touch"] = true;
            InputEnabler["Tap"] = true;
            base.Focusable = true;
            checkBoxVisibility = false;
            DefaultFocusMotionEnabled = true;
            DefaultSelectMotionEnabled = true;

            // The handler is attached once here and detached only on an explicit Dispose, so a
            // tile that is never disposed explicitly stays subscribed to its main image.
            RegisterImageResourceReady();
            CreateCommonUIPlate();
            // The outline is created at construction only when high contrast is already on. Later
            // changes are handled in OnHighContrastChanged.
            if (AccessibilityManager.Instance.HighContrast)
            {
                if (innerLine == null)
                {
                    CreateHighContrastInnerLine();
                }
            }

            // Presets with a transparent background never get a focus plate. Clearing
            // enableUIPlate here also makes AddCommonUIPlate, RemoveCommonUIPlate and UpdateLayout
            // skip the plate for the life of the tile.
            if (HasTransparentBG())
            {
                enableUIPlate = false;
            }
        }

        private void UpdateAdditionalAreaOpacity(string currentState)
        {
            bool isDisabled = currentState.Contains(StateUtility.Disabled);

            if (imageTilePreset.AdditionalInfo2 != null)
            {
                // In this preset the second extra info slot keeps its opacity regardless of the
                // disabled state.
                if (presetName != "C_ImageTileBottom_06")
                {
                    ApplyOpacityAdditionalArea(imageTilePreset.AdditionalInfo2, isDisabled);
                }
            }

            if (imageTilePreset.AdditionalInfo3 != null)
            {
                ApplyOpacityAdditionalArea(imageTilePreset.AdditionalInfo3, isDisabled);
            }

            if (imageTilePreset.AdditionalInfo4 != null)
            {
                ApplyOpacityAdditionalArea(imageTilePreset.AdditionalInfo4, isDisabled);
            }
        }

        /// <summary>
        /// Disabled tiles dim their extra info. Every other state restores the original opacity.
        /// </summary>
        private void ApplyOpacityAdditionalArea(ComponentBase info, bool isDisabled)
        {
            info.Opacity = isDisabled ? Constant.OPACITY_DIM : Constant.OPACITY_ORIGINAL;
        }

        /// <summary>
        /// Keeps the main info hidden after a layout pass while the tile is unfocused, so a layout
        /// cannot make it visible again.
        /// </summary>
        private void AdjustMainInfoAreaOpacity()
        {
            if (visibleMainInfoOnFocusedStateOnly && (!Focused))
            {
                if ((imageTilePreset != null) && (imageTilePreset.MainInfo != null))
                {
                    imageTilePreset.MainInfo.Opacity = 0f;
                }
            }
        }

        /// <summary>
        /// A true result disables the focus plate at construction and blocks the high-contrast
        /// outline.
        /// </summary>
        internal bool HasTransparentBG()
        {
            // 2D image presets keep a fully transparent background.
            if (presetName == "C_ImageTileBasic_03" || presetName == "C_ImageTileBottom_06")
            {
                return true;
            }
            return false;
        }

        private void RegisterImageResourceReady()
        {
            if (imageTilePreset.MainImage != null)
            {
                imageTilePreset.MainImage.ResourceReady += ImageResourceReady;
            }
        }

        private void UnregisterImageResourceReady()
        {
            if (imageTilePreset.MainImage != null)
            {
                imageTilePreset.MainImage.ResourceReady -= ImageResourceReady;
            }
        }

        private void UpdateCheckBoxVisibility()
        {
            if (checkBoxVisibility)
            {
                imageTilePreset.CheckBox?.Show();
            }
            else
            {
                imageTilePreset.CheckBox?.Hide();
            }
        }

        /// <summary>
        /// The checkbox and info tray take opposite corners: the checkbox is at top-left in
        /// left-to-right layout and the tray at top-right, and they swap in right-to-left layout.
        /// Any other direction value leaves the alignment unchanged.
        /// </summary>
        private void UpdateCheckBoxItemAlign()
        {
            if (UIDirection == UIDirection.Ltr)
            {
                if (imageTilePreset.CheckBox != null)
                {
                    imageTilePreset.CheckBox.LayoutParam.ItemAlign = Aligns.TopLeft;
                }
            }
            else if (UIDirection == UIDirection.Rtl)
            {
                if (imageTilePreset.CheckBox != null)
                {
                    imageTilePreset.CheckBox.LayoutParam.ItemAlign = Aligns.TopRight;
                }
            }
        }

        /// <summary>
        /// A non-null list, even an empty one, shows the tray and passes the same list instance to
        /// it. Only null hides it.
        /// </summary>
        private void UpdateInfoTrayVisibility()
        {
            if (infoTrayResourceURLList != null)
            {
                imageTilePreset.InfoTray?.Show();
                if (imageTilePreset.InfoTray != null)
                {
                    imageTilePreset.InfoTray.ResourceUrlList = infoTrayResourceURLList;
                }
            }
            else
            {
                imageTilePreset.InfoTray?.Hide();
            }
        }

        private void UpdateInfoTrayItemAlign()
        {
            if (UIDirection == UIDirection.Ltr)
            {
                if (imageTilePreset.InfoTray != null)
                {
                    imageTilePreset.InfoTray.LayoutParam.ItemAlign = Aligns.TopRight;
                }
            }
            else if (UIDirection == UIDirection.Rtl)
            {
                if (imageTilePreset.InfoTray != null)
                {
                    imageTilePreset.InfoTray.LayoutParam.ItemAlign = Aligns.TopLeft;
                }
            }
        }

        /// <summary>
        /// Passes the image box's loading status to subscribers, with this tile as the sender.
        /// Senders of other types are ignored.
        /// </summary>
        private void ImageResourceReady(object sender, ImageBox.ResourceReadyEventArgs e)
        {
            if (sender is ImageBox image)
            {
                mainImageReceivedLoadingStateHandler?.Invoke(this, image.LoadingStatus);
            }
        }

        /// <summary>
        /// Presets with a transparent background never get an outline, matching HasTransparentBG.
        /// </summary>
        private void CreateHighContrastInnerLine()
        {
            if (presetName == "C_ImageTileBasic_03" || presetName == "C_ImageTileBottom_06")
            {
                // Do not make inner line.
                return;
            }
            if (innerLine == null)
            {
                innerLine = new InnerLine() { Name = "InnerLine" };
                // The outline is sized before it is added and raised last, so it draws above all
                // other children at the tile size.
                UpdateInnerLineSize();
                Add(innerLine);
                // The outline takes the tile's current state at creation, because it missed
                // earlier state changes.
                innerLine.PropagateState(State.CurrentState, null, false);
                innerLine.RaiseToTop();
            }
        }

        /// <summary>
        /// The shadow flags are written into the plate's Focused state before it is added, so a
        /// change to EnableUIplateShadow takes effect the next time the plate is attached.
        /// </summary>
        private void AddCommonUIPlate()
        {
            if (enableUIPlate && (commonUIplate != null) && (commonUIplateAdded == false))
            {
                // Update the commonUIplate before adding.
                commonUIplate.UpdateStatePropertyInternal(StateUtility.Focused, "Shadow1Visible", enableUIPlateShadow);
                commonUIplate.UpdateStatePropertyInternal(StateUtility.Focused, "Shadow2Visible", enableUIPlateShadow);
                // The plate's state is synced and its size set before Add, so it does not appear
                // with a stale state or size.
                commonUIplate.PropagateState(State.CurrentState, null, false);
                UpdateRectUIPlateSize();
                Add(commonUIplate);
                // The plate is lowered to the bottom so that it sits behind the tile's other
                // children.
                commonUIplate.LowerToBottom();

                // This flag is the only record of whether the plate is a child. Every add and
                // remove path checks it, so a second add or remove does nothing.
                commonUIplateAdded = true;
            }
        }

        /// <summary>
        /// The enableUIPlate check means a plate attached before enableUIPlate was cleared is not
        /// removed here.
        /// </summary>
        private void RemoveCommonUIPlate()
        {
            if (enableUIPlate && (commonUIplate != null) && (commonUIplateAdded == true))
            {
                Remove(commonUIplate);
                commonUIplateAdded = false;
            }
        }

        private bool CheckAdditionalInfoName(string eName)
        {
            bool ret = false;

            if (eName == "AdditionalInfo2" ||
                eName == "AdditionalInfo3" ||
                eName == "AdditionalInfo4")
            {
                ret = true;
            }

            return ret;
        }

        private void UpdateAdditionalArea()
        {
            if (imageTilePreset.AdditionalArea == null)
            {
                return;
            }

            imageTilePreset.AdditionalArea.UpdateLayout();
        }

        /// <summary>
        /// Realigns the checkbox and info tray only when those elements exist, before the base
        /// handles the direction change.
        /// </summary>
        internal override void UIDirectionChanged(object sender, DirectionChangedEventArgs e)
        {
            if (GetElement(imageTilePreset.CHECKBOX))
            {
                UpdateCheckBoxItemAlign();
            }
            if (GetElement(imageTilePreset.INFOTRAY))
            {
                UpdateInfoTrayItemAlign();
            }
            base.UIDirectionChanged(sender, e);
        }
    }
}
