/*
 * A frame layout cell with two children: an image box showing the ResourceUrl, and an area that
 * holds whatever content is attached to it; Initialize adds the image first. A primary-button
 * touch marks both children as touched on press and clears them on release, and a press also
 * raises the internal Touch event. When the area resizes, every ComponentBase child is resized to
 * match and laid out again. Explicit disposal removes the handlers before destroying the area and
 * the image.
 */
using System;
using Tizen.NUI.Binding;
using FluxView = Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// [ DO NOT USE THIS CLASS IN EXTERNAL CODE ]
    /// Represents BannerItem.
    /// </summary>
    public class BannerItem : Layout
    {
        /// <summary>
        /// [ DO NOT USE THIS PROPERTY IN EXTERNAL CODE ]
        /// Sets the key for image url.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ResourceUrlProperty = BindableProperty.Create("ResourceUrl", typeof(string), typeof(BannerItem), default(string), propertyChanged: (bindable, oldValue, NewValue) => { (bindable as BannerItem).privateResourceUrl = (string)NewValue; }, defaultValueCreator: (bindable) => { return (bindable as BannerItem).privateResourceUrl; });

        /// <summary>
        /// Created in Initialize, so GetButton, ItemArea and the size handler rely on the
        /// constructor having run.
        /// </summary>
        private Component itemArea;
        private EventHandler<EventArgs> touchEvent;
        internal bool focusedState = false;
        internal bool unfocusedState = false;
        internal bool moveState = false;
        /// <summary>
        /// Stays at -1 until ItemIndex is assigned.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Created when the field is initialized, so it already exists when the ResourceUrl default
        /// creator reads it.
        /// </summary>
        private ImageBox ItemImage = new ImageBox();

        /// <summary>
        /// [ DO NOT USE THIS CLASS IN EXTERNAL CODE ]
        /// Initializes a new instance of the <see cref="BannerItem"/> class.
        /// </summary>
        public BannerItem() : base(LayoutTypes.Frame)
        {
            Initialize();
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Update Layout to Child.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        /// <summary>
        /// [ DO NOT USE THIS PROPERTY IN EXTERNAL CODE ]
        /// Get ItemImageBox Property
        /// </summary>
        public ImageBox ItemImageBox
        {
            get
            {
                return ItemImage;
            }
        }

        /// <summary>
        /// [ DO NOT USE THIS PROPERTY IN EXTERNAL CODE ]
        /// Set ResourceUrl Property
        /// </summary>
        public string ResourceUrl
        {
            get
            {
                return (string)GetValue(ResourceUrlProperty);
            }
            set
            {
                SetValue(ResourceUrlProperty, value);
            }
        }

        /// <summary>
        /// Backs ResourceUrlProperty; the default value creator reads the image's current URL, so
        /// ResourceUrl reports that URL even before it is set.
        /// </summary>
        private string privateResourceUrl
        {
            get
            {
                return ItemImage.ResourceUrl;
            }
            set
            {
                ItemImage.ResourceUrl = value;
            }
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Dispose Component.
        /// </summary>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                // Handlers are removed first because DestroyView takes the fields by ref, and
                // itemArea must still refer to the view when its SizeChanged handler is detached.
                TouchEvent -= ItemTouched;
                itemArea.SizeChanged -= OnItemAreaSizeChanged;
                DestroyUtility.DestroyView(ref itemArea);
                DestroyUtility.DestroyView(ref ItemImage);
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Checks every child of the area. If several implement IBannerItem, the last one's button
        /// is returned. If none does, the result is null.
        /// </summary>
        internal Component GetButton()
        {
            Component button = null;
            for (uint i = 0; i < itemArea.ChildCount; i++)
            {
                var item = itemArea.GetChildAt(i) as IBannerItem;
                if (item != null)
                {
                    button = item.GetButton();
                }
            }
            return button;
        }

        private void Initialize()
        {
            ItemImage.PressedStateEnabled = true;
            Add(ItemImage);

            // Together these keep the touch stream coming after the pointer leaves the item, so
            // the Up that clears the touched flags still reaches ItemTouched.
            LeaveRequired = true;
            GrabTouchAfterLeave = true;
            TouchEvent += ItemTouched;

            itemArea = new Component();
            itemArea.SizeChanged += OnItemAreaSizeChanged;
            Add(itemArea);
        }

        private void OnItemAreaSizeChanged(object sender, FluxView.SizeChangedEventArgs e)
        {
            // For example, if the area becomes 400x300, each ComponentBase child is set to 400x300
            // and then relaid.
            for (uint i = 0; i < itemArea.ChildCount; i++)
            {
                var item = itemArea.GetChildAt(i) as ComponentBase;
                if (item != null)
                {
                    item.Size2D = itemArea.Size2D;
                    item.UpdateLayout();
                }
            }
        }

        private bool ItemTouched(object source, TouchEventArgs e)
        {
            // Touches from any button other than the primary one return true, so they are consumed
            // without changing the touched state.
            if (e.Touch.GetMouseButton(0) != Tizen.NUI.MouseButton.Primary)
            {
                return true;
            }

            // Only Down and Up are handled; other point states fall through and return false.
            // Subscribers to Touch get a null EventArgs.
            if (e.Touch.GetState(0) == Tizen.NUI.PointStateType.Down)
            {
                itemArea.Touched = true;
                ItemImage.Touched = true;
                touchEvent?.Invoke(this, null);
            }
            else if (e.Touch.GetState(0) == Tizen.NUI.PointStateType.Up)
            {
                itemArea.Touched = false;
                ItemImage.Touched = false;
            }

            return false;
        }
        internal event EventHandler<EventArgs> Touch
        {
            add
            {
                touchEvent += value;
            }
            remove
            {
                touchEvent -= value;
            }
        }

        internal Component ItemArea
        {
            get
            {
                return itemArea;
            }
        }

        internal int ItemIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
    }
}
