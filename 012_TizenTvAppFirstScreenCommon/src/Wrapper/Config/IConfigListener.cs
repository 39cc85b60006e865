/*
 * Typed configuration access keyed by ConfigAdapter enums: a get, set, register and unregister
 * method for each of bool, int and string keys, each returning a bool, plus one change-listener
 * interface per value type.
 */
namespace Tizen.Tv.App.FirstScreen.Common.Wrapper.Config
{
    public interface IConfigTarget
    {
        bool GetConfigBool(ConfigAdapter.EBoolKey key, out bool value);
        bool SetConfigBool(ConfigAdapter.EBoolKey key, bool value);
        bool RegisterConfigBoolChanged(ConfigAdapter.EBoolKey key, IConfigBoolListener handler);
        bool UnregisterConfigBoolChanged(ConfigAdapter.EBoolKey key, IConfigBoolListener handler);

        bool GetConfigInt(ConfigAdapter.EIntKey key, out int value);
        bool SetConfigInt(ConfigAdapter.EIntKey key, int value);
        bool RegisterConfigIntChanged(ConfigAdapter.EIntKey key, IConfigIntListener handler);
        bool UnregisterConfigIntChanged(ConfigAdapter.EIntKey key, IConfigIntListener handler);

        bool GetConfigStr(ConfigAdapter.EStrKey key, out string value);
        bool SetConfigStr(ConfigAdapter.EStrKey key, string value);
        bool RegisterConfigStrChanged(ConfigAdapter.EStrKey key, IConfigStrListener handler);
        bool UnregisterConfigStrChanged(ConfigAdapter.EStrKey key, IConfigStrListener handler);
    }

    public interface IConfigStrListener
    {
        void OnChange(ConfigAdapter.EStrKey key, string changedValue);
    }

    public interface IConfigBoolListener
    {
        void OnChange(ConfigAdapter.EBoolKey key, bool changedValue);
    }

    /// <summary>
    /// OnChange also receives the key, so one listener registered for several keys can tell them
    /// apart; PowerManager's shared state object ignores every key except PmState.
    /// </summary>
    public interface IConfigIntListener
    {
        void OnChange(ConfigAdapter.EIntKey key, int changedValue);
    }
}
