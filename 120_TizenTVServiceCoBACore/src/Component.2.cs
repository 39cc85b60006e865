using System;
using Tizen.TV.Application;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Delegate for forking a component instance
    /// </summary>
    /// <param name="parent">Parent Component</param>
    /// <param name="instanceId">Instance ID</param>
    /// <returns>forked Component</returns>
    public delegate Component DelegateFork(Component parent, string instanceId);

    /// <summary>
    /// Interface for Component Factory
    /// </summary>
    public interface IComponentFactory
    {
        /// <summary>
        /// Get Components
        /// </summary>
        /// <param name="cvm">ComponentVersionManager Reference</param>
        /// <returns>success/fail</returns>
        bool GetComponents(ref ComponentVersionManager cvm);
    }
    /// <summary>
    /// Operation managed by BMS
    /// </summary>
    internal interface IAddToHome
    {
        /// <summary>
        /// Add To Home
        /// </summary>
        /// <param name="context">Context</param>
        void OnAddToHome(FSEventManager.Object context);

        /// <summary>
        /// Remove From Home
        /// </summary>
        /// <param name="context">Context</param>
        void OnRemoveFromHome(FSEventManager.Object context);
    }
}
