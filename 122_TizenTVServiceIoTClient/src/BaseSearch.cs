using System;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// It's a simple class to search the base object from list
    /// If we have the function signature in the base then use it
    /// instead of this file
    /// </summary>
    internal class BaseSearch
    {
        /// <summary>
        /// base object index
        /// </summary>
        int _idx;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="idx"></param>
        public BaseSearch(int idx)
        {
            _idx = idx;
        }

        /// <summary>
        /// find the index or not
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool Find(Base b)
        {
            // Matches the first object whose Index is strictly greater than _idx. With _idx = 2,
            // an Index of 3 matches and 2 does not.
            if (b.Index > _idx)
            {
                return true;
            }

            return false;
        }
    }
}
