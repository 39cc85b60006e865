/*
 * Numbers text kinds from Title at 0 to All at 5, and MaxTextType also equals 5.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum TextType
    {
        Title,
        ExtendedText,
        DescriptorRawData,
        SourceName,
        GuidanceDesc,
        All,
        MaxTextType = 5
    }
}
