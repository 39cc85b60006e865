using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Interface for change value
    /// </summary>
    public interface IChangeValue
    {
        /// <summary>
        /// Call when vdb string value changed.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        void OnChangeValue(Vdb.StringKey key, string value);

        /// <summary>
        /// Call when vdb integer value changed.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        void OnChangeValue(Vdb.IntegerKey key, int value);

        /// <summary>
        /// Call when App Control value changed.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        void OnChangeValue(string key, object value);
    }

}
