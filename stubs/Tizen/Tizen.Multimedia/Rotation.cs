// Stand-in for the Tizen platform's display rotation (Tizen.Multimedia.Rotation).
namespace Tizen.Multimedia
{
    public enum Rotation
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270
    }
}
