// Stand-in for NUI's image view (Tizen.NUI.BaseComponents.ImageView): keeps its image URL, its
// nine-patch border and its other settings (read back); draws nothing. ResourceReady is raised
// when a URL is set.
using System;

namespace Tizen.NUI.BaseComponents
{
    public class ImageView : View
    {
        public class ResourceReadyEventArgs : EventArgs
        {
            public View View { get; set; }
        }

        private string _resourceUrl = "";

        /// <summary>
        /// The colour the image is multiplied by (kept; nothing is drawn).
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// The native property indexes of an image view.
        /// </summary>
        public class Property
        {
            public static readonly int IMAGE = Tizen.NUI.Interop.ImageView.ImageGet();
            public static readonly int PreMultipliedAlpha = Tizen.NUI.Interop.ImageView.PreMultipliedAlphaGet();
            public static readonly int PixelArea = Tizen.NUI.Interop.ImageView.PixelAreaGet();
        }

        public static readonly Binding.BindableProperty ResourceUrlProperty = Binding.BindableProperty.Create(nameof(ResourceUrl), typeof(string), typeof(ImageView), "");

        public ImageView()
        {
        }

        public ImageView(string url)
        {
            _resourceUrl = url ?? "";
        }

        public event EventHandler<ResourceReadyEventArgs> ResourceReady;

        public string ResourceUrl
        {
            get => _resourceUrl;
            set
            {
                _resourceUrl = value ?? "";
                ResourceReady?.Invoke(this, new ResourceReadyEventArgs { View = this });
            }
        }

        public Rectangle Border { get; set; }

        /// <summary>Whether the image is loaded at once when its url is set (the platform's spelling); kept and read back.</summary>
        public bool SynchronosLoading { get; set; }

        /// <summary>
        /// The image as a property map (a visual description); kept and read back.
        /// </summary>
        public PropertyMap Image { get; set; }

        public bool BorderOnly { get; set; }

        public bool PreMultipliedAlpha { get; set; }

        public FittingModeType FittingMode { get; set; } = FittingModeType.ShrinkToFit;

        /// <summary>
        /// The part of the image shown (x, y, width, height, relative to the image): with a repeat
        /// wrap mode a width or height above 1 tiles it.
        /// </summary>
        public RelativeVector4 PixelArea { get; set; } = new RelativeVector4(0, 0, 1, 1);

        public WrapModeType WrapModeU { get; set; } = WrapModeType.Default;

        public WrapModeType WrapModeV { get; set; } = WrapModeType.Default;

        /// <summary>
        /// The size of the image at its URL, read from the file's header (PNG, JPEG, GIF, BMP);
        /// 0 x 0 when there is no such file or it can't be read.
        /// </summary>
        public Size2D NaturalSize2D => ImageFileSize.Read(_resourceUrl);

        public void SetImage(string url) => ResourceUrl = url;

        public bool IsResourceReady() => !string.IsNullOrEmpty(_resourceUrl);
    }
}
