// Stand-in for NUI's ImageLoader (Tizen.NUI): an image file's size as its header gives it
// (ImageFileSize); 0 x 0 when unreadable.
namespace Tizen.NUI
{
    public static class ImageLoader
    {
        public static Size2D GetOriginalImageSize(string filename, bool orientationCorrection = true) => ImageFileSize.Read(filename);
    }
}
