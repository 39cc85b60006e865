/*
 * Callback that receives a new value for a string or integer Vdb key.
 */
namespace Tizen.Tv.App.FirstScreen.Common
{
    public interface IChangeValue
    {
        void OnChangeValue(Vdb.StringKey key, string value);
        void OnChangeValue(Vdb.IntegerKey key, int value);
    }
}
