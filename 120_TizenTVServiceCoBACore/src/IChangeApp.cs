using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Interface for listener of change App order.
    /// </summary>
    public interface IChangeApp
    {
        /// <summary>
        /// On AddApp
        /// </summary>
        /// <param name="id">ID</param>
        void OnAddApp(string id);

        /// <summary>
        /// On RemoveApp
        /// </summary>
        /// <param name="id">ID</param>
        void OnRemoveApp(string id);

        /// <summary>
        /// On MoveApp
        /// </summary>
        /// <param name="id">ID</param>
        void OnMoveApp(string id);
    }
}
