using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This class is used for creating the CropBackground.
    /// </summary>
    public class CropBackground : FluxBackground
    {
        /// <summary>
        /// Constructs a new CropBackground instance.
        /// </summary>
        /// <param name="cropImageURL">The URL of the image to be cropped.</param>
        public CropBackground(string cropImageURL) : base(cropImageURL)
        {
        }

        /// <summary>
        /// Draw crop image.
        /// </summary>
        internal override void DrawImage()
        {
            image.ResourceUrl = imageURL;

            var size = image.NaturalSize2D;

            // With no natural size or a zero-sized background there is nothing to crop; no size or
            // pixel area is set, and the URL is kept for the next draw.
            if (size == null || size.Width == 0 || size.Height == 0 || SizeWidth.Equals(0f) || SizeHeight.Equals(0f))
            {
                return;
            }

            image.SizeWidth = SizeWidth;
            image.SizeHeight = SizeHeight;
            // The image is sized to the background, and PixelArea picks the source region that
            // fills it.
            image.PixelArea = Utility.CalculateCropPixelArea(SizeWidth, SizeHeight, size);
        }
    }
}
