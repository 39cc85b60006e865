/*
 * Shows a notification icon on a round translucent plate, with a loading spinner while the image
 * is fetched or prepared. Setting ResourceUrl picks the image or the default icon and turns the
 * spinner on for remote URLs. The ImageBox's ResourceReady event then turns the spinner off or
 * falls back to the default icon on failure. The spinner and its host layout are created lazily,
 * and EnableLoading is the single switch between CreateLoadingCircle and DestroyLoading.
 */
using System;
using System.Linq;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    public class BannerIcon : Layout
    {
        ImageBox icon;
        public UIPlate iconBg = null;
        Loading loadingCircle = null;
        bool enableLoading = false;
        Layout loadingLayout = null;

        public BannerIcon() : base(LayoutTypes.LAYOUT_ABSOLUTE)
        {
            // A fixed 14 by 14 unit square; the plate is added before the image so the image draws
            // over it.
            UnitSize = new UnitSize(14, 14);

            iconBg = new UIPlate();
            iconBg.PlateType = "Round";
            iconBg.BackgroundPlaneColor = new Color(255, 255, 255, 0.1f);
            Add(iconBg);

            icon = new ImageBox();
            icon.ScaleType = ImageBox.ScaleTypes.FitCenter;
            icon.BackgroundColor = Color.Transparent;
            Add(icon);
            // Image loads report back through OnResourcesLoaded; the handler is removed in
            // Dispose.
            icon.ResourceReady += OnResourcesLoaded;
        }

        public string ResourceUrl
        {
            get => icon?.ResourceUrl;
            set
            {
                // Null or empty means no icon: the default is assigned only if it is not already
                // set, so the same resource is not assigned twice.
                if (string.IsNullOrEmpty(value))
                {
                    if (icon.ResourceUrl != Resource.IconDefaultNotification)
                    {
                        icon.ResourceUrl = Resource.IconDefaultNotification;
                    }
                }
                else
                {
                    // Remote URLs turn the spinner on before assignment so it shows while the
                    // download runs; local paths don't.
                    if (IsRemoteResource(value))
                    {
                        EnableLoading = true;
                    }

                    icon.ResourceUrl = value;
                }
            }
        }

        public bool EnableLoading
        {
            get => enableLoading;
            set
            {
                NotiLogger.Info("value : " + value.ToString());
                // Repeated assignments of the same value return early, so the spinner is neither
                // created nor destroyed twice.
                if (enableLoading == value)
                {
                    return;
                }

                enableLoading = value;

                if (enableLoading)
                {
                    CreateLoadingCircle();
                }
                else
                {
                    DestroyLoading();
                }
            }
        }

        private void CreateLoadingCircle()
        {
            // The host layout is built once and kept; only the spinner itself is recreated after
            // DestroyLoading.
            if (loadingCircle == null)
            {
                if (loadingLayout == null)
                {
                    loadingLayout = new Layout(LayoutTypes.LAYOUT_INDICATIVE);
                    loadingLayout.LayoutParam.Align = Aligns.MID_CENTER;
                    Add(loadingLayout);
                    // Raised to the top so the spinner draws above the plate and image added in
                    // the constructor.
                    loadingLayout.RaiseToTop();
                }

                loadingCircle = new Loading("C_Loading_01");
                loadingCircle.UnitSize = new UnitSize(10, 10);
                loadingLayout.Add(loadingCircle);
                loadingCircle.Show();
            }
            else
            {
                loadingCircle.Show();
            }
        }

        private void OnResourcesLoaded(object sender, ImageBox.ResourceReadyEventArgs e)
        {
            NotiLogger.Info(string.Concat(icon.LoadingStatus, " ", ResourceUrl));

            // Sometimes image resources does not exist and
            // It creates LoadingStatus === ImageBox.LoadingStatusTypes.PREPARING
            if (!IsRemoteResource(ResourceUrl))
            {
                // A local path that does not exist on disk is sent to the failure path at once;
                // the status switch below still runs afterwards.
                if (!System.IO.File.Exists(ResourceUrl))
                {
                    NotiLogger.Error(ResourceUrl + " is not exists");
                    OnLoadImageFailed();
                }
            }

            // PREPARING starts or keeps the spinner, READY stops it, and any other status is
            // handled as a failed load.
            switch (icon.LoadingStatus)
            {
                case ImageBox.LoadingStatusTypes.PREPARING:
                    OnImagePreparing();
                    break;

                case ImageBox.LoadingStatusTypes.READY:
                    OnImageReady();
                    break;

                default:
                    OnLoadImageFailed();
                    break;
            }
        }

        private void OnImagePreparing()
        {
            EnableLoading = true;
        }

        private void OnImageReady()
        {
            EnableLoading = false;
        }

        private void OnLoadImageFailed() // If failed to load. set to default resource
        {
            // Sometimes improper icon resource makes endless LOADING state..
            EnableLoading = false;
            // The substring check avoids assigning the default icon again when it is already
            // showing.
            if (!icon.ResourceUrl.Contains("notification_icon_default"))
            {
                icon.ResourceUrl = Resource.IconDefaultNotification;
            }
        }

        private static bool IsRemoteResource(string value)
        {
            if (value == null)
            {
                return false;
            }

            // Any value beginning with "http" counts as remote, so both the http and https schemes
            // match.
            return value.StartsWith("http");
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (icon != null)
            {
                // Unsubscribing first keeps a late ResourceReady from reaching this object while
                // it is torn down.
                icon.ResourceReady -= OnResourcesLoaded;
                icon.UnparentAndDispose();
                icon = null;
            }
            if (iconBg != null)
            {
                iconBg.UnparentAndDispose();
                iconBg = null;
            }
            // DestroyLoading disposes only the spinner; the layout it leaves in place is disposed
            // next.
            DestroyLoading();

            if (loadingLayout != null)
            {
                loadingLayout.UnparentAndDispose();
                loadingLayout = null;
            }

            base.Dispose(type);
        }

        private void DestroyLoading()
        {
            if (loadingCircle == null)
            {
                return;
            }

            // Animation takes time. Hide immediately.
            loadingCircle.Hide();

            // Setting the field to null lets a later CreateLoadingCircle build a fresh spinner.
            loadingCircle.UnparentAndDispose();
            loadingCircle = null;
        }
    }
}
