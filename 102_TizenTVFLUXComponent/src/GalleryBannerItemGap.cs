namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The item gap application class of FluxHorizontalGalleryBanner.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    public class GalleryBannerItemGap
    {
        int a = 5;
        int b = 10;
        int c = 15;
        int d = 20;
        int e = 25;
        int f = 30;

        /// <summary>
        ///  GalleryBannerItemGap class constructor.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public GalleryBannerItemGap()
        {
        }

        /// <summary>
        /// A  Gets or Sets :
        /// Set the item gap of FluxHorizontalGalleryBanner. 0 or greater integer number is allowed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int A
        {
            get { return a; }
            set
            {
                // Negative input is clamped to 0 and is not rejected.
                if (value < 0) a = 0; else a = value;
            }
        }

        /// <summary>
        /// B  Gets or Sets :
        /// Set the item gap of FluxHorizontalGalleryBanner. 0 or greater integer number is allowed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int B
        {
            get { return b; }
            set
            {
                // Negative input is clamped to 0.
                if (value < 0) b = 0; else b = value;
            }
        }

        /// <summary>
        /// C  Gets or Sets :
        /// Set the item gap of FluxHorizontalGalleryBanner. 0 or greater integer number is allowed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int C
        {
            get { return c; }
            set
            {
                // Negative input is clamped to 0.
                if (value < 0) c = 0; else c = value;
            }
        }

        /// <summary>
        /// D  Gets or Sets :
        /// Set the item gap of FluxHorizontalGalleryBanner. 0 or greater integer number is allowed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int D
        {
            get { return d; }
            set
            {
                // Negative input is clamped to 0.
                if (value < 0) d = 0; else d = value;
            }
        }

        /// <summary>
        /// E  Gets or Sets :
        /// Set the item gap of FluxHorizontalGalleryBanner. 0 or greater integer number is allowed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int E
        {
            get { return e; }
            set
            {
                // Negative input is clamped to 0.
                if (value < 0) e = 0; else e = value;
            }
        }

        /// <summary>
        /// F  Gets or Sets :
        /// Set the item gap of FluxHorizontalGalleryBanner. 0 or greater integer number is allowed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int F
        {
            get { return f; }
            set
            {
                // Negative input is clamped to 0.
                if (value < 0) f = 0; else f = value;
            }
        }
    }
}
