/*
 * Engine and target style values, passed as ints to the pastiche generator's Init.
 */
namespace Tizen.TV.Multimedia.Aifw.Api
{
    public enum PasticheGeneratorEngine
    {
        None,
        Johnson,
        Max,
    }
    public enum PasticheGeneratorTargetStyle
    {
        None,
        Aqua,
        ArtDeco,
        Ink,
        Wash,
        Pastel,
        Feuve,
        Max,
    }
}
