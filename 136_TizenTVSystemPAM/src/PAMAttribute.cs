using System.Collections.Generic;

namespace Tizen.TV.System.PAM
{
    using NUI = global::Tizen.NUI; // Tizen.TV.NUI would hide an alias outside the namespace
    /// <summary>
    /// Attribute class to construct PAM
    /// </summary>
    public struct PAMAttribute
    {
        /// <summary>
        /// user configured priority list.
        /// (default priority if null)
        /// </summary>
        public List<PAMResource> UserPriorityList;
        /// <summary>
        /// flag whether use the first priority resource strictly
        /// (if false, it will find the available resource up the list)
        /// </summary>
        public bool ForceTakeResource;
        /// <summary>
        /// window to use
        /// (default window if null)
        /// </summary>
        public NUI.Window window;
        /// <summary>
        /// flag whether use transition when display is changed
        /// (default value : false)
        /// </summary>
        public bool UseTransition;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_userPriorityList">user configured priority list (default priority if null)</param>
        /// <param name="_forceTakeResource">force use first priority resouce (try to get next priority if false)</param>
        /// <param name="_window">NUI Window (default window if null)</param>
        /// <param name="_useTransition">flag whether use transition (default false)</param>
        public PAMAttribute(List<PAMResource> _userPriorityList = null,
            bool _forceTakeResource = true, NUI.Window _window = null, bool _useTransition = false)
        {
            // Only this constructor makes ForceTakeResource default to true. new PAMAttribute()
            // and default(PAMAttribute) zero-fill the struct instead, leaving it false and every
            // reference null. A user list is later de-duplicated, keeping first occurrences, and
            // Graphics is moved or appended to the end.
            UserPriorityList = _userPriorityList;
            ForceTakeResource = _forceTakeResource;
            window = _window;
            UseTransition = _useTransition;
        }
    }
}
