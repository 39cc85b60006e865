/*
 * Shows up to four images side by side in boxes held by an InfoTrayPreset. Assigning
 * ResourceUrlList stores the list, then fills, creates, shows or hides the preset's boxes in index
 * order and lays the tray out again. During that layout, PreUpdateLayout copies the root layout's
 * unit size onto the tray. ImagePropertyMaps sends extra property maps to single boxes by index.
 * State changes apply animatable properties with SetPropertyBoost and the others with SetProperty.
 * Every operation goes through infoTrayPreset, which only InitializeComponent assigns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;


namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A class that represents InfoTray
    /// This is a view that can display multiple images.
    /// </summary>
    public class InfoTray : Component
    {
        /// <summary>
        /// Upper bound on displayed images: UpdateImageList never touches a slot at or beyond this
        /// index. It is also the default item height passed to Initialize.
        /// </summary>
        private const int maxImageNum = 4;

        /// <summary>
        /// Holds the caller's list itself, not a copy, so changing the list in place does not
        /// update the boxes until the property is assigned again.
        /// </summary>
        private List<string>imageResourceUrlList = new List<string>();
        private List<int> itemWidths = new List<int>();
        private InfoTrayPreset infoTrayPreset = null;

        /// <summary>
        /// BindableProperty for ResourceUrlList.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ResourceUrlListProperty = BindableProperty.Create(nameof(ResourceUrlList), typeof(List<string>), typeof(InfoTray), default(List<string>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Assigning the property stores the list and immediately rebuilds the image boxes
            // through privateResourceUrlList.
            InfoTray self = (InfoTray)bindable;
            self.privateResourceUrlList = (List<string>)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            InfoTray self = (InfoTray)bindable;
            return self.privateResourceUrlList;
        });

        /// <summary>
        /// BindableProperty for ImagePropertyMaps.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ImagePropertyMapsProperty = BindableProperty.Create(nameof(ImagePropertyMaps), typeof(List<KeyValueOfProperty>), typeof(InfoTray), default(List<KeyValueOfProperty>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // No defaultValueCreator and no getter on ImagePropertyMaps, so the maps are applied
            // as they are set and are not read back.
            InfoTray self = (InfoTray)bindable;
            self.privateImagePropertyMaps = (List<KeyValueOfProperty>)newValue;
        });
        /// <summary>
        /// Constructor of InfoTray Class with 4 ItemsHeight.
        /// </summary>
        public InfoTray(string preset = "C_InfoTray_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor of InfoTray Class with a itemHeight parameter.
        /// </summary>
        /// <param name="itemHeight">The height of the image</param>
        public InfoTray(int itemHeight, string preset = "C_InfoTray_01") : base(preset)
        {
            // itemHeight is written into the preset's ItemHeight; the no-height constructor passes
            // maxImageNum, which is 4.
            Initialize(itemHeight);
        }

        /// <summary>
        /// Method for dispose internally created object.
        /// </summary>
        /// <param name="type">DisposeTypes, Dispose or Finalizer</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                // Only explicit disposal empties and drops the lists; infoTrayPreset is set to
                // null after base.Dispose on both paths.
                imageResourceUrlList?.Clear();
                imageResourceUrlList = null;
                itemWidths?.Clear();
                itemWidths = null;
            }

            base.Dispose(type);
            infoTrayPreset = null;
        }

        /// <summary>
        /// Gets or sets resourceUrl's list.
        /// </summary>
        public List<string> ResourceUrlList
        {
            get
            {
                return (List<string>)GetValue(ResourceUrlListProperty);
            }
            set
            {
                SetValue(ResourceUrlListProperty, value);
            }
        }

        /// <summary>
        /// Sets imagePropertyMap's list.
        /// </summary>
        public List<KeyValueOfProperty> ImagePropertyMaps
        {
            set
            {
                SetValue(ImagePropertyMapsProperty, value);
            }
        }

        private List<string> privateResourceUrlList
        {
            get
            {
                return imageResourceUrlList;
            }
            set
            {
                // Assigning null is allowed: UpdateImageList treats it as an empty list and hides
                // every existing box.
                imageResourceUrlList = value;
                UpdateImageList();
            }
        }

        private List<KeyValueOfProperty> privateImagePropertyMaps
        {
            set
            {
                // A null list is ignored.
                if (value is null)
                {
                    return;
                }
                foreach (KeyValueOfProperty item in value)
                {
                    int index = item.Index;
                    // An index outside the boxes that exist is logged and stops the whole loop, so
                    // items before it are applied and items after it are not.
                    if (index < 0 || index >= infoTrayPreset.ImageBoxList.Count)
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }
                    // Keys that the target box reports it cannot change are removed from the
                    // caller's own map before the rest is applied.
                    foreach (var keyValuePair in item.PropertyMap)
                    {
                        if (!infoTrayPreset.ImageBoxList[index].CanBeChanged(keyValuePair.Key))
                        {
                            item.PropertyMap.Remove(keyValuePair.Key);
                        }
                    }
                    infoTrayPreset.ImageBoxList[index].SetProperty(item.PropertyMap);
                }
            }
        }

        /// <summary>
        /// Update position and size of this InfoTray.
        /// </summary>
        internal override void PreUpdateLayout()
        {
            // With no URLs the tray keeps its current unit size; otherwise the root layout is laid
            // out first so the unit size copied next is up to date.
            if (imageResourceUrlList != null && imageResourceUrlList.Count > 0)
            {
                if (infoTrayPreset.RootLayout != null)
                {
                    infoTrayPreset.RootLayout.UpdateLayout();
                        UnitSizeWidth = infoTrayPreset.RootLayout.UnitSizeWidth;
                        UnitSizeHeight = infoTrayPreset.RootLayout.UnitSizeHeight;
                }

            }
        }

        /// <summary>
        /// Set the preset of this InfoTray.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            infoTrayPreset = preset as InfoTrayPreset;
            if (infoTrayPreset == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }
        }

        /// <summary>
        /// Apply property about the state.
        /// </summary>
        internal override void ApplyStateProperty(string changeState, FluxAnimationPlayer animator = null)
        {
            // A missing State or missing current state property is logged as fatal and nothing is
            // applied; changeState is used only in the log message.
            if (State == null)
            {
                FluxLogger.FatalP("State is null");
                return;
            }
            StateProperty stateProperty = State.GetCurrentStateProperty();
            if (stateProperty == null)
            {
                FluxLogger.FatalP("Property of state :%s1 is null", changeState);
                return;
            }

            // Animatable and unanimatable properties are applied separately, and an empty set
            // skips its call.
            if (stateProperty.animatable.Count != 0)
            {
                SetPropertyBoost(stateProperty.animatable);
            }
            if (stateProperty.unanimatable.Count != 0)
            {
                SetProperty(stateProperty.unanimatable);
            }

            FluxLogger.DebugP("ApplyStateProperty done animtable [%d1] unanimatable [%d2] ", stateProperty.animatable.Count, stateProperty.unanimatable.Count);
        }

        private void Initialize(int itemHeight = maxImageNum)
        {
            // This depends on infoTrayPreset already being assigned by InitializeComponent; if it
            // is still null, this line throws a NullReferenceException.
            infoTrayPreset.ItemHeight = itemHeight;
        }

        private void UpdateImageList()
        {
            // A null list counts as size 0, so every existing box is hidden.
            int listSize = imageResourceUrlList == null ? 0 : imageResourceUrlList.Count;

            // Slots are walked up to maxImageNum whatever the list length, so URLs beyond the
            // fourth are ignored. For example, two URLs with three existing boxes set and show
            // slots 0 and 1, hide slot 2 and skip slot 3, because no box exists there.
            for (int index = 0; index < maxImageNum; index++)
            {
                if (index < listSize)
                {
                    // A box is created only when the list holds exactly index boxes, meaning the
                    // slot about to be indexed does not exist yet.
                    if (infoTrayPreset.ImageBoxList.Count == index)
                    {
                        infoTrayPreset.CreateImageBox(index + 1);
                    }
                    infoTrayPreset.ImageBoxList[index].ResourceUrl = imageResourceUrlList[index];
                    infoTrayPreset.ImageBoxList[index].Show();
                }
                else if (index < infoTrayPreset.ImageBoxList.Count)
                {
                    infoTrayPreset.ImageBoxList[index]?.Hide();
                }
            }
            // The tray is laid out again after every assignment, which brings in PreUpdateLayout's
            // unit-size update.
            UpdateLayout();
        }

        private void UpdateItemWidths()
        {
            if (infoTrayPreset.ImageBoxList is null || infoTrayPreset.ImageBoxList.Count == 0)
            {
                return;
            }
            int listSize = itemWidths == null ? 0 : itemWidths.Count;
            int itemCount = infoTrayPreset.ImageBoxList.Count;
            var visibleCount = GetVisibleItemCount(itemCount);
            if (listSize == 0 || listSize != visibleCount)
            {
                return;
            }
            for (int index = 0; index < itemCount; index++)
            {
                ImageBox item = infoTrayPreset.ImageBoxList[index];
                if (item is not null)
                {
                    if (item.Visibility)
                    {
                        item.UnitSizeWidth = itemWidths[index];
                    }
                }
            }
        }

        private int GetVisibleItemCount(int itemCount)
        {
            int visibileCount = 0;
            for (int index = 0; index < itemCount; index++)
            {
                ImageBox item = infoTrayPreset.ImageBoxList[index];
                if (item is not null)
                {
                    if (item.Visibility)
                    {
                        visibileCount++;
                    }
                }
            }
            return visibileCount;
        }
    }
}
