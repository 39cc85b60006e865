/*
 * Handler with Begin and End hooks and a boolean CheckRemove query for each URL.
 */
namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public interface ICheckRemoveHandler
    {
        void Begin();
        void End();
        bool CheckRemove(string url);
    }
}
