namespace Tizen.TV.ContextAware
{
    using global::System;

    /// <summary>
    /// Callback for ContextAware.
    /// </summary>
    internal class ContextAwareCallbackArgs
    {
        /// <summary>
        /// mAPICallback
        /// </summary>
        private SubscribeCallbackObject mAPICallback;

        /// <summary>
        /// mServiceCallback
        /// </summary>
        private Interop.BridgeAPI.SubscribeCallback mServiceCallback;

        /// <summary>
        /// mSubject
        /// </summary>
        private string mSubject;

        /// <summary>
        /// mUserData
        /// </summary>
        private IntPtr mUserData;

        /// <summary>
        /// Initializes a new instance of the ContextAwareCallbackArgs class.
        /// </summary>
        /// <param name="pAPICallback">API Callback</param>
        /// <param name="pServiceCallback">Service Callback</param>
        /// <param name="pSubject">subject</param>
        /// <param name="pUserData">user data</param>
        internal ContextAwareCallbackArgs(SubscribeCallbackObject pAPICallback, Interop.BridgeAPI.SubscribeCallback pServiceCallback, string pSubject, IntPtr pUserData)
        {
            // All four values are fixed at construction, and the properties expose them read-only.
            mAPICallback = pAPICallback;
            // The service callback is kept together with the API callback. Both are held in one
            // object, so the pairing between them stays fixed for the life of that object.
            mServiceCallback = pServiceCallback;
            mSubject = pSubject;
            // The user data pointer is stored as an opaque value and is never read by this class.
            mUserData = pUserData;
        }

        /// <summary>
        /// Gets API callback.
        /// </summary>
        internal SubscribeCallbackObject APICallback
        {
            get { return mAPICallback; }
        }

        /// <summary>
        /// Gets callback.
        /// </summary>
        internal Interop.BridgeAPI.SubscribeCallback ServiceCallback
        {
            get { return mServiceCallback; }
        }

        /// <summary>
        /// Gets the subject.
        /// </summary>
        internal string Subject
        {
            get { return mSubject; }
        }

        /// <summary>
        /// Gets the user data.
        /// </summary>
        internal IntPtr UserData
        {
            get { return mUserData; }
        }
    }
}
