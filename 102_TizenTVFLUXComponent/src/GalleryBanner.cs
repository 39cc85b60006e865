/*
 * Provides a focusable banner component that builds a GalleryBannerView from a BannerBridge inside
 * the preset's "BannerView" layout element. It keeps an optional "Pagination" element in step with
 * the focused item. Bindable properties forward alignment, item gap, focused index and scale
 * factor to the inner view, or to the root layout for alignment. While no view exists, these
 * properties do nothing and read back 0. Left and Right keys move focus inside the view, Return
 * raises ItemPressedEvent, and size changes rerun UpdateLayout, which also recalculates the item
 * gap from the current column count.
 */
using System;
using System.ComponentModel;
using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using KeyEventArgs = Tizen.NUI.BaseComponents.View.KeyEventArgs;

namespace Tizen.TV.FLUX.Component
{
    public class GalleryBanner : Component
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty GalleryBannerBridgeProperty =
            BindableProperty.Create(nameof(GalleryBannerBridge), typeof(BannerBridge), typeof(GalleryBanner), default(BannerBridge),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Setting the bridge through binding runs the full Initialize. Each new value
                // replaces the banner view and keeps a single subscription of the key, focus and
                // size handlers.
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                galleryBanner.privateGalleryBannerBridge = (BannerBridge)newValue;
            }
            );

        /// <summary>
        /// The property is write-only; the bridge is not stored, only used to build a new inner
        /// view.
        /// </summary>
        public BannerBridge GalleryBannerBridge { set => SetValue(GalleryBannerBridgeProperty, value); }

        private BannerBridge privateGalleryBannerBridge { set => Initialize(value); }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignmentProperty =
            BindableProperty.Create(nameof(RootLayoutAlignment), typeof(Aligns), typeof(GalleryBanner), default(Aligns),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                galleryBanner.privateRootLayoutAlignment = (Aligns)newValue;
            }
            );

        public Aligns RootLayoutAlignment { set => SetValue(RootLayoutAlignmentProperty, value); }

        /// <summary>
        /// Applied only when the preset contains a Layout named "RootLayout"; otherwise the value
        /// is dropped.
        /// </summary>
        private Aligns privateRootLayoutAlignment
        {
            set
            {
                Layout rootLayout = GetElement("RootLayout") as Layout;
                if (rootLayout != null)
                {
                    rootLayout.LayoutParam.Align = value;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemGapProperty = BindableProperty.Create(nameof(ItemGap),
            typeof(GalleryBannerItemGap), typeof(GalleryBanner), default(GalleryBannerItemGap),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                galleryBanner.privateItemGap = (GalleryBannerItemGap)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default is read from the instance's own itemGap, so a fresh banner reports
                // its initial GalleryBannerItemGap.
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                return galleryBanner.privateItemGap;
            });

        public GalleryBannerItemGap ItemGap
        {
            get => (GalleryBannerItemGap)GetValue(ItemGapProperty);
            set => SetValue(ItemGapProperty, value);
        }

        /// <summary>
        /// Storing a new gap only replaces the set of values; the view picks it up at the next
        /// UpdateLayout or Initialize, through CalculateItemGap.
        /// </summary>
        private GalleryBannerItemGap privateItemGap
        {
            get => itemGap;
            set => itemGap = value;
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FocusedItemIndexProperty = BindableProperty.Create(nameof(FocusedItemIndex),
            typeof(uint), typeof(GalleryBanner), default(uint),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                galleryBanner.privateFocusedItemIndex = (uint)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                return galleryBanner.privateFocusedItemIndex;
            });

        public uint FocusedItemIndex
        {
            get => (uint)GetValue(FocusedItemIndexProperty);
            set => SetValue(FocusedItemIndexProperty, value);
        }

        /// <summary>
        /// The view's int FocusedIndex is exposed as uint, and 0 is reported while no view exists.
        /// </summary>
        private uint privateFocusedItemIndex
        {
            get
            {
                return (uint)(galleryBannerView?.FocusedIndex ?? 0);
            }
            set
            {
                // Setting the index that is already focused does nothing, which avoids a needless
                // relayout.
                if (galleryBannerView == null || value == galleryBannerView.FocusedIndex)
                {
                    return;
                }

                galleryBannerView.FocusedIndex = (int)value;
                galleryBannerView.UpdateLayout();

                // The pagination step follows the new focused index so that both show the same
                // position.
                Pagination pagination = GetElement("Pagination") as Pagination;
                if (pagination != null)
                {
                    pagination.CurrentStep = galleryBannerView.FocusedIndex;
                }
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FocusedItemScaleFactorProperty = BindableProperty.Create(nameof(FocusedItemScaleFactor),
            typeof(float), typeof(GalleryBanner), default(float),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                galleryBanner.privateFocusedItemScaleFactor = (float)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                GalleryBanner galleryBanner = (GalleryBanner)bindable;
                return galleryBanner.privateFocusedItemScaleFactor;
            });

        public float FocusedItemScaleFactor
        {
            get => (float)GetValue(FocusedItemScaleFactorProperty);
            set => SetValue(FocusedItemScaleFactorProperty, value);
        }

        /// <summary>
        /// Reads 0 and ignores writes until a bridge has created the inner view.
        /// </summary>
        private float privateFocusedItemScaleFactor
        {
            get
            {
                if (galleryBannerView != null)
                {
                    return galleryBannerView.FocusedItemScaleFactor;
                }
                return 0;
            }
            set
            {
                if (galleryBannerView != null)
                {
                    galleryBannerView.FocusedItemScaleFactor = value;
                }
            }
        }


        /// <summary>
        /// Triggered when the gallery banner item is pressed.
        /// </summary>
        public event EventHandler<int> ItemPressedEvent
        {
            add
            {
                itemPressedEventHandler += value;
            }
            remove
            {
                itemPressedEventHandler -= value;
            }
        }

        private EventHandler<int> itemPressedEventHandler;

        /// <summary>
        /// Holds the UnitSize of the last layout. Because it starts at 0 by 0, the first layout
        /// with a real size marks the view for update.
        /// </summary>
        private readonly UnitSize preStateSize = new UnitSize(0, 0);

        private GalleryBannerView galleryBannerView = null;
        /// <summary>
        /// Default gap values; CalculateItemGap picks one field from it by column count.
        /// </summary>
        private GalleryBannerItemGap itemGap = new GalleryBannerItemGap();

        public GalleryBanner(BannerBridge bridge, string preset = "P_GalleryBanner_01") : base(preset)
        {
            Initialize(bridge);
        }

        /// <summary>
        /// Leaves the banner without an inner view until GalleryBannerBridge is set.
        /// </summary>
        public GalleryBanner(string preset = "P_GalleryBanner_01") : base(preset)
        {
        }

        /// <summary>
        /// Can run more than once: each call destroys any previous inner view, builds a new one
        /// from the bridge, and adds it to the "BannerView" layout.
        /// </summary>
        private void Initialize(BannerBridge bridge)
        {
            Focusable = true;

            Layout bannerViewHolderLayout = GetElement("BannerView") as Layout;
            if (bannerViewHolderLayout != null)
            {
                DestroyUtility.DestroyView<GalleryBannerView>(ref galleryBannerView);

                // The gap is set both in the initializer and after the resize policies are
                // applied; the later assignment is the value the view holds when it is added.
                galleryBannerView = new GalleryBannerView(bridge)
                {
                    UnitSizeWidth = 0,
                    UnitSizeHeight = 0,
                    bannerViewitemGap = CalculateItemGap()
                };
                galleryBannerView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                galleryBannerView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                galleryBannerView.bannerViewitemGap = CalculateItemGap();
                bannerViewHolderLayout.Add(galleryBannerView);
            }
            else
            {
                // A preset without a Layout named "BannerView" cannot host the banner, so
                // construction fails here before any handler is attached.
                throw new ArgumentNullException(" GalleryBannerView is null. please check banner style ...");
            }

            // Removing each handler before adding it keeps exactly one subscription when
            // Initialize runs again for a new bridge.
            KeyEvent -= GalleryBannerKeyEvent;
            FocusGained -= OnFocusGained;
            FocusLost -= OnFocusLost;
            SizeChanged -= GalleryBannerSizeChanged;
            KeyEvent += GalleryBannerKeyEvent;
            FocusGained += OnFocusGained;
            FocusLost += OnFocusLost;
            SizeChanged += GalleryBannerSizeChanged;
        }

        private void GalleryBannerSizeChanged(object sender, FluxView.SizeChangedEventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Returns null while no inner view exists; otherwise the view resolves the index.
        /// </summary>
        public BannerItem GetBannerItem(int index)
        {
            if (galleryBannerView == null)
            {
                return null;
            }
            return galleryBannerView.GetBannerItem(index);
        }

        /// <summary>
        /// Flags the view both to reload with animation and to redo its layout, then runs the
        /// normal layout pass.
        /// </summary>
        public void UpdateWithAnimation()
        {
            if (galleryBannerView == null)
            {
                return;
            }

            galleryBannerView.IsReloadAnimationRequired = true;
            galleryBannerView.NeedUpdate = true;
            UpdateLayout();
        }

        public override void UpdateLayout()
        {
            if (galleryBannerView == null)
            {
                return;
            }

            // Layout is skipped only when both dimensions are 0 or less; a banner with just one
            // zero side is still laid out.
            if (this.SizeWidth <= 0 && this.SizeHeight <= 0)
            {
                return;
            }

            base.UpdateLayout();

            // The view is forced to update only when the unit size differs from the last pass, for
            // example after going from 0 by 0 to 40 by 12.
            if (UnitSize.Width != preStateSize.Width || UnitSize.Height != preStateSize.Height)
            {
                galleryBannerView.NeedUpdate = true;
                preStateSize.Width = UnitSize.Width;
                preStateSize.Height = UnitSize.Height;
            }
            galleryBannerView.bannerViewitemGap = CalculateItemGap();
            galleryBannerView.UpdateLayout();

            // The pagination total and current step are refreshed after the view lays out, so they
            // match its current item count and focus.
            Pagination pagination = GetElement("Pagination") as Pagination;
            if (pagination != null)
            {
                pagination.TotalStep = galleryBannerView.ItemCount;
                pagination.CurrentStep = galleryBannerView.FocusedItemIndex;
            }
        }

        /// <summary>
        /// Chooses one gap field by column-count range: 24 or fewer gives A, 27 gives B, exactly 30
        /// gives C, 32 gives D, 36 gives E, and 40 gives F. Any count above 44 matches no branch
        /// and returns 0.
        /// </summary>
        private int CalculateItemGap()
        {
            int gap = 0;
            int columnCount = PolicyManager.Instance.ColumnCount;

            if (columnCount <= 24)
            {
                gap = itemGap.A;
            }
            else if (columnCount > 24 && columnCount < 30)
            {
                gap = itemGap.B;
            }
            else if (columnCount == 30)
            {
                gap = itemGap.C;
            }
            else if (columnCount > 30 && columnCount <= 34)
            {
                gap = itemGap.D;
            }
            else if (columnCount > 34 && columnCount <= 38)
            {
                gap = itemGap.E;
            }
            else if (columnCount > 38 && columnCount <= 44)
            {
                gap = itemGap.F;
            }

            return gap;
        }

        private bool GalleryBannerKeyEvent(object source, KeyEventArgs e)
        {
            if (galleryBannerView == null)
            {
                return false;
            }

            // Both the press and the release of Left or Right are consumed here; a press also
            // moves focus and updates the pagination step.
            if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
            {
                if (e.Key.State == Key.StateType.Down)
                {
                    galleryBannerView.MoveFocus(e.Key.KeyPressedName);

                    Pagination pagination = GetElement("Pagination") as Pagination;
                    if (pagination != null)
                    {
                        pagination.CurrentStep = galleryBannerView.FocusedItemIndex;
                    }
                    return true;
                }
                else
                {
                    galleryBannerView.ReleasedKey(e.Key.KeyPressedName);
                    return true;
                }
            }

            // Return raises ItemPressedEvent but still returns false, so the key event keeps
            // propagating. Every other key is ignored.
            if (e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return")
            {
                SendItemPressedEvent();
            }

            return false;
        }

        private void OnFocusGained(object sender, EventArgs e)
        {
            if (galleryBannerView != null)
            {
                // The focus animation plays only when the view reports that its animator for the
                // focused item is ready.
                if (galleryBannerView.IsFocusedAnimatorReady(galleryBannerView.FocusedItemIndex, true) == true)
                {
                    galleryBannerView.PlayFocusedAnimation();
                }
            }
        }

        private void OnFocusLost(object sender, EventArgs e)
        {
            if (galleryBannerView != null)
            {
                if (galleryBannerView.IsUnfocusedAnimatorReady(galleryBannerView.FocusedItemIndex, false) == true)
                {
                    galleryBannerView.PlayUnFocusedAnimation();
                }
            }
        }

        /// <summary>
        /// Reports the focused item index; it is reached only from the key handler, after the inner
        /// view has been checked for null.
        /// </summary>
        private void SendItemPressedEvent()
        {
            if (itemPressedEventHandler != null)
            {
                itemPressedEventHandler(this, galleryBannerView.FocusedItemIndex);
            }
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls do nothing.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resources here.
                //You should release all of your own disposable objects here.

                DestroyUtility.DestroyView<GalleryBannerView>(ref galleryBannerView);

                // Handlers are detached on explicit disposal so that a disposed banner no longer
                // reacts to key, focus or size events.
                KeyEvent -= GalleryBannerKeyEvent;
                FocusGained -= OnFocusGained;
                FocusLost -= OnFocusLost;
                SizeChanged -= GalleryBannerSizeChanged;
            }

            //You must call base.Dispose(type) just before exit.
            base.Dispose(type);
        }
    }
}
