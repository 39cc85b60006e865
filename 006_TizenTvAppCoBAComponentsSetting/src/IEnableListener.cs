/*
 * Declares a callback that reports a changed boolean value for a string key.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public interface IEnableListener
    {
        void OnChange(string key, bool changedValue);
    }
}
