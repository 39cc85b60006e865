/*
 * Declares the contracts for reading, writing and watching configuration values. Values are bool,
 * int or string, each addressed either by an FSConfigAdapter key enum or by a free string key. For
 * every kind and key style, IConfigTarget offers a getter with an out value, a setter, and
 * register and unregister calls taking the listener whose OnChange gets the key and new value.
 */
using SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using Tizen.TV.System;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Listener for bool values keyed by FSConfigAdapter.BoolKey; the int and string listeners
    /// below follow the same shape with their own key enum and value type.
    /// </summary>
    public interface IConfigBoolListener
    {
        void OnChange(FSConfigAdapter.BoolKey key, bool changedValue);
    }

    public interface IConfigIntListener
    {
        void OnChange(FSConfigAdapter.IntKey key, int changedValue);
    }

    public interface IConfigStrListener
    {
        void OnChange(FSConfigAdapter.StrKey key, string changedValue);
    }

    /// <summary>
    /// String-keyed counterparts of the three listeners above, paired with IConfigTarget's
    /// overloads that take a string key.
    /// </summary>
    public interface IAdditionalConfigBoolListener
    {
        void OnChange(string key, bool changedValue);
    }

    public interface IAdditionalConfigIntListener
    {
        void OnChange(string key, int changedValue);
    }

    public interface IAdditionalConfigStrListener
    {
        void OnChange(string key, string changedValue);
    }

    internal interface IConfigTarget
    {
        //////////////////////////////////////////////////////////////
        ///////FSConfig required functions.///////////////////////////
        //////////////////////////////////////////////////////////////
        bool GetConfigBool(FSConfigAdapter.BoolKey key, out bool value);
        bool SetConfigBool(FSConfigAdapter.BoolKey key, bool value);
        bool RegisterConfigBoolChanged(FSConfigAdapter.BoolKey key, IConfigBoolListener handler);
        bool UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey key, IConfigBoolListener handler);

        bool GetConfigInt(FSConfigAdapter.IntKey key, out int value);
        bool SetConfigInt(FSConfigAdapter.IntKey key, int value);
        bool RegisterConfigIntChanged(FSConfigAdapter.IntKey key, IConfigIntListener handler);
        bool UnregisterConfigIntChanged(FSConfigAdapter.IntKey key, IConfigIntListener handler);

        bool GetConfigStr(FSConfigAdapter.StrKey key, out string value);
        bool SetConfigStr(FSConfigAdapter.StrKey key, string value);
        bool RegisterConfigStrChanged(FSConfigAdapter.StrKey key, IConfigStrListener handler);
        bool UnregisterConfigStrChanged(FSConfigAdapter.StrKey key, IConfigStrListener handler);

        /// <summary>
        /// Overloads taking a string key instead of an enum key; C# picks them by the key
        /// argument's type, so passing a string selects these and their Additional listeners.
        /// </summary>
        bool GetConfigBool(string key, out bool value);
        bool SetConfigBool(string key, bool value);
        bool RegisterConfigBoolChanged(string key, IAdditionalConfigBoolListener handler);
        bool UnregisterConfigBoolChanged(string key, IAdditionalConfigBoolListener handler);

        bool GetConfigInt(string key, out int value);
        bool SetConfigInt(string key, int value);
        bool RegisterConfigIntChanged(string key, IAdditionalConfigIntListener handler);
        bool UnregisterConfigIntChanged(string key, IAdditionalConfigIntListener handler);

        bool GetConfigStr(string key, out string value);
        bool SetConfigStr(string key, string value);
        bool RegisterConfigStrChanged(string key, IAdditionalConfigStrListener handler);
        bool UnregisterConfigStrChanged(string key, IAdditionalConfigStrListener handler);
        //////////////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////////
    }
}
