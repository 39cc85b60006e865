/*
 * Callback interface with one argument-less method, OnDeadlock, and no return value.
 */
namespace Tizen.Tv.App.FirstScreen.Common
{
    public interface IWatchdogHandler
    {
        void OnDeadlock();
    }
}
