using System;
using Tizen.TV.Service.ContentService.Privileage;

namespace Tizen.TV.Service.ContentService
{
    /// <summary>
    /// Provides function to manage the preview metadata.
    /// Change the TIZEN's content "preview_mgr" database
    /// </summary>
    public class ContentDBAPI
    {
        /// <summary>
        /// To use LogPackage Name
        /// </summary>
        public static readonly string LOGTAG = "ContentDBAPI";

        /// <summary>
        /// One checker is shared by every call. Its constructor initializes Cynara and reads the
        /// process label, so a failure there surfaces as a type initialization error on first use
        /// of this class.
        /// </summary>
        static PrivileageUtil privTest = new PrivileageUtil();

        /// <summary>
        ///  Get preview metadata
        /// </summary>
        /// <remarks> Required Privilege: http://tizen.org/privilege/appmanager.launch</remarks>
        /// <param name="packageName"> package name of the content provider(service) </param>
        /// <returns> Return preview metdata of the package </returns>
        /// <exception cref="ArgumentNullException"> if the packageName is Null </exception>
        /// <exception cref="MethodAccessException"> if the caller does not have the required privilege </exception>
        /// <since_tizen> 3 </since_tizen>
        public static string GetPreviewMetadata(string packageName)
        {
            try
            {
                // The privilege is checked before the argument, so an unprivileged caller gets the
                // access error even with an empty package name.
                privTest.PrivilegeChecker("http://tizen.org/privilege/appmanager.launch");

                Log.Info(Constants.LOGTAG, "packageName : " + packageName);
                // An empty name is rejected the same way as null.
                if (string.IsNullOrEmpty(packageName))
                {
                    throw new ArgumentNullException("packageName is Null");
                }
                IntPtr jsonPtr = IntPtr.Zero;
                jsonPtr = Interop.ContentDBAPI.GetPreviewMetadata(packageName);
                // The native UTF-8 text is copied into a managed string before the buffer is
                // freed. The pointer must not be read after FinalizeNativeJson. A null pointer
                // from the native side yields "".
                string jsonstr = ContentDBAPIUtils.PtrToStringUtf8(jsonPtr);
                Interop.ContentDBAPI.FinalizeNativeJson(jsonPtr);
                return jsonstr;
            }
            catch (MethodAccessException ex)
            {
                // Only MethodAccessException is wrapped, and the caller sees a plain Exception
                // with it as the inner exception. ArgumentNullException passes through unchanged.
                throw new Exception("Access Deneied", ex);
            }
        }

        /// <summary>
        ///  Set preview metadata <br>
        /// If the previous metadata is existed, update the new metadata<br>
        /// Otherwise create the new preview metadata<br>
        /// </summary>
        /// <remarks> Required Privilege: http://tizen.org/privilege/appmanager.launch</remarks>
        /// <param name="packageName"> Package name of the content provider(service) </param>
        /// <param name="jsonStr"> Preview metadata </param>
        /// <returns> Return true if the request is successful, false otherwise </returns>
        /// <exception cref="ArgumentNullException"> If the jsonStr is Null <br>
        /// If the packageName is Null
        /// </exception>
        /// <exception cref="MethodAccessException"> If the caller does not have the required privilege </exception>
        /// <since_tizen> 3 </since_tizen>
        public static bool SetPreviewMetadata(string jsonStr, string packageName)
        {
            try
            {
                privTest.PrivilegeChecker("http://tizen.org/privilege/appmanager.launch");

                Log.Info(Constants.LOGTAG, "jsonStr : " + jsonStr);
                Log.Info(Constants.LOGTAG, "packageName : " + packageName);
                // jsonStr is checked first, so when both arguments are empty the jsonStr error is
                // the one reported.
                if (string.IsNullOrEmpty(jsonStr))
                {
                    throw new ArgumentNullException("jsonStr is Null");
                }
                if (string.IsNullOrEmpty(packageName))
                {
                    throw new ArgumentNullException("packageName is Null");
                }

                // A false result from the native call is returned to the caller, not thrown.
                bool retValue = Interop.ContentDBAPI.SetPreviewMetadata(jsonStr, packageName);
                Log.Info(Constants.LOGTAG, "retValue : " + retValue.ToString());
                return retValue;
            }
            catch (MethodAccessException ex)
            {
                throw new Exception("Access Deneied", ex);
            }
        }
    }
}
