using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A background drawn from one image: the image view fills the background, and each change of
    /// the background's unit size draws the image again (DrawImage: as it is here; cropped or
    /// tiled by the derived backgrounds).
    /// </summary>
    public class FluxBackground : FluxView
    {
        internal ImageView image;
        internal string imageURL;

        public FluxBackground(string imageURL) : base()
        {
            this.imageURL = imageURL;
            image = new ImageView();
            Add(image);
            SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Draws the image; the base shows it as it is, filling the background.
        /// </summary>
        internal virtual void DrawImage()
        {
            image.ResourceUrl = imageURL;
            image.SizeWidth = SizeWidth;
            image.SizeHeight = SizeHeight;
        }

        /// <summary>
        /// Repeats the image at its natural size across the background: the image view takes the
        /// background's size and shows the image (width / natural width) by (height / natural
        /// height) times. Without a readable image or a size nothing is set.
        /// </summary>
        internal void DrawTile()
        {
            image.ResourceUrl = imageURL;
            Size2D size = image.NaturalSize2D;
            if (size == null || size.Width == 0 || size.Height == 0 || SizeWidth.Equals(0f) || SizeHeight.Equals(0f))
            {
                return;
            }
            image.SizeWidth = SizeWidth;
            image.SizeHeight = SizeHeight;
            image.WrapModeU = WrapModeType.Repeat;
            image.WrapModeV = WrapModeType.Repeat;
            image.PixelArea = new RelativeVector4(0, 0, SizeWidth / size.Width, SizeHeight / size.Height);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e) => DrawImage();
    }
}
