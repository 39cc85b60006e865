/*
 * Callback contract that is notified when app data has been updated.
 */
namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public interface IAppUpdate
    {
        void OnUpdateApp();
    }
}
