/*
 * Declares a timer-driven update hook that returns a boolean to its caller.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    interface IUpdateByTimer
    {
        bool UpdateByTimer();
    }
}
