/*
 * Interface whose single method returns a debug-information string on request.
 */
namespace Tizen.Tv.App.FirstScreen.Common
{
    public interface IExceptionLog
    {
        string DebugInfo();
    }
}
