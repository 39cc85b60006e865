/*
 * Checks how FLUX backgrounds size and place their inner image, and how a template preset builds
 * its root layout on a layer. Each image test writes a tiny temporary file holding only an image
 * header, which is enough for the pixel size to be read. The file is deleted in finally even when
 * an assertion fails. Each background gets unit sizes first, and then its image view is inspected.
 */
using System;
using System.IO;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    public class BackgroundAndTemplateTests
    {
        [Fact]
        public void ATileBackgroundRepeatsItsImageAcrossItsSize()
        {
            // A GUID in the name keeps concurrent runs from sharing one file.
            string path = Path.Combine(Path.GetTempPath(), "p102_tile_" + Guid.NewGuid().ToString("N") + ".png");
            byte[] png = new byte[26];
            // A PNG signature and the start of the IHDR chunk. Bytes 19 and 23 are the low bytes
            // of the big-endian width and height, giving a 10 by 20 image.
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
            png[19] = 10;
            png[23] = 20;
            File.WriteAllBytes(path, png);
            try
            {
                var background = new TileBackground(path);

                background.UnitSizeWidth = 40;
                background.UnitSizeHeight = 30;

                Assert.Equal(path, background.image.ResourceUrl);
                Assert.Equal(background.SizeWidth, background.image.SizeWidth);
                Assert.Equal(WrapModeType.Repeat, background.image.WrapModeU);
                // With Repeat wrapping, PixelArea's Z and W count how many copies of the image
                // fit: the background's width over 10 and its height over 20.
                Assert.Equal(background.SizeWidth / 10, background.image.PixelArea.Z);
                Assert.Equal(background.SizeHeight / 20, background.image.PixelArea.W);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ATemplatePutOnALayerStandsInARootLayoutWithItsAreas()
        {
            var preset = new VTabPreset();
            View body = preset.GetElement(TemplatePresetBase.BodyName);
            var layer = new Layer();

            // The root layout must be created on the given layer and also hold the template's
            // areas, so the body element ends up two levels below it.
            preset.CreateRootLayout(layer);

            RootLayout root = Assert.IsType<RootLayout>(preset.RootLayout);
            Assert.Same(root, preset.elements["1"]);
            Assert.Equal(240, root.UnitSizeWidth);
            Assert.Equal(135, root.UnitSizeHeight);
            Assert.Contains(root, layer.Children);
            Assert.Same(root, body.Parent.Parent);
        }

        [Fact]
        public void ACropBackgroundDrawnBeforeItHasAHeightShowsItsImageOnceItHasOne()
        {
            string path = Path.Combine(Path.GetTempPath(), "p102_crop_" + Guid.NewGuid().ToString("N") + ".gif");
            // A GIF89a header followed by a little-endian width of 10 and height of 20.
            File.WriteAllBytes(path, new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a', 10, 0, 20, 0 });
            try
            {
                var background = new CropBackground(path);

                background.UnitSizeWidth = 40;
                background.UnitSizeHeight = 30;

                Assert.Equal(path, background.image.ResourceUrl);
                // The image must take the background's height once the unit height is set, even
                // though the background existed before it had one.
                Assert.Equal(background.SizeHeight, background.image.SizeHeight);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
