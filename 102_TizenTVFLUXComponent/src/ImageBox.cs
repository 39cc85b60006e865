/*
 * Wraps a native image view as a FLUX component whose image visual is driven by a cached property
 * map. Bindable properties and their public wrappers write single visual keys into
 * cachedImagePropertyMap through UpdateImage(key, value). That call marks the cache dirty and,
 * once a non-empty URL exists, subscribes to a one-shot processor event. The parameterless
 * UpdateImage then fills in visual type, corner radius, borderline and desired-size entries, and
 * UpdateImageMap merges the cache into the native IMAGE property and copies the known keys back.
 * Getters read from the cache rather than the native object, and ScaleType decides pixel area and
 * fitting mode, with Crop recalculated whenever the resource becomes ready.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ImageBox class.
    /// </summary>
    public class ImageBox : Component
    {
        /// <summary>
        /// The ResourceUrl property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ResourceUrlProperty = BindableProperty.Create(nameof(ResourceUrl), typeof(string), typeof(ImageBox), string.Empty, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The property-changed callback runs for every SetValue on ResourceUrlProperty,
            // including the one made by the ResourceUrl setter, so this is where a new URL
            // actually reaches the visual cache.
            var imageBox = (ImageBox)bindable;
            // A selector is handed to ResourceUrlSelector so the URL can follow the control state.
            // A plain string first resets any earlier selector, so that selector can no longer
            // overwrite the explicit value, and then goes through SetResourceUrl, which expands
            // the resource prefix and caches the URL.
            if (newValue is Selector<string> selector)
            {
                imageBox.ResourceUrlSelector = selector;
            }
            else
            {
                imageBox.resourceUrlSelector?.Reset(imageBox);
                imageBox.SetResourceUrl((string)newValue);
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            var value = "";
            // The default is read from the visual cache. While nothing has been cached the cache
            // or key is missing, Get is skipped and the empty string is returned.
            imageBox.GetCachedImageVisualProperty(ImageVisualProperty.URL)?.Get(out value);
            return value;
        });

        /// <summary>
        /// The PreMultipliedAlpha property. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PreMultipliedAlphaProperty = BindableProperty.Create("PreMultipliedAlpha", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // PreMultipliedAlpha bypasses the visual cache and is written straight to the
                // native actor property, so it takes effect at once and is not deferred to the
                // processor pass.
                Interop.Actor.InternalSetPropertyBool(imageBox.SwigCPtr, ImageBox.Property.PreMultipliedAlpha, (bool)newValue);
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return Interop.Actor.InternalGetPropertyBool(imageBox.SwigCPtr, ImageBox.Property.PreMultipliedAlpha);
        });

        /// <summary>
        /// SynchronosLoadingProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SynchronosLoadingProperty = BindableProperty.Create("SynchronousLoading", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // Setting the value it already holds returns early, so an unchanged value does not
                // mark the cache dirty or schedule another processor pass.
                if (null != oldValue)
                {
                    bool oldValueBool = (bool)oldValue;
                    bool newValueBool = (bool)newValue;
                    if (oldValueBool == newValueBool)
                    {
                        return;
                    }
                }
                // The flag is only cached here; it reaches the native visual when UpdateImage()
                // next flushes the cache.
                imageBox.UpdateImage(ImageVisualProperty.SynchronousLoading, new PropertyValue((bool)newValue));
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            bool value = false;
            // Reads only the cached value, so before anything is cached this reports false even if
            // the native visual loads synchronously.
            imageBox.GetCachedImageVisualProperty(ImageVisualProperty.SynchronousLoading)?.Get(out value);
            return value;
        });

        /// <summary>
        /// The SynchronousLoadingProperty property. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SynchronousLoadingProperty = BindableProperty.Create("SynchronousLoading", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Handled exactly like the property above: same key, same early return for an
            // unchanged value, same deferred write through the visual cache.
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                if (null != oldValue)
                {
                    bool oldValueBool = (bool)oldValue;
                    bool newValueBool = (bool)newValue;
                    if (oldValueBool == newValueBool)
                    {
                        return;
                    }
                }
                // The SynchronousLoading public setter comes through here via SetValue; the new
                // flag is queued in the cache and is applied on the next flush.
                imageBox.UpdateImage(ImageVisualProperty.SynchronousLoading, new PropertyValue((bool)newValue));
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            bool value = false;
            imageBox.GetCachedImageVisualProperty(ImageVisualProperty.SynchronousLoading)?.Get(out value);
            return value;
        });

        /// <summary>
        /// The CropToMaskProperty property. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CropToMaskProperty = BindableProperty.Create("CropToMask", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // Goes through InternalCropToMask, which queues the CropToMask key in the visual
                // cache rather than touching the native object directly.
                imageBox.InternalCropToMask = (bool)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalCropToMask;
        });

        /// <summary>
        /// Image holds a whole visual property map. Setting it replaces the cached map and applies
        /// it to the native view immediately; it is ignored while an n-patch border is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty ImageProperty = BindableProperty.Create("Image", typeof(PropertyMap), typeof(ImageBox), null, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                PropertyMap map = (PropertyMap)newValue;
                // Only instances created from XAML get the resource-prefix expansion. The image
                // URL, alpha mask URL and auxiliary image URL are each checked; for example
                // "*Resource*img/a.png" with resource directory "/res/" becomes "/res/img/a.png".
                if(imageBox.IsCreateByXaml)
                {
                    string imageUrl = "";
                    string alphaMaskUrl = "";
                    string auxiliaryImageUrl = "";
                    string resource = Applications.Application.Current.DirectoryInfo.Resource;

                    //Handle ImageUrl
                    PropertyValue imgUrl = map.Find(NDalic.ImageVisualUrl);
                    bool result = false;
                    if(imgUrl != null)
                    {
                        result = imgUrl.Get(out imageUrl);
                    }
                    // Expanded URLs are collected in tempMap and merged back over map, so keys
                    // that did not start with the prefix keep their original values and other map
                    // entries are untouched.
                    PropertyMap tempMap = new PropertyMap();
                    if (result && imageUrl.StartsWith("*Resource*"))
                    {
                        imageUrl = imageUrl.Replace("*Resource*", resource);
                        tempMap.Insert(NDalic.ImageVisualUrl, new PropertyValue(imageUrl));
                    }
                    //Handle AlphaMapUrl
                    result = false;
                    PropertyValue alphaMapUrl = map.Find(NDalic.ImageVisualAlphaMaskUrl);
                    if(alphaMapUrl != null)
                    {
                        result = alphaMapUrl.Get(out alphaMaskUrl);
                    }
                    if (result && alphaMaskUrl.StartsWith("*Resource*"))
                    {
                        alphaMaskUrl = alphaMaskUrl.Replace("*Resource*", resource);
                        tempMap.Insert(NDalic.ImageVisualAlphaMaskUrl, new PropertyValue(alphaMaskUrl));
                    }
                    //Handle SecondImageUrl
                    result = false;
                    PropertyValue auxiliaryUrl = map.Find(NDalic.ImageVisualAuxiliaryImageUrl);
                    if(auxiliaryUrl != null)
                    {
                        result = auxiliaryUrl.Get(out auxiliaryImageUrl);
                    }
                    if (result && auxiliaryImageUrl.StartsWith("*Resource*"))
                    {
                        auxiliaryImageUrl = auxiliaryImageUrl.Replace("*Resource*", resource);
                        tempMap.Insert(NDalic.ImageVisualAuxiliaryImageUrl, new PropertyValue(auxiliaryImageUrl));
                    }
                    map.Merge(tempMap);
                }
                // With no border, the old cache is disposed and rebuilt from the new map so stale
                // keys from an earlier map are dropped. The dirty flag is cleared because the map
                // is applied to the native view right here rather than on a later flush.
                if (imageBox._border == null)
                {
                    imageBox.imagePropertyUpdatedFlag = false;
                    imageBox.cachedImagePropertyMap?.Dispose();
                    imageBox.cachedImagePropertyMap = null;
                    imageBox.MergeCachedImageVisualProperty(map);
                    Tizen.NUI.Object.SetProperty(imageBox.SwigCPtr, ImageBox.Property.IMAGE, new PropertyValue(map));
                }
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            // The getter first flushes pending cached changes so the native map read back includes
            // them, then copies the known keys into the cache again. It returns null while a
            // border is set.
            var imageBox = (ImageBox)bindable;
            if (imageBox._border == null)
            {
                imageBox.UpdateImage();
                PropertyMap map = new PropertyMap();
                Tizen.NUI.Object.GetProperty(imageBox.SwigCPtr, ImageBox.Property.IMAGE).Get(map);
                if (map != null)
                {
                    imageBox.MergeCachedImageVisualProperty(map);
                }
                return map;
            }
            return null;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty PixelAreaProperty = BindableProperty.Create("PixelArea", typeof(RelativeVector4), typeof(ImageBox), null, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageView = (ImageBox)bindable;
            if (null != newValue)
            {
                Interop.Actor.InternalSetPropertyVector4(imageView.SwigCPtr, ImageBox.Property.PixelArea, RelativeVector4.getCPtr((RelativeVector4)newValue));
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageView = (ImageBox)bindable;
            // internalPixelArea is allocated once, lazily, and reused as the buffer the native
            // getter fills. Each read overwrites it, and the PixelArea getter copies its
            // components into a new object.
            if (imageView.internalPixelArea == null)
            {
                imageView.internalPixelArea = new RelativeVector4(0.0f, 0.0f, 0.0f, 0.0f);
            }
            Interop.Actor.InternalRetrievingPropertyVector4(imageView.SwigCPtr, ImageBox.Property.PixelArea, RelativeVector4.getCPtr(imageView.internalPixelArea));
            return imageView.internalPixelArea;
        });

        /// <summary>
        /// Border turns the visual into an n-patch. It accepts a plain Rectangle or a
        /// Selector&lt;Rectangle&gt; for state-dependent borders, and the default value is the
        /// _border field itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty BorderProperty = BindableProperty.Create("Border", typeof(Rectangle), typeof(ImageBox), null, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            // Any previous selector is reset first so it cannot later overwrite the border being
            // set now.
            imageBox.borderSelector?.Reset(imageBox);

            if (newValue is Selector<Rectangle> selector)
            {
                // A selector with one value for all states is applied once; otherwise a
                // TriggerableSelector calls SetBorder again when the state changes.
                if (selector.HasAll())
                {
                    imageBox.SetBorder(selector.All);
                }
                else
                {
                    imageBox.borderSelector = new TriggerableSelector<Rectangle>(imageBox, selector, imageBox.SetBorder);
                }
            }
            else
            {
                imageBox.SetBorder((Rectangle)newValue);
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox._border;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty BorderOnlyProperty = BindableProperty.Create("BorderOnly", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                if (null != oldValue)
                {
                    bool oldValueBool = (bool)oldValue;
                    bool newValueBool = (bool)newValue;
                    if (oldValueBool == newValueBool)
                    {
                        return;
                    }
                }
                // BorderOnly is an n-patch key; it is cached and applied on the next flush, and
                // only matters once the visual type becomes NPatch.
                imageBox.UpdateImage(NpatchImageVisualProperty.BorderOnly, new PropertyValue((bool)newValue));
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            bool value = false;
            imageBox.GetCachedImageVisualProperty(NpatchImageVisualProperty.BorderOnly)?.Get(out value);
            return value;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty OrientationCorrectionProperty = BindableProperty.Create("OrientationCorrection", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                if (null != oldValue)
                {
                    bool oldValueBool = (bool)oldValue;
                    bool newValueBool = (bool)newValue;
                    if (oldValueBool == newValueBool)
                    {
                        return;
                    }
                }
                // OrientationCorrection is cached like the loading flag and applied on the next
                // flush.
                imageBox.UpdateImage(ImageVisualProperty.OrientationCorrection, new PropertyValue((bool)newValue));
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            bool value = false;
            imageBox.GetCachedImageVisualProperty(ImageVisualProperty.OrientationCorrection)?.Get(out value);
            return value;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty ImageMapProperty = BindableProperty.Create("ImageMap", typeof(PropertyMap), typeof(ImageBox), null, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // Unlike the single-key properties, InternalImageMap pushes the whole map to the
                // native view immediately and rebuilds the cache from it.
                imageBox.InternalImageMap = (PropertyMap)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalImageMap;

        });

        /// <summary>
        /// AlphaMaskURL stores the alpha mask URL in the visual cache; the public AlphaMaskUrl
        /// wrapper feeds it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty AlphaMaskURLProperty = BindableProperty.Create("AlphaMaskURL", typeof(string), typeof(ImageBox), string.Empty, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // InternalAlphaMaskURL turns a null string into an empty one before caching, and
                // also makes sure CropToMask has a cached value.
                imageBox.InternalAlphaMaskURL = (string)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalAlphaMaskURL;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty FittingModeProperty = BindableProperty.Create("FittingMode", typeof(FittingModeType), typeof(ImageBox), FittingModeType.ShrinkToFit, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // The FittingModeType value is converted to a VisualFittingModeType and cached
                // under the visual fitting mode key.
                imageBox.InternalFittingMode = (FittingModeType)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalFittingMode;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty DesiredWidthProperty = BindableProperty.Create("DesiredWidth", typeof(int), typeof(ImageBox), 0, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // The internal setter only caches a value that differs from _desired_width, so
                // repeating the same width does not schedule a flush.
                imageBox.InternalDesiredWidth = (int)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalDesiredWidth;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty DesiredHeightProperty = BindableProperty.Create("DesiredHeight", typeof(int), typeof(ImageBox), 0, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // Same as DesiredWidth: only a changed height is cached, and _desired_height keeps
                // the requested value for the aspect calculation in UpdateImage().
                imageBox.InternalDesiredHeight = (int)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalDesiredHeight;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty ReleasePolicyProperty = BindableProperty.Create("ReleasePolicy", typeof(Tizen.NUI.ReleasePolicyType), typeof(ImageBox), Tizen.NUI.ReleasePolicyType.Detached, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // Release policy is cached as its integer value and applied on the next flush.
                imageBox.InternalReleasePolicy = (ReleasePolicyType)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalReleasePolicy;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty WrapModeUProperty = BindableProperty.Create("WrapModeU", typeof(WrapModeType), typeof(ImageBox), WrapModeType.Default, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // Wrap modes are cached as integers under separate U and V keys.
                imageBox.InternalWrapModeU = (WrapModeType)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalWrapModeU;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty WrapModeVProperty = BindableProperty.Create("WrapModeV", typeof(WrapModeType), typeof(ImageBox), WrapModeType.Default, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                imageBox.InternalWrapModeV = (WrapModeType)newValue;
            }
        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.InternalWrapModeV;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]

        private static readonly BindableProperty AdjustViewSizeProperty = BindableProperty.Create("AdjustViewSize", typeof(bool), typeof(ImageBox), false, BindingMode.TwoWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var imageBox = (ImageBox)bindable;
            if (null != newValue)
            {
                // AdjustViewSize is kept only in the adjustViewSize field and read back by the
                // default creator; it is not written into the visual map.
                imageBox.adjustViewSize = (bool)newValue;
            }

        }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
        {
            var imageBox = (ImageBox)bindable;
            return imageBox.adjustViewSize;
        });

        /// <summary>
        /// OverlayThemeColor.
        /// </summary>
        public const string OverlayThemeColor = "OverlayColor";

        /// <summary>
        /// ResourceReady event.
        /// </summary>
        private EventHandler<ResourceReadyEventArgs> resourceReadyHandler;

        /// <summary>
        /// ResourceReady event callback.
        /// </summary>
        private ResourceReadyEventCallbackType resourceReadyEventCallback;

        /// <summary>
        /// Delegate for ResourceReady event from native.
        /// Called only once immediately after image resource is decoded and ready.
        /// </summary>
        /// <param name="data">The data.</param>
        private delegate void ResourceReadyEventCallbackType(IntPtr data);

        /// <summary>
        /// ScaleTypes enumeration.
        /// </summary>
        public enum ScaleTypes
        {
            /// <summary>
            /// Fill... Image is always filled by fitting to given height or width.
            /// </summary>
            Fill = 0,

            /// <summary>
            /// Fit... Image is fully visible.
            /// </summary>
            Fit = 1,

            /// <summary>
            /// Crop... Image is fully covered (cropped).
            /// </summary>
            Crop = 2,

            /// <summary>
            /// These aliases all share the value of Fit, so ApplyScaleType handles them exactly as
            /// Fit and a switch or comparison cannot tell them apart.
            /// </summary>
            FitCenter = Fit,
            FitInside = Fit,
            FixedAspectRatio = Fit,
            Center = Fit,
            // The name the VRView presentation (142) uses.
            CROP_TO_KEEP_ASPECT_RATIO = Crop,
        }

        /// <summary>
        /// ResourceLoadingStatus property.
        /// </summary>
        public LoadingStatusTypes LoadingStatus
        {
            get
            {
                // The native visual status integer is cast directly, so the numeric order of
                // LoadingStatusTypes (Preparing 0, Ready 1, Failed 2) has to match the native
                // status values.
                int t = Tizen.NUI.Interop.View.GetVisualResourceStatus(SwigCPtr, ImageBox.Property.IMAGE);
                return (LoadingStatusTypes)t;
            }
        }

        /// <summary>
        /// AlphaMaskUrl property.
        /// </summary>
        public string AlphaMaskUrl
        {
            get
            {
                return alphaMaskUrl;
            }

            set
            {
                // The field keeps the raw value for the getter, while the bindable property moves
                // it into the visual cache.
                alphaMaskUrl = value;
                AlphaMaskURL = alphaMaskUrl;
            }
        }

        /// <summary>
        /// ResourceUrl property.
        /// </summary>
        public string ResourceUrl
        {
            get
            {
                return resourceUrl;
            }

            set
            {
                // Order matters: the field is stored for the getter, SetValue drives
                // SetResourceUrl through the property callback, and ApplyScaleType then recomputes
                // pixel area and fitting mode for the new image. The getter returns the field,
                // which keeps an unexpanded "*Resource*" prefix even though the cache holds the
                // expanded path.
                resourceUrl = value;
                SetValue(ResourceUrlProperty, value);
                NotifyPropertyChanged();
                ApplyScaleType();
            }
        }

        /// <summary>
        /// SynchronousLoading property.
        /// This is use for small images.
        /// </summary>
        public bool SynchronousLoading
        {
            get
            {
                return synchronousLoading;
            }

            set
            {
                // The field serves the getter; the bindable callback caches the flag for the
                // visual.
                synchronousLoading = value;
                SetValue(SynchronousLoadingProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ScaleType property.
        /// </summary>
        public ScaleTypes ScaleType
        {
            get
            {
                return scaleType;
            }

            set
            {
                // ScaleType is not bindable; setting it only updates the field and reapplies the
                // pixel area and fitting mode, which for Crop also subscribes to resource-ready.
                scaleType = value;
                ApplyScaleType();
            }
        }

        /// <summary>
        /// PreMultipliedAlpha property.
        /// Set true if the image has pre multiplied alpha data.
        /// </summary>
        public bool PreMultipliedAlpha
        {
            get
            {
                return preMultipliedAlpha;
            }

            set
            {
                preMultipliedAlpha = value;
                SetValue(PreMultipliedAlphaProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// UseOverlayColor property.
        /// </summary>
        public bool UseOverlayColor
        {
            get
            {
                return useOverlayColor;
            }

            set
            {
                // UseOverlayColor only chooses which color ApplyOverlayColor writes to the view's
                // Color.
                useOverlayColor = value;
                ApplyOverlayColor();
            }
        }

        /// <summary>
        /// OverlayColor property.
        /// </summary>
        [Obsolete("@Deprecated OverlayColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color OverlayColor
        {
            get
            {
                return overlayColor;
            }

            set
            {
                // Setting the color reapplies it at once, but only while UseOverlayColor is true;
                // otherwise the default color chip stays in effect.
                overlayColor = value;
                ApplyOverlayColor();
            }
        }

        /// <summary>
        /// ThemeOverlayColorPreset property.
        /// </summary>
        [Obsolete("@Deprecated ThemeOverlayColorPreset is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeOverlayColorPreset
        {
            get
            {
                // Both theme overlay accessors read and write the ThemeColor entry keyed by
                // OverlayThemeColor instead of any field of this class.
                return ThemeColor[OverlayThemeColor].ColorPreset;
            }

            set
            {
                ThemeColor[OverlayThemeColor].ColorPreset = value;
            }
        }

        /// <summary>
        /// ThemeOverlayColorChip property.
        /// </summary>
        [Obsolete("@Deprecated ThemeOverlayColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeOverlayColorChip
        {
            get
            {
                return ThemeColor[OverlayThemeColor].ColorChip;
            }

            set
            {
                ThemeColor[OverlayThemeColor].ColorChip = value;
            }
        }

        /// <summary>
        /// UnitPadding property.
        /// </summary>
        public Extents UnitPadding
        {
            get
            {
                return unitPadding;
            }

            set
            {
                unitPadding = value;
                // Each edge is converted from layout units to pixels by DisplayMetrics and cast to
                // ushort, so a negative or above-65535 pixel result wraps instead of clamping. A
                // null value throws when its edges are read.
                Padding = new Extents(
                    (ushort)DisplayMetrics.Instance.UnitToPixel((int)unitPadding.Start)
                    , (ushort)DisplayMetrics.Instance.UnitToPixel((int)unitPadding.End)
                    , (ushort)DisplayMetrics.Instance.UnitToPixel((int)unitPadding.Top)
                    , (ushort)DisplayMetrics.Instance.UnitToPixel((int)unitPadding.Bottom)
                );
            }
        }

        /// <summary>
        /// ImageBuffer Property.
        /// </summary>
        public ImageBuffer ImageBuffer
        {
            set
            {
                // imageBufferSize is set before ResourceUrl because ResourceUrl runs
                // ApplyScaleType, and for Crop, SetClipPixelArea prefers the buffer size over the
                // natural size. A null buffer clears the size and passes a null URL, which
                // SetResourceUrl turns into "" and answers with RemoveImage.
                isImageBufferURL = true;
                imageBufferSize = null;
                imageBufferSize = value?.GetSize();
                ResourceUrl = value?.GetTextureUrl();
                isImageBufferURL = false;
            }
        }

        /// <summary>
        /// ReleasePolicyType enumeration.
        /// </summary>
        public enum ReleasePolicyTypes
        {
            /// <summary>
            /// enums for release policy type.
            /// </summary>
            Detached = 0,

            /// <summary>
            /// enums for release policy type.
            /// </summary>
            Destroyed = 1,

            /// <summary>
            /// enums for release policy type.
            /// </summary>
            Never = 2
        }

        /// <summary>
        /// ReleasePolicyType property.
        /// </summary>
        public ReleasePolicyTypes ReleasePolicyType
        {
            get
            {
                // Conversion between the two enums is by numeric value, so Detached 0, Destroyed 1
                // and Never 2 map to the Tizen.NUI members with the same numbers.
                return (ReleasePolicyTypes)releasePolicy;
            }

            set
            {
                releasePolicy = (Tizen.NUI.ReleasePolicyType)value;
                // Assigning ReleasePolicy sends the value through ReleasePolicyProperty, which
                // caches it for the visual.
                ReleasePolicy = releasePolicy;
            }
        }

        /// <summary>
        /// CropToMask property.
        /// </summary>
        public bool CropToMask
        {
            get
            {
                return cropToMask;
            }

            set
            {
                // The field serves the getter; SetValue caches the key through InternalCropToMask.
                cropToMask = value;
                SetValue(CropToMaskProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <inheritdoc/>
        internal override bool CanBeChanged(string key)
        {
            // Names this class can change through state handling. The check is an exact,
            // case-sensitive comparison against each entry, and anything not listed falls back to
            // the base class.
            string[] strArray = {"LoadingStatusTypes", "ScaleTypes", "ReleasePolicyTypes", "AlphaMaskUrl", "ResourceUrl", "SynchronousLoading", "ScaleType", "PreMultipliedAlpha", "UseOverlayColor", ImageBox.OverlayThemeColor, "ThemeOverlayColorPreset", "ThemeOverlayColorChip", "UnitPadding", "ImageBuffer", "ReleasePolicyType", "CropToMask" };
            foreach (var target in strArray)
            {
                if (key == target)
                {
                    return true;
                }
            }

            return base.CanBeChanged(key);
        }

        /// <inheritdoc/>
        internal override void ApplyStateProperty(string changeState, FluxAnimationPlayer animator = null)
        {
            // A missing state or a missing current state property is logged and nothing is
            // applied.
            if (State == null)
            {
                FluxLogger.FatalP($"State is null");
                return;
            }

            StateProperty stateProperty = State.GetCurrentStateProperty();
            if (stateProperty == null)
            {
                FluxLogger.FatalP("Property of state [%s1] is null", s1: changeState);
                return;
            }
            // Animatable properties are set first through SetPropertyBoost, then unanimatable ones
            // through SetProperty; each group is skipped when empty.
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

        private void Initialize()
        {
            // Defaults are assigned through the public setters so each bindable callback runs.
            // ResourceUrl = null reaches SetResourceUrl as "", which matches the initial
            // _resourceUrl and changes nothing. CropToMask = true is cached, but no processor pass
            // is scheduled until a non-empty URL arrives.
            SynchronosLoading = false;
            PreMultipliedAlpha = false;
            ResourceUrl = null;
            AlphaMaskUrl = null;
            CropToMask = true;
            ReleasePolicy = Tizen.NUI.ReleasePolicyType.Detached;
            // Both resize policies are fixed, so the view keeps its assigned size rather than
            // taking the image's size.
            WidthResizePolicy = ResizePolicyType.Fixed;
            HeightResizePolicy = ResizePolicyType.Fixed;
        }

        /// <summary>
        /// Only these keys are copied from outside maps into the cache by
        /// MergeCachedImageVisualProperty. Corner radius, borderline and the image fitting-mode key
        /// written by UpdateImage() are not mirrored back into the cache from native maps.
        /// </summary>
        private static readonly List<int> cachedImagePropertyKeyList = new List<int>()
        {
            Visual.Property.Type,
            ImageVisualProperty.URL,
            ImageVisualProperty.AlphaMaskURL,
            ImageVisualProperty.CropToMask,
            Visual.Property.VisualFittingMode,
            ImageVisualProperty.DesiredWidth,
            ImageVisualProperty.DesiredHeight,
            ImageVisualProperty.ReleasePolicy,
            ImageVisualProperty.WrapModeU,
            ImageVisualProperty.WrapModeV,
            ImageVisualProperty.SynchronousLoading,
            ImageVisualProperty.OrientationCorrection,
            NpatchImageVisualProperty.Border,
            NpatchImageVisualProperty.BorderOnly,
        };
        /// <summary>
        /// Created lazily on first write and disposed and reset whenever a full image map replaces
        /// it; null means nothing has been cached yet, and every getter then falls back to its
        /// default.
        /// </summary>
        internal PropertyMap cachedImagePropertyMap;

        /// <summary>
        /// Native action identifiers used by Reload, Play, Pause and Stop; they are fetched once
        /// per instance when it is constructed.
        /// </summary>
        private int ActionReload { get; set; } = Interop.ImageView.ImageVisualActionReloadGet();
        private int ActionPlay { get; set; } = Interop.AnimatedImageView.AnimatedImageVisualActionPlayGet();
        private int ActionPause { get; set; } = Interop.AnimatedImageView.AnimatedImageVisualActionPauseGet();
        private int ActionStop { get; set; } = Interop.AnimatedImageView.AnimatedImageVisualActionStopGet();
        private bool adjustViewSize = false;
        private bool synchronousLoading = false;
        private bool preMultipliedAlpha = false;
        private string resourceUrl = null;
        private string alphaMaskUrl = null;
        private bool useOverlayColor = true;
        private Color overlayColor = null;
        private Tizen.NUI.ReleasePolicyType releasePolicy = Tizen.NUI.ReleasePolicyType.Detached;
        private ScaleTypes scaleType = ScaleTypes.Fill;
        /// <summary>
        /// Name of the color chip applied when no overlay color is in use.
        /// </summary>
        private readonly string overlayDefaultColor = "OverlayColorWhite";
        /// <summary>
        /// Set only by the ImageBuffer setter; when non-null it replaces the natural image size in
        /// the crop calculation.
        /// </summary>
        private Size2D imageBufferSize = null;
        private bool isImageBufferURL = false;
        private Extents unitPadding = null;
        private bool cropToMask = true;
        /// <summary>
        /// Reused buffer passed to the crop calculation so each call does not allocate a new
        /// Size2D.
        /// </summary>
        private readonly Size2D imageSize2D = new Size2D(0, 0);

        /// <summary>
        /// Dirty flag: true when the cache holds values not yet pushed to the native visual.
        /// UpdateImage() does nothing while it is false.
        /// </summary>
        internal bool imagePropertyUpdatedFlag = false;
        /// <summary>
        /// True while UpdateImage is subscribed to the one-shot processor event, so repeated writes
        /// in one frame subscribe only once.
        /// </summary>
        private bool imagePropertyUpdateProcessAttachedFlag = false;

        /// <summary>
        /// The expanded URL last applied. It starts as "" so that an initial null or empty URL is
        /// treated as no change.
        /// </summary>
        private string _resourceUrl = "";
        /// <summary>
        /// -1 means not set. The aspect-ratio correction in UpdateImage() runs only when both
        /// desired width and height are set.
        /// </summary>
        private int _desired_width = -1;
        private int _desired_height = -1;

        #region defining constructor
        /// <summary>
        /// ImageBox constructor.
        /// </summary>
        public ImageBox()
           : this(Interop.ImageView.ImageView_New__SWIG_0(), true)
        {
                // Initialize runs after the native view is created, and any exception left pending
                // by the native calls is rethrown afterwards.
                Initialize();
                if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// ImageBox contructor with url.
        /// </summary>
        /// <param name="url">image resource url.</param>
        public ImageBox(string url)
       : this(Interop.ImageView.New(url), true)
        {
                // Initialize first resets ResourceUrl to null, which is a no-op on a new instance,
                // and then the url is assigned through the normal setter path so it is cached and
                // expanded.
                Initialize();
                ResourceUrl = url;
                if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
        }
        #endregion

        /// <inheritdoc/>
        public override void UpdateLayout()
        {
            // Crop depends on the view size, so the clipped pixel area is recomputed on each
            // layout; other scale types keep a full pixel area.
            if (ScaleType == ScaleTypes.Crop)
            {
                SetClipPixelArea();
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Only explicit disposal releases the border, selectors, the resource-ready
            // subscription and the processor subscription. That keeps a pending processor event
            // from calling UpdateImage on a disposed object.
            if (type == DisposeTypes.Explicit)
            {
                _border?.Dispose();
                _border = null;

                borderSelector?.Reset(this);

                resourceUrlSelector?.Reset(this);

                imagePropertyUpdatedFlag = false;
                ResourceReady -= OnResourceReadyForClipArea;
                if (imagePropertyUpdateProcessAttachedFlag)
                {
                    ProcessorController.Instance.ProcessorOnceEvent -= UpdateImage;
                    imagePropertyUpdateProcessAttachedFlag = false;
                }
                cachedImagePropertyMap?.Dispose();
                cachedImagePropertyMap = null;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Reloads the image.
        /// </summary>
        public void Reload()
        {
            // Pending cached changes are flushed first so the action targets the current visual.
            // The 0 argument is passed as the action's attribute value.
            UpdateImage();
            using (var actionValue = new PropertyValue(0))
            {
                DoAction(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, ActionReload, actionValue);
            }
        }

        /// <summary>
        /// Plays the animated image.
        /// </summary>
        public void Play()
        {
            // Flushes pending changes first, like Reload, and then sends the animated-image play
            // action to the IMAGE visual.
            UpdateImage();
            using (var actionValue = new PropertyValue(0))
            {
                DoAction(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, ActionPlay, actionValue);
            }
        }

        /// <summary>
        /// Pauses the animated image.
        /// </summary>
        public void Pause()
        {
            // Flushes pending changes, then sends the pause action to the IMAGE visual.
            UpdateImage();
            using (var actionValue = new PropertyValue(0))
            {
                DoAction(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, ActionPause, actionValue);
            }
        }

        /// <summary>
        /// Stops the animated image.
        /// </summary>
        public void Stop()
        {
            // Flushes pending changes, then sends the stop action to the IMAGE visual.
            UpdateImage();
            using (var actionValue = new PropertyValue(0))
            {
                DoAction(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, ActionStop, actionValue);
            }
        }

        /// <inheritdoc/>
        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                // The overlay theme key is handled here by setting OverlayColor. Any other key
                // goes to the base class, and false is returned only when the base does not handle
                // it either.
                case OverlayThemeColor:
                    OverlayColor = color;
                    return true;
                default:
                    if (base.SetColorByPropertyInternal(property, color))
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// ResourceReady event. Never unregister the lamda "ResourceReady += (s, e) => {}" because it will never called due to its private lambda event!
        /// Called only once immediately after image resource is decoded and ready.
        /// </summary>
        public event EventHandler<ResourceReadyEventArgs> ResourceReady
        {
            add
            {
                // The log line is written on every subscription, not only the first.
                FluxLogger.InfoP("ImageBox [ID: %d1, URL: %s1] added to scene: boolean[%d2]", (int)ID, Convert.ToInt32(IsOnWindow), s1: ResourceUrl);

                // The native signal is connected only when the first managed handler is added. The
                // delegate is kept in resourceReadyEventCallback so it stays alive while native
                // code can call it.
                if (resourceReadyHandler == null)
                {
                    resourceReadyEventCallback = OnResourceReady;
                    using (var signal = ResourceReadySignal(this))
                        signal?.Connect(resourceReadyEventCallback);
                }

                resourceReadyHandler += value;
            }

            remove
            {
                // The native callback is disconnected only after the last managed handler is
                // removed and the signal still has connections. A later add connects it again
                // because resourceReadyHandler is null once more.
                resourceReadyHandler -= value;

                using (var signal = ResourceReadySignal(this))
                {
                    if (resourceReadyHandler == null && signal?.Empty() == false)
                    {
                        if (resourceReadyEventCallback != null)
                        {
                            signal?.Disconnect(resourceReadyEventCallback);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This event arguments should not be used.
        /// </summary>
        public class ResourceReadyEventArgs : EventArgs
        {
        }

        /// <summary>
        /// Called only once immediately after image resource is decoded and ready.
        /// </summary>
        /// <param name="data">The ImageBox instance.</param>
        private void OnResourceReady(IntPtr data)
        {
            // Raises the managed event once for each native notification; the native data pointer
            // is not used.
            if (resourceReadyHandler != null)
            {
                ResourceReadyEventArgs arg = new ResourceReadyEventArgs();
                resourceReadyHandler(this, arg);
            }
        }

        private void ApplyScaleType()
        {
            // The crop handler is removed first so repeated calls do not stack subscriptions.
            // Removing a handler that was never added has no effect.
            ResourceReady -= OnResourceReadyForClipArea;

            switch (scaleType)
            {
                case ScaleTypes.Fit:
                    PixelArea = new RelativeVector4(0.0f, 0.0f, 1.0f, 1.0f);
                    FittingMode = FittingModeType.ShrinkToFit;
                    break;
                // Crop subscribes to resource-ready so the area is recomputed once the image
                // loads, and also calls SetClipPixelArea right away in case it is already loaded.
                // Before that, the call returns early.
                case ScaleTypes.Crop:
                    ResourceReady += OnResourceReadyForClipArea;
                    FittingMode = FittingModeType.Fill;
                    SetClipPixelArea();
                    break;
                // Fill and any other value that is not Fit or Crop show the full image area
                // stretched with Fill fitting.
                default:
                    PixelArea = new RelativeVector4(0.0f, 0.0f, 1.0f, 1.0f);
                    FittingMode = FittingModeType.Fill;
                    break;
            }
        }

        private void OnResourceReadyForClipArea(object sender, ResourceReadyEventArgs e)
        {
            // Both conditions are checked again because the event can fire for a failed load or
            // after the scale type changed.
            if (LoadingStatus == LoadingStatusTypes.Ready && scaleType == ScaleTypes.Crop)
            {
                SetClipPixelArea();
            }
        }

        private void SetClipPixelArea()
        {
            // Before the resource is Ready no size is known, so the call is logged and skipped;
            // OnResourceReadyForClipArea calls it again later.
            if (LoadingStatus != LoadingStatusTypes.Ready)
            {
                FluxLogger.InfoP("ID[%d1], LoadingStatus: %s1 --> skip", (int)ID, s1: LoadingStatus.ToString());
                return;
            }

            Vector3 imageSize = null;

            // image buffer size
            if (imageBufferSize != null)
            {
                imageSize = new Vector3()
                {
                    Width = imageBufferSize.Width,
                    Height = imageBufferSize.Height,
                };
            }
            else
            {
                imageSize = this.GetNaturalSize();
            }

            // A zero image or view dimension falls back to the full pixel area instead of dividing
            // by zero in the crop calculation.
            if (imageSize == null || imageSize.Width == 0 || imageSize.Height == 0 || SizeWidth.Equals(0f) || SizeHeight.Equals(0f))
            {
                FluxLogger.ErrorP("Image size is null or zero");
                PixelArea = new RelativeVector4(0.0f, 0.0f, 1.0f, 1.0f);
            }
            else
            {
                FluxLogger.InfoP("ID[%d1], imageSize: [%d2 x %d3]", (int)ID, (int)imageSize.Width, (int)imageSize.Height);
                // An image smaller than the view in both dimensions is shown whole, for example
                // 300x200 in a 400x400 view. If only one dimension is smaller, such as 500x200 in
                // 400x400, the crop calculation still runs.
                if (imageSize.Width < SizeWidth && imageSize.Height < SizeHeight)
                {
                    FluxLogger.ErrorP("Image size is smaller than view size. Apply a different mode according to UX spec");
                    PixelArea = new RelativeVector4(0.0f, 0.0f, 1.0f, 1.0f);
                    return;
                }

                // Float sizes are truncated to integers before the crop area is computed from the
                // view size and image size.
                imageSize2D.Width = (int)imageSize.Width;
                imageSize2D.Height = (int)imageSize.Height;
                PixelArea = Utility.CalculateCropPixelArea(SizeWidth, SizeHeight, imageSize2D);
            }
        }

        private void ApplyOverlayColor()
        {
            // With no overlay color, or with UseOverlayColor off, the view color falls back to the
            // default chip color instead of being cleared.
            if (useOverlayColor && overlayColor != (Color)null)
            {
                base.Color = overlayColor;
            }
            else
            {
                base.Color = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.GetColor(overlayDefaultColor);
            }
        }

        private PropertyMap ImageMap
        {
            get
            {
                // ImageMap goes through the bindable property, whose callback calls
                // InternalImageMap.
                return GetValue(ImageMapProperty) as PropertyMap;
            }

            set
            {
                SetValue(ImageMapProperty, value);
                NotifyPropertyChanged();
            }
        }

        private PropertyMap InternalImageMap
        {
            get
            {
                // Reading flushes pending cached changes, reads the native IMAGE map, and copies
                // the known keys back into the cache. While an n-patch border is set it returns
                // null.
                if (_border == null)
                {
                    UpdateImage();
                    PropertyMap map = new PropertyMap();
                    using (PropertyValue val = GetProperty(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE))
                    {
                        val?.Get(map);
                    }
                    if (map != null)
                    {
                        MergeCachedImageVisualProperty(map);
                    }
                    return map;
                }
                return null;
            }

            set
            {
                // The setter applies the map to the native view immediately, then replaces the
                // cache with the listed keys from that map and clears the dirty flag, so earlier
                // cached keys do not get reapplied.
                if (_border == null)
                {
                    using (var orgMap = new PropertyValue(value))
                    {
                        SetProperty(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, orgMap);
                    }
                    imagePropertyUpdatedFlag = false;
                    cachedImagePropertyMap?.Dispose();
                    cachedImagePropertyMap = null;
                    MergeCachedImageVisualProperty(value);
                    NotifyPropertyChanged();
                }
            }
        }

        private PropertyMap Image
        {
            get
            {
                // Image is unavailable while a border is set: the getter returns null and the
                // setter does nothing.
                if (_border == null)
                {
                    return (PropertyMap)GetValue(ImageProperty);
                }
                return null;
            }

            set
            {
                if (_border == null)
                {
                    SetValue(ImageProperty, value);
                    NotifyPropertyChanged();
                }
            }
        }

        private RelativeVector4 PixelArea
        {
            get
            {
                // A new RelativeVector4 carrying the OnPixelAreaChanged callback is returned, so
                // changing one of its components writes the whole area back through the setter.
                RelativeVector4 relativeVector = (RelativeVector4)GetValue(PixelAreaProperty);
                return new RelativeVector4(OnPixelAreaChanged, relativeVector.X, relativeVector.Y, relativeVector.Z, relativeVector.W);
            }

            set
            {
                SetValue(PixelAreaProperty, value);
                NotifyPropertyChanged();
            }
        }

        private RelativeVector4 internalPixelArea;

        private Rectangle Border
        {
            get
            {
                // With no border, null is returned; otherwise the copy carries OnBorderChanged so
                // editing it sets Border again.
                Rectangle rectangle = (Rectangle)GetValue(BorderProperty);
                if ((Rectangle)null == rectangle)
                {
                    return null;
                }
                return new Rectangle(OnBorderChanged, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }

            set
            {
                SetValue(BorderProperty, value);
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Non-null switches UpdateImage() to an NPatch visual and blocks the Image and ImageMap
        /// properties.
        /// </summary>
        private Rectangle _border;
        private TriggerableSelector<string> resourceUrlSelector;
        private TriggerableSelector<Rectangle> borderSelector;

        private bool BorderOnly
        {
            get
            {
                return (bool)GetValue(BorderOnlyProperty);
            }

            set
            {
                SetValue(BorderOnlyProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Forwards to SynchronousLoading, so the property path is the same as the public one.
        /// </summary>
        private bool SynchronosLoading
        {
            get
            {
                return SynchronousLoading;
            }

            set
            {
                SynchronousLoading = value;
            }
        }

        private bool OrientationCorrection
        {
            get
            {
                return (bool)GetValue(OrientationCorrectionProperty);
            }

            set
            {
                SetValue(OrientationCorrectionProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Passing shown as false hides the view right after the native handle is wrapped.
        /// </summary>
        internal ImageBox(IntPtr cPtr, bool cMemoryOwn, bool shown = true) : base(cPtr, cMemoryOwn)
        {
            if(!shown)
            {
                SetVisible(false);
            }
        }

        /// <summary>
        /// Downcasts a handle to ImageView handle.
        /// If handle points to a ImageView object the downcast produces valid
        /// handle. If not the returned handle is left uninitialized.
        /// </summary>
        /// <param name="handle">Handle to an object.</param>
        /// <returns>Handle to a ImageView or an uninitialized handle.</returns>
        private static ImageView DownCast(BaseHandle handle)
        {
            // A null handle throws. A handle whose managed object is not an ImageView yields null.
            if ((BaseHandle)null == handle)
            {
                throw new ArgumentNullException(nameof(handle));
            }

            ImageView ret = Registry.GetManagedBaseHandleFromNativePtr(handle) as ImageView;
            if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }
        private void SetImage(string url)
        {
            // A null url throws, and a url containing ".json" is logged and rejected with no
            // change.
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }

            if (url.Contains(".json"))
            {
                FluxLogger.FatalP("[ERROR] Please DO NOT set lottie file in ImageView! This is temporary checking, will be removed soon!");
                return;
            }

            // The native image is set directly, then ResourceUrl is assigned so the cache, the
            // scale type and the getter follow the same URL.
            Interop.ImageView.SetImage(SwigCPtr, url);
            if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            ResourceUrl = url;
        }

        private bool IsResourceReady()
        {
            // Asks the native view whether its resources are ready and rethrows any exception left
            // pending by that call.
            bool ret = Interop.View.IsResourceReady(SwigCPtr);
            if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        private string AlphaMaskURL
        {
            get
            {
                return GetValue(AlphaMaskURLProperty) as string;
            }
            set
            {
                SetValue(AlphaMaskURLProperty, value);
                NotifyPropertyChanged();
            }
        }

        private string InternalAlphaMaskURL
        {
            get
            {
                // Returns "" when no alpha mask URL has been cached.
                string str = "";
                using (var value = GetCachedImageVisualProperty(ImageVisualProperty.AlphaMaskURL))
                {
                    value?.Get(out str);
                }
                return str;
            }
            set
            {
                // A null URL is cached as "".
                using (var map = new PropertyValue(value ?? ""))
                {
                    UpdateImage(ImageVisualProperty.AlphaMaskURL, map);
                }
                // If CropToMask property value is null, a mask contour will be flashed for the first time when the alpha mask image is ready.
                // This code is for preventing to flash that. default value of the CropToMask is true.
                using PropertyValue cropToMaskValue = GetCachedImageVisualProperty(ImageVisualProperty.CropToMask);
                if (cropToMaskValue is null)
                {
                    using PropertyValue tempMap = new PropertyValue(true);
                    UpdateImage(ImageVisualProperty.CropToMask, tempMap);
                }
            }
        }

        private bool InternalCropToMask
        {
            get
            {
                // Returns false when the key is not cached, even though Initialize caches true.
                bool value = false;
                using (var val = GetCachedImageVisualProperty(ImageVisualProperty.CropToMask))
                {
                    val?.Get(out value);
                }
                return value;
            }
            set
            {
                using (var map = new PropertyValue(value))
                {
                    UpdateImage(ImageVisualProperty.CropToMask, map);
                }
            }
        }

        private VisualFittingModeType ConvertFittingModetoVisualFittingMode(FittingModeType value)
        {
            // Maps each FittingModeType to its visual equivalent; any value not listed becomes
            // Fill.
            switch (value)
            {
                case FittingModeType.ShrinkToFit:
                    return VisualFittingModeType.FitKeepAspectRatio;
                case FittingModeType.ScaleToFill:
                    return VisualFittingModeType.OverFitKeepAspectRatio;
                case FittingModeType.Center:
                    return VisualFittingModeType.Center;
                case FittingModeType.Fill:
                    return VisualFittingModeType.Fill;
                case FittingModeType.FitHeight:
                    return VisualFittingModeType.FitHeight;
                case FittingModeType.FitWidth:
                    return VisualFittingModeType.FitWidth;
            }

            return VisualFittingModeType.Fill;
        }

        /// <summary>
        /// Inverse of the mapping above, except that an unlisted visual value becomes ShrinkToFit
        /// rather than Fill.
        /// </summary>
        private FittingModeType ConvertVisualFittingModetoFittingMode(VisualFittingModeType value)
        {
            switch (value)
            {
                case VisualFittingModeType.FitKeepAspectRatio:
                    return FittingModeType.ShrinkToFit;
                case VisualFittingModeType.OverFitKeepAspectRatio:
                    return FittingModeType.ScaleToFill;
                case VisualFittingModeType.Center:
                    return FittingModeType.Center;
                case VisualFittingModeType.Fill:
                    return FittingModeType.Fill;
                case VisualFittingModeType.FitHeight:
                    return FittingModeType.FitHeight;
                case VisualFittingModeType.FitWidth:
                    return FittingModeType.FitWidth;
            }

            return FittingModeType.ShrinkToFit;
        }

        private FittingModeType FittingMode
        {
            get
            {
                return (FittingModeType)GetValue(FittingModeProperty);
            }

            set
            {
                SetValue(FittingModeProperty, value);
                NotifyPropertyChanged();
            }
        }

        private FittingModeType InternalFittingMode
        {
            get
            {
                // With nothing cached the value stays Fill, which converts back to
                // FittingModeType.Fill.
                int value = (int)VisualFittingModeType.Fill;

                using (var val = GetCachedImageVisualProperty(Visual.Property.VisualFittingMode))
                {
                    val?.Get(out value);
                }

                return ConvertVisualFittingModetoFittingMode((VisualFittingModeType)value);
            }

            set
            {
                // Cached under the visual fitting mode key, which UpdateImage() does not
                // overwrite; the desired-size path writes the separate image fitting mode key.
                VisualFittingModeType imageFittingMode = ConvertFittingModetoVisualFittingMode(value);
                using (var map = new PropertyValue((int)(imageFittingMode)))
                {
                    UpdateImage(Visual.Property.VisualFittingMode, map);
                }
            }
        }

        private int DesiredWidth
        {
            get
            {
                return (int)GetValue(DesiredWidthProperty);
            }

            set
            {
                SetValue(DesiredWidthProperty, value);
                NotifyPropertyChanged();
            }
        }

        private int InternalDesiredWidth
        {
            get
            {
                // When both desired dimensions are set, pending changes are flushed so the
                // aspect-corrected width is in the cache. The cached value is then written into
                // _desired_width. For example, after 400x400 is requested for a 1920x1080 image,
                // the read returns 711 and _desired_width becomes 711.
                if (_desired_width != -1 && _desired_height != -1)
                {
                    UpdateImage();
                }
                using var value = GetCachedImageVisualProperty(ImageVisualProperty.DesiredWidth);
                value?.Get(out _desired_width);
                return _desired_width;
            }
            set
            {
                // Only a change is cached. _desired_width is updated first because UpdateImage()
                // uses it, not the cached value, for the aspect calculation.
                if (_desired_width != value)
                {
                    _desired_width = value;
                    using var map = new PropertyValue(value);
                    UpdateImage(ImageVisualProperty.DesiredWidth, map);
                }
            }
        }

        private int DesiredHeight
        {
            get
            {
                return (int)GetValue(DesiredHeightProperty);
            }

            set
            {
                SetValue(DesiredHeightProperty, value);
                NotifyPropertyChanged();
            }
        }

        private int InternalDesiredHeight
        {
            get
            {
                // Mirrors the width getter: flush when both dimensions are set, then write the
                // cached height into _desired_height and return it.
                if (_desired_width != -1 && _desired_height != -1)
                {
                    UpdateImage();
                }
                using var value = GetCachedImageVisualProperty(ImageVisualProperty.DesiredHeight);
                value?.Get(out _desired_height);
                return _desired_height;
            }
            set
            {
                // Only a change is cached, and _desired_height is updated before caching so the
                // next flush uses it.
                if (_desired_height != value)
                {
                    _desired_height = value;
                    using var map = new PropertyValue(value);
                    UpdateImage(ImageVisualProperty.DesiredHeight, map);
                }
            }
        }

        private ReleasePolicyType ReleasePolicy
        {
            get
            {
                return (ReleasePolicyType)GetValue(ReleasePolicyProperty);
            }

            set
            {
                SetValue(ReleasePolicyProperty, value);
                NotifyPropertyChanged();
            }
        }

        private ReleasePolicyType InternalReleasePolicy
        {
            get
            {
                // Returns 0, which casts to the first ReleasePolicyType value, when nothing is
                // cached.
                int value = 0;
                using (var val = GetCachedImageVisualProperty(ImageVisualProperty.ReleasePolicy))
                {
                    val?.Get(out value);
                }
                return (ReleasePolicyType)value;
            }
            set
            {
                using (var map = new PropertyValue((int)value))
                {
                    UpdateImage(ImageVisualProperty.ReleasePolicy, map);
                }
            }
        }

        private WrapModeType WrapModeU
        {
            get
            {
                return (WrapModeType)GetValue(WrapModeUProperty);
            }

            set
            {
                SetValue(WrapModeUProperty, value);
                NotifyPropertyChanged();
            }
        }

        private WrapModeType InternalWrapModeU
        {
            get
            {
                // Returns 0 cast to WrapModeType when the key is not cached.
                int value = 0;
                using (var val = GetCachedImageVisualProperty(ImageVisualProperty.WrapModeU))
                {
                    val?.Get(out value);
                }
                return (WrapModeType)value;
            }
            set
            {
                using (var map = new PropertyValue((int)value))
                {
                    UpdateImage(ImageVisualProperty.WrapModeU, map);
                }
            }
        }

        private WrapModeType WrapModeV
        {
            get
            {
                return (WrapModeType)GetValue(WrapModeVProperty);
            }

            set
            {
                SetValue(WrapModeVProperty, value);
                NotifyPropertyChanged();
            }
        }

        private WrapModeType InternalWrapModeV
        {
            get
            {
                // Same fallback as WrapModeU: 0 cast to WrapModeType when uncached.
                int value = 0;
                using (var val = GetCachedImageVisualProperty(ImageVisualProperty.WrapModeV))
                {
                    val?.Get(out value);
                }
                return (WrapModeType)value;
            }
            set
            {
                using (var map = new PropertyValue((int)value))
                {
                    UpdateImage(ImageVisualProperty.WrapModeV, map);
                }
            }
        }

        private bool AdjustViewSize
        {
            get
            {
                return (bool)GetValue(AdjustViewSizeProperty);
            }
            set
            {
                SetValue(AdjustViewSizeProperty, value);
                NotifyPropertyChanged();
            }
        }

        private Selector<string> ResourceUrlSelector
        {
            // The getter looks up the selector against the NUI ImageView ResourceUrlProperty
            // rather than this class's own ResourceUrlProperty.
            get => GetSelector(resourceUrlSelector, Tizen.NUI.BaseComponents.ImageView.ResourceUrlProperty);
            set
            {
                // The previous selector is reset before anything else, so a null value only stops
                // state-driven URL changes and keeps the current URL.
                resourceUrlSelector?.Reset(this);

                if (value == null)
                {
                    // Do not restore to default value.
                    return;
                }

                // A selector with a value for all states is applied once; otherwise SetResourceUrl
                // is called by the TriggerableSelector whenever the state changes.
                if (value.HasAll())
                {
                    SetResourceUrl(value.All);
                }
                else
                {
                    resourceUrlSelector = new TriggerableSelector<string>(this, value, SetResourceUrl);
                }
            }
        }

        #region overriding and Downcast
        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Tizen.NUI.BaseComponents.ViewStyle CreateViewStyle()
        {
            return new ImageViewStyle();
        }
        #endregion

        #region implementation
        private void SetImage(string url, Uint16Pair size)
        {
            // Unlike the one-argument overload, a null url throws NullReferenceException from
            // Contains rather than ArgumentNullException.
            if (url.Contains(".json"))
            {
                FluxLogger.FatalP("[ERROR] Please DO NOT set lottie file in ImageView! This is temporary checking, will be removed soon!");
                return;
            }

            // The size is passed to the native call, and ResourceUrl is then set so the cached
            // visual uses the same URL.
            Interop.ImageView.SetImage(SwigCPtr, url, Uint16Pair.getCPtr(size));
            if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            ResourceUrl = url;
        }

        private ViewResourceReadySignal ResourceReadySignal(global::Tizen.NUI.BaseComponents.View view)
        {
            // The native signal is wrapped without taking ownership (false), and each caller
            // disposes the wrapper in a using block.
            global::Tizen.NUI.ViewResourceReadySignal ret = new global::Tizen.NUI.ViewResourceReadySignal(Interop.View.ResourceReadySignal(global::Tizen.NUI.BaseComponents.View.getCPtr(view)), false);
            if (NDalicPINVOKE.SWIGPendingException.Pending) throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        internal override void ApplyCornerRadius()
        {
            // After the base applies the radius, the IMAGE visual gets it too through the
            // update-property action, without rebuilding the visual. A null radius is sent as an
            // empty PropertyValue.
            base.ApplyCornerRadius();
            if (backgroundExtraData == null)
            {
                return;
            }

            // CornerRadiusPolicy is sent with the radius so the visual reads the radius values the
            // same way the background does.
            var cornerRadiusValue = backgroundExtraData.CornerRadius == null ? new PropertyValue() : new PropertyValue(backgroundExtraData.CornerRadius);
            var cornerRadiusPolicyValue = new PropertyValue((int)backgroundExtraData.CornerRadiusPolicy);
            var imageMap = new PropertyMap();
            imageMap[Visual.Property.CornerRadius] = cornerRadiusValue;
            imageMap[Visual.Property.CornerRadiusPolicy] = cornerRadiusPolicyValue;
            var imageValue = new PropertyValue(imageMap);
            DoAction(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, Interop.Visual.GetActionUpdateProperty(), imageValue);
            imageValue.Dispose();
            imageMap.Dispose();
            cornerRadiusValue.Dispose();
            cornerRadiusPolicyValue.Dispose();
        }

        internal override void ApplyBorderline()
        {
            // After the base applies the borderline, width, color and offset are pushed to the
            // IMAGE visual the same way; a null color is sent as black.
            base.ApplyBorderline();
            if (backgroundExtraData == null)
            {
                return;
            }

            var borderlineWidthValue = new PropertyValue(backgroundExtraData.BorderlineWidth);
            var borderlineColorValue = backgroundExtraData.BorderlineColor == null ? new PropertyValue(Tizen.NUI.Color.Black) : new PropertyValue(backgroundExtraData.BorderlineColor);
            var borderlineOffsetValue = new PropertyValue(backgroundExtraData.BorderlineOffset);
            var imageMap = new PropertyMap();
            imageMap[Visual.Property.BorderlineWidth] = borderlineWidthValue;
            imageMap[Visual.Property.BorderlineColor] = borderlineColorValue;
            imageMap[Visual.Property.BorderlineOffset] = borderlineOffsetValue;
            var imageValue = new PropertyValue(imageMap);
            DoAction(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, Interop.Visual.GetActionUpdateProperty(), imageValue);
            imageValue.Dispose();
            imageMap.Dispose();
            borderlineWidthValue.Dispose();
            borderlineColorValue.Dispose();
            borderlineOffsetValue.Dispose();
        }

        private Tizen.NUI.BaseComponents.ResourceLoadingStatusType GetResourceStatus()
        {
            // Same native status as LoadingStatus, but cast to the NUI ResourceLoadingStatusType.
            return (Tizen.NUI.BaseComponents.ResourceLoadingStatusType)Interop.View.GetVisualResourceStatus(SwigCPtr, ImageBox.Property.IMAGE);
        }

        /// <inheritdoc />
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void ReleaseSwigCPtr(System.Runtime.InteropServices.HandleRef swigCPtr)
        {
            // Releases the native object through the ImageView delete call.
            Interop.ImageView.DeleteImageView(swigCPtr);
        }

        private void SetResourceUrl(string value)
        {
            // Null is treated as "". A value starting with "*Resource*" has the prefix replaced by
            // the application's resource directory before the comparison.
            value = (value == null) ? "" : value;

            if (value.StartsWith("*Resource*"))
            {
                string resource = Applications.Application.Current.DirectoryInfo.Resource;
                value = value.Replace("*Resource*", resource);
            }

            //P2 - To prevent different handling behavior on ValueCreation and PropertyChanged
            if (_resourceUrl != value)
            {
                // The comparison uses the expanded value, so assigning the same URL again does
                // nothing and does not reload the image.
                _resourceUrl = value;

                // An empty URL removes the current image; a non-empty one is cached, and because
                // _resourceUrl is now non-empty, UpdateImage(key, value) can schedule the flush.
                if (string.IsNullOrEmpty(_resourceUrl))
                {
                    RemoveImage();
                }
                else
                {
                    using (var orgMap = new PropertyValue(value))
                    {
                        UpdateImage(ImageVisualProperty.URL, orgMap);
                    }
                    if (value.StartsWith("dali://") || value.StartsWith("enbuf://")) UpdateImage(); // Immediately change image instead of waiting for PropertyChangingProcessor() to execute. 
                }
            }
        }

        private void SetBorder(Rectangle value)
        {
            // Null or an equal rectangle is ignored, so a border cannot be cleared through this
            // method once set.
            if (value == (Rectangle)null || _border == value)
            {
                return;
            }
            // The first border is copied into a new Rectangle, and later borders overwrite it in
            // place, so _border is not shared with the caller's object.
            if (_border == null)
            {
                _border = new Rectangle(value);
            }
            else
            {
                _border.Set(value.X, value.Y, value.Width, value.Height);
            }
            // Once _border is non-null, UpdateImage() sets the visual type to NPatch and writes
            // the border again.
            UpdateImage(NpatchImageVisualProperty.Border, new PropertyValue(_border));
        }

        private void RemoveImage()
        {
            // Nothing happens unless a non-empty URL is cached; cachedImagePropertyMap is non-null
            // here because the URL was just found in it.
            var lastResource = "";
            using (var url = GetCachedImageVisualProperty(ImageVisualProperty.URL))
            {
                if (url?.Get(out lastResource) == true && !string.IsNullOrEmpty(lastResource))
                {
                    // The native image is cleared, the dirty flag reset and the processor
                    // subscription dropped, so a pending flush cannot bring the old image back.
                    // The cached URL becomes an empty value while the other cached keys remain.
                    var emptyMap = new PropertyValue();
                    SetProperty(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, emptyMap);
                    imagePropertyUpdatedFlag = false;
                    if (imagePropertyUpdateProcessAttachedFlag)
                    {
                        ProcessorController.Instance.ProcessorOnceEvent -= UpdateImage;
                        imagePropertyUpdateProcessAttachedFlag = false;
                    }
                    cachedImagePropertyMap[ImageVisualProperty.URL] = emptyMap;
                    emptyMap?.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates image property from static type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void UpdateImage(int key, PropertyValue value)
        {
            // A key of 0 is ignored. Otherwise the value replaces any earlier value for that key
            // and the cache is marked dirty.
            if ((key != 0))
            {
                if (cachedImagePropertyMap == null)
                {
                    cachedImagePropertyMap = new PropertyMap();
                }
                imagePropertyUpdatedFlag = true;
                cachedImagePropertyMap[key] = value;
                // The flush is scheduled only once per pending batch and only after a URL exists.
                // Changes made before that wait in the cache until SetResourceUrl caches a URL and
                // schedules it.
                if (!string.IsNullOrEmpty(_resourceUrl) && !imagePropertyUpdateProcessAttachedFlag)
                {
                    imagePropertyUpdateProcessAttachedFlag = true;
                    ProcessorController.Instance.ProcessorOnceEvent += UpdateImage;
                    // KeepRendering is requested when a window is installed, so a frame is
                    // produced and the one-shot processor event gets to run.
                    if (Window.IsInstalled()) Window.Instance.KeepRendering(0.0f);
                }
            }
        }

        private void UpdateImage(object source, EventArgs e)
        {
            // The attached flag is cleared after the flush, so the next cached change subscribes
            // again.
            UpdateImage();
            imagePropertyUpdateProcessAttachedFlag = false;
        }

        // This method will make the image visual immediately.
        /// <summary>
        /// Updates image property at once.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void UpdateImage()
        {
            // The dirty flag is cleared at the start, so the parameterless update pushes each
            // batch of cached changes once.
            if (!imagePropertyUpdatedFlag) return;
            imagePropertyUpdatedFlag = false;
            if (cachedImagePropertyMap == null)
            {
                cachedImagePropertyMap = new PropertyMap();
            }
            int type = -1;
            // Unless the cached type is AnimatedImage, a URL is required: with none the method
            // returns and the cached values wait. Otherwise the type is set to Image, or to NPatch
            // with the current border.
            if (!(GetCachedImageVisualProperty(Visual.Property.Type)?.Get(out type) ?? false) || type != (int)Visual.Type.AnimatedImage)
            {
                if (string.IsNullOrEmpty(_resourceUrl))
                {
                    return;
                }

                if (_border == null)
                {
                    using (var type_value = new PropertyValue((int)Visual.Type.Image))
                        cachedImagePropertyMap[Visual.Property.Type] = type_value;
                }
                else
                {
                    using (var type_value = new PropertyValue((int)Visual.Type.NPatch))
                        cachedImagePropertyMap[Visual.Property.Type] = type_value;
                    using (var borderValue = new PropertyValue(_border))
                        cachedImagePropertyMap[NpatchImageVisualProperty.Border] = borderValue;
                }
            }
            // Corner radius and borderline settings from the background data are copied into the
            // image visual, so the image is clipped and outlined like the background. Borderline
            // is copied only when its width is above 0.
            if (backgroundExtraData != null && backgroundExtraData.CornerRadius != null)
            {
                using (var cornerRadiusValue = new PropertyValue(backgroundExtraData.CornerRadius))
                using (var cornerRadiusPolicyValue = new PropertyValue((int)backgroundExtraData.CornerRadiusPolicy))
                {
                    cachedImagePropertyMap[Visual.Property.CornerRadius] = cornerRadiusValue;
                    cachedImagePropertyMap[Visual.Property.CornerRadiusPolicy] = cornerRadiusPolicyValue;
                }
            }
            if (backgroundExtraData != null && backgroundExtraData.BorderlineWidth > 0)
            {
                using (var borderlineWidthValue = new PropertyValue(backgroundExtraData.BorderlineWidth))
                using (var borderlineColorValue = new PropertyValue(backgroundExtraData.BorderlineColor))
                using (var borderlineOffsetValue = new PropertyValue(backgroundExtraData.BorderlineOffset))
                {
                    cachedImagePropertyMap[Visual.Property.BorderlineWidth] = borderlineWidthValue;
                    cachedImagePropertyMap[Visual.Property.BorderlineColor] = borderlineColorValue;
                    cachedImagePropertyMap[Visual.Property.BorderlineOffset] = borderlineOffsetValue;
                }
            }
            if (_desired_width != -1 && _desired_height != -1)
            {
                if (_resourceUrl != null)
                {
                    using Size2D imageSize = ImageLoader.GetOriginalImageSize(_resourceUrl, true);
                    // Desired size is adjusted to the image's aspect ratio. For 400x300 requested
                    // and a 1000x1000 image, image_tan 1.0 exceeds 0.75, so width stays 400 and
                    // height becomes 1000*400/1000 = 400. For 400x400 and 1920x1080, height stays
                    // 400 and width becomes 768000/1080 = 711 after integer division.
                    if (imageSize != null && imageSize.Height > 0 && imageSize.Width > 0 && _desired_width > 0 && _desired_height > 0)
                    {
                        int der_width, der_height;
                        var desired_tan = (float)_desired_height / (float)_desired_width;
                        var image_tan = (float)imageSize.Height / (float)imageSize.Width;
                        if (image_tan > desired_tan)
                        {
                            der_width = _desired_width;
                            der_height = (imageSize.Height * _desired_width) / imageSize.Width;
                        }
                        else
                        {
                            der_width = (imageSize.Width * _desired_height) / imageSize.Height;
                            der_height = _desired_height;
                        }
                        using (var desiredWidthValue = new PropertyValue(der_width))
                            cachedImagePropertyMap[ImageVisualProperty.DesiredWidth] = desiredWidthValue;
                        using (var desiredHeightValue = new PropertyValue(der_height))
                            cachedImagePropertyMap[ImageVisualProperty.DesiredHeight] = desiredHeightValue;
                        // Aspect-corrected sizes are paired with ScaleToFill under the image
                        // fitting mode key. If the original size cannot be read or any dimension
                        // is not positive, the failure is logged and the cached sizes stay as
                        // requested.
                        using (var fittingModeValue = new PropertyValue((int)FittingModeType.ScaleToFill))
                            cachedImagePropertyMap[ImageVisualProperty.FittingMode] = fittingModeValue;
                    }
                    else
                    {
                        FluxLogger.FatalP("[ERROR] Can't use DesiredSize when ImageLoading is failed.");
                    }
                }
            }
            // All the adjustments above only change the cache; UpdateImageMap is what sends them
            // to the native view.
            UpdateImageMap();
        }

        private void UpdateImageMap()
        {
            // The current native map is read, the cache is merged over it, and the result is
            // written back. Native keys the cache does not hold survive, while cached keys win.
            using var map = new PropertyMap();
            using (var value = Tizen.NUI.Object.GetProperty(SwigCPtr, Tizen.NUI.BaseComponents.ImageView.Property.IMAGE))
            {
                value?.Get(map);
            }
            if (cachedImagePropertyMap != null)
            {
                map?.Merge(cachedImagePropertyMap);
            }
            using (var orgMap = new PropertyValue(map))
            {
                SetProperty(Tizen.NUI.BaseComponents.ImageView.Property.IMAGE, orgMap);
            }
            // The listed keys of the merged map are copied back so the cache matches what the
            // native view was given.
            MergeCachedImageVisualProperty(map);
        }

        /// <summary>
        /// Gets visual property of image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual PropertyValue GetImageVisualProperty(int key)
        {
            // The cache is checked first. Only on a miss is the Image map consulted, and its
            // getter flushes pending changes and reads the native map, or yields null while a
            // border is set.
            PropertyValue result = GetCachedImageVisualProperty(key);
            if (result == null)
            {
                result = Image?.Find(key);
            }
            return result;
        }

        /// <summary>
        /// Gets visual property of cached map.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual PropertyValue GetCachedImageVisualProperty(int key)
        {
            // Returns null when nothing has been cached yet or the key is absent; callers treat
            // null as "use the default".
            return cachedImagePropertyMap?.Find(key);
        }

        /// <summary>
        /// Merges property map of outside to cached map.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void MergeCachedImageVisualProperty(PropertyMap map)
        {
            // A null map is ignored. Only keys in cachedImagePropertyKeyList that are present in
            // the map overwrite cached values; missing keys keep what the cache already had.
            if (map == null)
            {
                return;
            }
            if (cachedImagePropertyMap == null)
            {
                cachedImagePropertyMap = new PropertyMap();
            }
            foreach (int key in cachedImagePropertyKeyList)
            {
                PropertyValue value = map.Find(key);
                if (value != null)
                {
                    cachedImagePropertyMap[key] = value;
                }
            }
        }

        private void OnBorderChanged(int x, int y, int width, int height)
        {
            // Called when a component of a Rectangle returned by the Border getter changes, and
            // writes the whole rectangle back through the bindable property.
            Border = new Rectangle(x, y, width, height);
        }

        private void OnPixelAreaChanged(float x, float y, float z, float w)
        {
            // Called when a component of the vector returned by the PixelArea getter changes, and
            // sends the updated area back to the native property.
            PixelArea = new RelativeVector4(x, y, z, w);
        }
        #endregion
        #region defining constnat value and class
        private enum ImageType
        {
            // Tizen.NUI.BaseComponents.ImageView.ImageType
            Normal = 0,
            Specific,
            Npatch,
        }

        /// <summary>
        /// LoadingStatus enumeration.
        /// </summary>
        public enum LoadingStatusTypes
        {
            /// <summary>
            /// enums for LoadingStatus.
            /// </summary>
            Preparing = 0,
            /// <summary>
            /// Ready and Failed take the values 1 and 2. Because LoadingStatus casts the native
            /// integer directly, these positions have to keep matching the native status order.
            /// </summary>
            Ready,
            Failed,
            /// <summary>
            /// Each alias shares the value of Preparing or Ready, so comparisons against an alias
            /// behave exactly like comparisons against the member it names.
            /// </summary>
            PREPARING = Preparing,
            Defualt = Preparing,
            READY = Ready,
            Success = Ready,
        }

        private enum LoadingStatusType
        {
            Preparing = 0,
            Ready,
            Failed
        }

        /// <summary>
        /// Image property constant value. (This is temporary code for PropertyMap)
        /// </summary>
        private class Property
        {
            /// <summary>
            /// Native property indices, fetched once when the nested class is initialized and used
            /// by the bindable callbacks, LoadingStatus and GetResourceStatus.
            /// </summary>
            internal static readonly int IMAGE = Interop.ImageView.ImageGet();

            internal static readonly int PreMultipliedAlpha = Interop.ImageView.PreMultipliedAlphaGet();

            internal static readonly int PixelArea = Interop.ImageView.PixelAreaGet();
        }
        #endregion defined for internal use
    }
}
