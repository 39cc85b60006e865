/*
 * Serves content-sharing requests in-process for one session. A resolver binds to a content
 * provider obtained from the ContentProviderManager singleton, turns each Insert, Query, Update,
 * Delete, Refresh or CopyTo call into a command queued in the shared CommandPool, and hands back a
 * Request handle. Completion and provider changes come back through the listener callbacks and are
 * forwarded to the caller's listener, which is held only by a weak reference.
 * SetUserConfigurationInfo must succeed before any request is made; failed responses are kept in
 * the ResponsePool for GetResponseInfo, and Dispose returns the provider to the manager.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.ContentSharing.Cache;
using Tizen.TV.Service.ContentSharing.Command;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.TV.Service.ContentSharing.Provider;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Resolver
{
    internal class ContentResolverStandalone : IContentResolver, IDisposable, IMessageListener, IContentProviderListener
    {
        // Members
        private WeakReference<IContentResolverListener> contentResolverListener = null;
        private IContentProvider cp = null;
        /// <summary>
        /// Random GUID fixed at construction; it tags this resolver's commands in the pool and its
        /// provider instance in the manager.
        /// </summary>
        private string sessionID = null;
        /// <summary>
        /// Set by SetUserConfigurationInfo and read by request creation, GetContentProviderInfo and
        /// the sequential key, so all of these need it set first.
        /// </summary>
        private UserConfigurationInfo ucInfo = null;
        private object autoLock = new object();

        public ContentResolverStandalone(IContentResolverListener listener, UserConfigurationInfo userConfigurationInfo = null)
        {
            FSLogger.Info("[CoSS] ");
            contentResolverListener = new WeakReference<IContentResolverListener>(listener);
            sessionID = Guid.NewGuid().ToString();

            // Outside the service's own package, the caller is told the provider is connected
            // through FSEventManager; the delegate captures listener directly, not through the
            // weak reference.
            if (DB.PACKAGE_NAME != Globals.COSS_SERVICE_APPID)
            {
                FSEventManager.Send(delegate (FSEventManager.Object o)
                {
                    var args = new ContentProviderEventArgs();
                    args.EventType = ContentProviderEventType.Connected;
                    listener.OnContentProviderChanged(args);
                });
            }

            if (userConfigurationInfo != null)
            {
                // An optional configuration binds the provider right away, the same as calling
                // SetUserConfigurationInfo later.
                SetUserConfigurationInfo(userConfigurationInfo);
            }
        }

        ~ContentResolverStandalone()
        {
            FSLogger.Info("[CoSS] ");
            // From the finalizer only the provider is released; the listener field is left as it
            // is.
            Dispose(false);
        }

        public void GetContentSharingFrameworkInfo(out ContentSharingFrameworkInfo cossInfo)
        {
            FSLogger.Info("[CoSS] ");
            cossInfo = new ContentSharingFrameworkInfo()
            {
                Version = PackageInfo.Version,
                AllContentProviders = Singleton<ContentProviderManager>.GetInstance().AllContentProviderInfo(),
            };
        }

        public void GetContentProviderInfo(out ContentProviderInfo cpInfo)
        {
            FSLogger.Info("[CoSS] ");
            cpInfo = Singleton<ContentProviderManager>.GetInstance().ContentProviderInfo(ucInfo.ContentProviderID);
        }

        public void SetUserConfigurationInfo(UserConfigurationInfo userConfigurationInfo)
        {
            FSLogger.Info("[CoSS] ContentProviderID: [" + userConfigurationInfo.ContentProviderID + "]");

            // Binding happens once per resolver; a second call while a provider is held throws
            // AlreadySetException.
            if (cp == null)
            {
                // Called with the configuration's cache mode and size before the provider is
                // requested; its return value is not used.
                CacheManager.GetInstance(true, userConfigurationInfo.CacheMode, userConfigurationInfo.CacheSize);

                this.cp = Singleton<ContentProviderManager>.GetInstance()
                    .Instance(userConfigurationInfo.ContentProviderID, userConfigurationInfo, sessionID);

                // ucInfo is stored even when no provider comes back; cp then stays null, so
                // requests throw and a later call can try binding again.
                ucInfo = userConfigurationInfo;

                if (cp == null)
                {
                    //  Cannot get cp, it means error.
                    FSLogger.Exception(new NullReferenceException("Cannot get : [" + userConfigurationInfo.ContentProviderID + "]"));
                    return;
                }

                // Makes this resolver the provider's listener, so provider events come back
                // through the IContentProviderListener methods here.
                cp.SetListener(this);
            }
            else
            {
                throw new AlreadySetException("[CoSS] SessionID:[" + sessionID + "] ContentProvider:[" + userConfigurationInfo.ContentProviderID  + "]");
            }
        }

        /// <summary>
        /// Each public SQL entry point passes its own Type to HandleRequest, which picks the
        /// matching command factory.
        /// </summary>
        public Request Insert(SqlInsert sql) { return HandleRequest(sql.Type, sql); }

        public Request Query(SqlQuery sql) { return HandleRequest(sql.Type, sql); }

        public Request Update(SqlUpdate sql) { return HandleRequest(sql.Type, sql); }

        public Request Delete(SqlDelete sql) { return HandleRequest(sql.Type, sql); }

        public Request Refresh(SqlRefresh sql) { return HandleRequest(sql.Type, sql); }

        public Request CopyTo(SqlCopyTo sql) { return HandleRequest(sql.Type, sql); }

        /// <summary>
        /// A null list cancels every command of this session; otherwise each request is removed by
        /// its ID. Both use the same sequential key the commands were added with.
        /// </summary>
        public void CancelRequest(List<Request> requestList = null)
        {
            if (requestList != null)
            {
                foreach (Request request in requestList)
                {
                    Singleton<CommandPool>.GetInstance().Remove(request.ID, SequentialKeyForCommandPool);
                }
            }
            else
            {
                Singleton<CommandPool>.GetInstance().RemoveAll(sessionID, SequentialKeyForCommandPool);
            }
        }

        #region NoneGC dispose
        private bool disposedValue = false;

        private void Dispose(bool disposing)
        {
            FSLogger.Info("[CoSS] Dispose -> [" + sessionID + "]");

            // The flag makes repeated Dispose calls, or a finalizer run after Dispose, do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    contentResolverListener = null;
                }

                if (cp != null)
                {
                    // Hands the provider back with the same configuration and session ID that were
                    // used to obtain it.
                    Singleton<ContentProviderManager>.GetInstance().ReleaseInstance(cp, this.ucInfo, sessionID);

                    cp = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup already ran, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
        #endregion

        private Request HandleRequest(SqlType type, SqlBase sql)
        {
            switch (type)
            {
                case SqlType.Insert:
                    return RequestToCreateCommand(new InsertCommandFactory(), sql);

                case SqlType.Query:
                    return RequestToCreateCommand(new QueryCommandFactory(), sql);

                case SqlType.Update:
                    return RequestToCreateCommand(new UpdateCommandFactory(), sql);

                case SqlType.Delete:
                    return RequestToCreateCommand(new DeleteCommandFactory(), sql);

                case SqlType.Refresh:
                    return RequestToCreateCommand(new RefreshCommandFactory(), sql);

                case SqlType.CopyTo:
                    return RequestToCreateCommand(new CopyToCommandFactory(), sql);

                // Any other SqlType is rejected.
                default:
                    throw new InvalidOperationException();
            }
        }

        private Request RequestToCreateCommand(ICommandFactory factory, SqlBase sql)
        {
            // No provider bound means SetUserConfigurationInfo was not called or did not get one,
            // so no command can be built.
            if (cp == null)
            {
                throw new InvalidOperationException();
            }

            // Fresh Request with its own ID; the caller uses it to cancel the command or fetch its
            // response.
            var info = Request.NewRequest();

            FSLogger.Info(string.Format("[CoSS] Create [{0}] Command: [{1}]", sql?.Type, info.ID));

            // Listener is this resolver, so the command reports back to the listener methods
            // below.
            var command = factory.CreateCommand(new CommandBasicInfo()
            {
                Listener = this,
                Provider = cp,
                SessionID = sessionID,
                RequestInfo = info,
                ConfigInfo = ucInfo,
                Sql = sql,
            });
            if (command == null)
            {
                throw new InvalidOperationException(string.Format("[CoSS] Cannot create {0} Command", sql?.Type));
            }

            // The command is queued under the sequential key and the Request is returned at once;
            // results are delivered later through the listener callbacks.
            Singleton<CommandPool>.GetInstance().Add(command, SequentialKeyForCommandPool);

            return info;
        }

        public void GetResponseInfo(Request request, out ResponseInfo responseInfo)
        {
            // The pool fills the out value; logging happens only when an entry exists for this ID.
            if (Singleton<ResponsePool>.GetInstance().GetResponseInfo(request.ID, out responseInfo))
            {
                FSLogger.Info("[CoSS] ResponseInfo - [" + request.ID + "]" +
                        "\n    => ErrorCode:[" + responseInfo.ErrorCode + "]" +
                        "\n    => ErrorMessage:[" + responseInfo.ErrorMessage + "]");
            }
        }

        /* Sequential:
         * 
         * Case 1: Sequential=true, Shareable=true
         * Case 2: Sequential=true, Shareable=false
         * Case 3: Sequential=false, Shareable=false
         */
        private string sequentialKeyForCommandPool = null;

        /// <summary>
        /// Computed on first use from the provider's Sequential and Shareable flags, then cached.
        /// Case 1 keys by the configuration's hash code, so the key does not depend on this
        /// session; case 2 keys by the session GUID, unique to this resolver; case 3 uses an empty
        /// string. Needs ucInfo set.
        /// </summary>
        private string SequentialKeyForCommandPool
        {
            get
            {
                if (sequentialKeyForCommandPool == null)
                {
                    var info = Singleton<ContentProviderManager>.GetInstance().ContentProviderInfo(ucInfo.ContentProviderID);

                    if (info.Sequential)
                    {
                        if (info.Shareable)
                        {
                            // Case 1
                            sequentialKeyForCommandPool = ucInfo.GetHashCode().ToString();
                        }
                        else
                        {
                            // Case 2
                            sequentialKeyForCommandPool = sessionID;
                        }
                    }
                    else
                    {
                        // Case 3
                        sequentialKeyForCommandPool = "";
                    }
                }

                return sequentialKeyForCommandPool;
            }
        }

        public void OnRequestDone(RequestDoneEventArgs args)
        {
            FSLogger.Info("[CoSS] ");

            // Only failed results are stored, so GetResponseInfo can later return their error code
            // and message.
            if (!args.Result)
            {
                Singleton<ResponsePool>.GetInstance().Add(args.RequestID, args.ResponseInfo);
            }

            // The caller's listener may have been collected, or cleared by Dispose; then the
            // result is only logged as an error.
            if (contentResolverListener != null && contentResolverListener.TryGetTarget(out IContentResolverListener listener))
            {
                listener?.OnRequestDone(args);
            }
            else
            {
                FSLogger.Error("[CoSS] Invalid Listener!!!");
            }
        }

        public void OnContentProviderChanged(ContentProviderEventArgs args)
        {
            FSLogger.Info("[CoSS] ");

            // Same weak-reference check as OnRequestDone before forwarding the provider event.
            if (contentResolverListener != null && contentResolverListener.TryGetTarget(out IContentResolverListener listener))
            {
                listener?.OnContentProviderChanged(args);
            }
            else
            {
                FSLogger.Error("[CoSS] Invalid Listener!!!");
            }
        }

        /// <summary>
        /// Error responses are stored by request ID without notifying the caller's listener.
        /// </summary>
        public void OnErrorResponse(ResponseInfo args)
        {
            FSLogger.Info("[CoSS] ");
            Singleton<ResponsePool>.GetInstance().Add(args.RequestID, args);

        }
    }
}
