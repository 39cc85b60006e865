namespace Tizen.TV.Application
{
        /// <summary>
        /// The VirtualGeometryRequestedCallbackType class provides constants for the possible values of VirtualGeometryRequestedCallbackType.
        /// </summary>
        public enum VirtualGeometryRequestedCallbackType
        {
                // VG SET API
                /// <summary>
                /// SetPre.
                /// </summary>
                SetPre = 0,
                /// <summary>
                /// SetPost.
                /// </summary>
                SetPost = 1,

                //VG UNSET API
                /// <summary>
                /// UnsetPre.
                /// </summary>
                UnsetPre = 2,
                /// <summary>
                /// UnsetPost.
                /// </summary>
                UnsetPost = 3,
        }
}
