using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Resolver
{
    /// <summary>
    /// The ContentResolver class provides methods for accessing to the contents.<br/>
    /// The CoSS feature must be supported, otherwise NotSupportedException will occur.
    /// </summary>
    /// <exception cref="NotSupportedException">Thrown when the CoSS feature is not supported</exception>
    /// <since_tizen> 5 </since_tizen>
    public sealed class ContentResolver : IContentResolver, IDisposable
    {
        /// <summary>
        /// Inner core member for the Resolver instance
        /// </summary>
        private IContentResolver contentResolver = null;

        /// <summary>
        /// To detect redundant Dispose() calls
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Creates a new instance for ContentResolver with the IContentResolverListener event listener.<br />
        /// The CoSS feature must be supported, otherwise NotSupportedException will occur.
        /// </summary>
        /// <param name="listener">An instance of the IContentResolverListener event listener</param>
        /// <exception cref="ArgumentNullException">Thrown when a null parameter is passed</exception>
        /// <exception cref="InvalidOperationException">Thrown when the ContentResolver is not created successfully</exception>
        /// <exception cref="NotSupportedException">Thrown when the CoSS feature is not supported</exception>
        /// <since_tizen> 5 </since_tizen>
        public ContentResolver(IContentResolverListener listener, RuntimeMode mode = RuntimeMode.Auto)
        {
            FSLogger.Info($"[CoSS]");
            // The listener is required. No configuration is passed on this path; null goes to the
            // factory instead.
            if (listener == null)
            {
                throw new ArgumentNullException();
            }
            // Every public method forwards to this inner resolver. It receives the listener, a
            // null configuration and the runtime mode.
            contentResolver = ContentResolverFactory.CreateContentResolver(listener, null, mode);
        }

        /// <summary>
        /// Creates a new instance for ContentResolver with the IContentResolverListener event listener and the UserConfigurationInfor.<br />
        /// The CoSS feature must be supported, otherwise NotSupportedException will occur.
        /// </summary>
        /// <param name="listener">An instance of the IContentResolverListener event listener</param>
        /// <param name="userConfigurationInfo">Configuration parameter structure</param>
        /// <exception cref="ArgumentNullException">Thrown when a null parameter is passed</exception>
        /// <exception cref="InvalidOperationException">Thrown when the ContentResolver is not created successfully</exception>
        /// <exception cref="NotSupportedException">Thrown when the CoSS feature is not supported</exception>
        /// <since_tizen> 5 </since_tizen>
        public ContentResolver(IContentResolverListener listener, UserConfigurationInfo userConfigurationInfo, RuntimeMode mode = RuntimeMode.Auto)
        {
            FSLogger.Info($"[CoSS]");
            if (listener == null)
            {
                throw new ArgumentNullException();
            }
            // userConfigurationInfo is not checked here, so null is passed to the factory as
            // given.
            contentResolver = ContentResolverFactory.CreateContentResolver(listener, userConfigurationInfo, mode);
        }

        /// <summary>
        /// The destructor for ContentResolver. It is called automatically when the ContentResolver object is deallocated <br/>
        /// by the garbage collector.<br/>
        /// Manual release of memory might be required if an exception is raised.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        ~ContentResolver()
        {
            FSLogger.Info($"[CoSS]");
            // The finalizer path still disposes the inner resolver, because that step sits outside
            // the disposing branch.
            Dispose(false);
        }

        /// <summary>
        /// This method is inherited from IDisposable interface.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method is executed by both the destructor and the Dispose methods.<br />
        /// The native handle which was created accordingly is destroyed in this method.<br />
        /// </summary>
        /// <param name="disposing">If true, destroy all. If false, do not destroy managed objects</param>
        /// <since_tizen> 5 </since_tizen>
        private void Dispose(bool disposing)
        {
            FSLogger.Info($"[CoSS]");
            // Only the first call does any work; repeated calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    //Placed for later use (If there is managed object that implements the IDisposable interface)
                }

                if (contentResolver != null)
                {
                    contentResolver.Dispose();
                    // After disposal the inner reference is null, so every forwarding method then
                    // throws NullReferenceException.
                    contentResolver = null;
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Gets the Content Sharing Framework information queried from media service.<br/>
        /// - If the query is successful and some data is found,<br/>
        ///   @a outCossInfo has sharing status data, and the return value is a valid response code.<br/>
        /// - If the query is successful but the data is not found, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="cossInfo">Query results from contents</param>
        /// <since_tizen> 5 </since_tizen>
        public void GetContentSharingFrameworkInfo(out ContentSharingFrameworkInfo cossInfo)
        {
            // Forwarded without checks; the out value comes entirely from the inner resolver.
            contentResolver.GetContentSharingFrameworkInfo(out cossInfo);
        }

        /// <summary>
        /// Gets the Content Provider information(s) queried from content info service.<br/>
        /// - If the query is successful and some data is found, <br/>
        ///   @a outCpInfo has all of the Content Provider information(s), and the return value is a valid response code.<br/>
        /// - If the query is successful but the data is not found, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="cpInfo">Query results from contents provider information</param>
        /// <since_tizen> 5 </since_tizen>
        public void GetContentProviderInfo(out ContentProviderInfo cpInfo)
        {
            contentResolver.GetContentProviderInfo(out cpInfo);
        }

        /// <summary>
        /// Method for requesting data updating from the media service and content info service,<br/>
        /// Only recently used data can be updated, less used data is not getting updated.<br/>
        /// Since creating new data buffer and updating too much data would not be so good for performance, <br/>
        /// User will get sharing status data and Content Provider information(s) by using GetContentSharingFrameworkInfo() and GetContentProviderInfo() methods.<br/>
        /// - If the request is successful, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="userConfigurationInfo">Configuration parameter structure for query</param>
        /// <since_tizen> 5 </since_tizen>
        public void SetUserConfigurationInfo(UserConfigurationInfo userConfigurationInfo)
        {
            FSLogger.Info("[CoSS]");

            // Only the null check is done here; the contents are passed to the inner resolver as
            // given.
            if (userConfigurationInfo == null)
            {
                throw new ArgumentNullException();
            }

            contentResolver.SetUserConfigurationInfo(userConfigurationInfo);
        }

        /// <summary>
        /// Inserts the request for downloading a specific content to the local file path.<br/>
        /// - If the request is queued, the return value is a valid request handle to track its execution.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="sql">Query for inserting</param>
        /// <returns>The request object inserted</returns>
        /// <since_tizen> 5 </since_tizen>
        public Request Insert(SqlInsert sql)
        {
            // Every request method throws ArgumentNullException, without a parameter name, for
            // null input before any validation.
            if (sql == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                // A validation error is logged and rethrown as the same exception object, so the
                // caller sees whatever type CheckValidation threw. No request is created in that
                // case.
                sql.CheckValidation();
            }
            catch(Exception e)
            {
                FSLogger.Error($"[CoSS]Exception: {e}");
                throw e;
            }

            // Returns the inner resolver's handle, to be passed to GetResponseInfo or
            // CancelRequest.
            return contentResolver.Insert(sql);
        }

        /// <summary>
        /// Queries the media service and content info service by the given query arguments.<br/>
        /// - If the query is successful and some data is found, newly created data buffer and its size is returned by arguments.<br/>
        /// - If the query is successful but the data is not found, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="sql">Query for querying</param>
        /// <returns>The request object queryied</returns>
        /// <exception cref="InvalidOperationException">Thrown when RuntimeMode is set to CoBA</exception>
        /// <exception cref="NotSupportedException">Query not supported with CoSS API</exception>
        /// <since_tizen> 5 </since_tizen>
        public Request Query(SqlQuery sql)
        {
            FSLogger.Info("[CoSS]");

            if (sql == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                // Same order as Insert: null check, then validation, then forward. Only Query also
                // logs on entry.
                sql.CheckValidation();
            }
            catch(Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                throw e;
            }

            return contentResolver.Query(sql);
        }

        /// <summary>
        /// Inserts the request for updating the given index.<br/>
        /// In CoSS, this is used for the content requests by result of query from the media service and content info service.<br/>
        /// - If the update is successful, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="sql">Sql for update</param>
        /// <returns>The request object updated</returns>
        /// <since_tizen> 5 </since_tizen>
        public Request Update(SqlUpdate sql)
        {
            if (sql == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                sql.CheckValidation();
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                throw e;
            }

            // Forwarded only after the null check and CheckValidation pass.
            return contentResolver.Update(sql);
        }

        /// <summary>
        /// Inserts the request for removing the given index.<br/>
        /// In CoSS, this is the same as deletion on the content requests by result of query from the media service and content info service.<br/>
        /// - If the delete is successful, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="sql">Query for deleting</param>
        /// <returns>The request object deleted</returns>
        /// <since_tizen> 5 </since_tizen>
        public Request Delete(SqlDelete sql)
        {
            if (sql == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                sql.CheckValidation();
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                throw e;
            }

            // Forwarded only after the null check and CheckValidation pass.
            return contentResolver.Delete(sql);
        }

        /// <summary>
        /// Inserts the request for refreshing the given index according to the content information stored in the database.<br/>
        /// In CoSS, this is used to download the same content again manually according to its life time on the content meta requests.<br/>
        /// - If the refresh is successful, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="sql">Query for refreshing</param>
        /// <returns>The request object refreshed</returns>
        /// <since_tizen> 5 </since_tizen>
        public Request Refresh(SqlRefresh sql)
        {
            if (sql == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                sql.CheckValidation();
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                throw e;
            }

            // Forwarded only after the null check and CheckValidation pass.
            return contentResolver.Refresh(sql);
        }

        /// <summary>
        /// Inserts the request for copying the given index to destination path.<br/>
        /// In CoSS, this is used to copy the local file path to other destination path on the content meta requests.<br/>
        /// - If the copying is successful, the return value is a valid response code.<br/>
        /// - If some error occurs, the return value is an error code.<br/>
        /// </summary>
        /// <param name="sql">Query for copyTo</param>
        /// <returns>The request object copied</returns>
        /// <since_tizen> 5 </since_tizen>
        public Request CopyTo(SqlCopyTo sql)
        {
            if (sql == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                sql.CheckValidation();
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                throw e;
            }

            // Forwarded only after the null check and CheckValidation pass.
            return contentResolver.CopyTo(sql);
        }

        /// <summary>
        /// Gets the result of finished request.<br/>
        /// - If the request is successful, the response buffer is returned by out parameter.<br/>
        /// - If the request is not successful, responseInfo is a error code which indicates the reason.<br/>
        /// - If the request is still in progress, responseInfo is WorkInProgress, and you can call GetResponse() again later.<br/>
        /// </summary>
        /// <param name="request">The request object handled by Insert, Query, Update, Delete, Refresh, and CopyTo</param>
        /// <param name="responseInfo">Information for the request result</param>
        /// <since_tizen> 5 </since_tizen>
        public void GetResponseInfo(Request request, out ResponseInfo responseInfo)
        {
            // The request is not checked here and goes to the inner resolver as given.
            contentResolver.GetResponseInfo(request, out responseInfo);
        }

        /// <summary>
        /// Cancels the request which is in progress in background. The status of them will be Canced.<br/>
        /// - If the cancellation is successful, for the cancelled requests, the return value is a valid response code.<br/>
        /// - If they are already in not executing status, for the these requests, the return value would be an error code, and they will not be affected.<br/>
        /// </summary>
        /// <param name="requestList">List for request objects to be canceled</param>
        /// <since_tizen> 5 </since_tizen>
        public void CancelRequest(List<Request> requestList = null)
        {
            // A null list is forwarded unchanged; how it is handled is left to the inner resolver.
            contentResolver.CancelRequest(requestList);
        }
    }
}
