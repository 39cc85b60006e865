// Stand-in for the Tizen platform's low-memory levels (Tizen.Applications.LowMemoryStatus).
namespace Tizen.Applications
{
    public enum LowMemoryStatus
    {
        None = 0x00,
        Normal = 0x01,
        SoftWarning = 0x02,
        HardWarning = 0x04,
    }
}
