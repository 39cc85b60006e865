/*
 * Numbers video codecs from MPEG2 at 0 up to H265_FHD at 7, with Unknown at -1.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum VideoEncodeType {
        Unknown = -1,
        MPEG2 = 0,
        H264,
        JPEG,
        AVS,
        H265,
        SHVC,
        H265_8K,
        H265_FHD,
    }
}
