// Stand-in for the Tizen platform's data control result codes (Tizen.Applications.DataControl.ResultType).
namespace Tizen.Applications.DataControl
{
    public enum ResultType
    {
        Success = 0,
    }
}
