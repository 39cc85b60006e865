using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Launcher listener interface.
    /// </summary>
    public interface ILauncherChanged
    {
        /// <summary>
        /// On launcher list updated.
        /// </summary>
        /// <param name="args">Event Arguments</param>
        void OnLauncherListUpdated(LauncherListChangedEventArgs args);
    }
    /// <summary>
    /// Interface for reset component listener
    /// </summary>
    public interface IReset
    {
        void OnReset(List<string> list);
    }
    /// <summary>
    /// This interface is internal, unlike the listener interfaces around it, so only code in this
    /// assembly can implement it or call Load.
    /// </summary>
    internal interface IServicePlugin
    {
        void Load();
    }

    /// <summary>
    /// Interface for clear one component rename listener
    /// </summary>
    public interface IContentStatusListener
    {
        void OnUpdate(string id);
    }
}
