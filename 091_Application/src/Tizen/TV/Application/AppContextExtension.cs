using System;
using System.Threading.Tasks;

using Log = Tizen.Log;

namespace Tizen.TV.Application
{
    using static Interop.AppContextExtension;
    /// <summary>
    /// Class for Appcontext extended more
    /// </summary>
    public static class AppContextExtension
    {
        /// <summary>
        /// The platform privilege is checked once, when the type is first touched; a denial
        /// surfaces as a TypeInitializationException wrapping MethodAccessException, and every
        /// later use of the type fails the same way.
        /// </summary>
        static AppContextExtension()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }
        /// <summary>
        /// Sets the user interface (UI) type of the current application.
        /// </summary>
        /// <param name="type">The user interface (UI) type.</param>
        /// <exception cref="ArgumentException">The <paramref name="type"/> is invalid.</exception>
        /// <exception cref="InvalidOperationException">Failed to set the UI type.</exception>
        public static void SetUIType(UIType type)
        {
            // Unknown is a defined member but cannot be requested, so it is rejected separately
            // from undefined casts such as (UIType)999.
            if (type == UIType.Unknown || !Enum.IsDefined(typeof(UIType), type))
            {
                throw new ArgumentException("type is invalid.");
            }

            int ret = Interop.AppContextExtension.SetUIType((int)type);
            // Only negative native results count as failure; zero and positive values are treated
            // as success.
            if (ret < 0)
            {
                throw new InvalidOperationException(
                    string.Format("[{0}] Failed to set UI type.", ret));
            }
        }

        /// <summary>
        /// Sets the priority of this application
        /// </summary>
        /// <param name="priority">The priority</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="ArgumentException">The <paramref name="priority"/> is invalid.</exception>
        /// <exception cref="InvalidOperationException">
        /// Failed to set the priority.
        /// </exception>
        public static void SetPriority(Priority priority)
        {
            // Enum.IsDefined rejects casts of integers outside the declared members, so only named
            // priorities reach native code.
            if (!Enum.IsDefined(typeof(Priority), priority))
            {
                throw new ArgumentException("priority is invalid.");
            }

            int ret = Interop.AppContextExtension.SetPriority((int)priority);
            if (ret < 0)
            {
                throw new InvalidOperationException(
                    string.Format("[{0}] Failed to set priority.", ret));
            }
        }

        /// <summary>
        /// Sets the user interface(UI) type of the current application.
        /// </summary>
        /// <param name="type">The user interface (UI) type.</param>
        /// <exception cref="ArgumentException">The <paramref name="type"/> is invalid.</exception>
        /// <exception cref="InvalidOperationException">
        /// The caller application is not managed by the app manager.
        /// </exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <feature>http://tizen.org/feature/tv</feature>
        /// <since_tizen>4</since_tizen>
        public static async Task SetUITypeAsync(UIType type)
        {
            if (type == UIType.Unknown || !Enum.IsDefined(typeof(UIType), type))
            {
                throw new ArgumentException("type is invalid.");
            }

            // The native call runs on a pool thread and the result is passed back through the
            // completion source, so the caller's thread is not blocked.
            var tcs = new TaskCompletionSource<bool>();
            var task = tcs.Task;
            Task.Factory.StartNew(() =>
            {
                int ret = Interop.AppContextExtension.SetUIType((int)type);
                if (ret < 0)
                {
                    // TrySetException wins on failure; the TrySetResult that follows is then a
                    // no-op because a completion source settles only once.
                    tcs.TrySetException(new InvalidOperationException(
                                string.Format("[{0}] Failed to set UI type.", ret)));
                }
                tcs.TrySetResult(true);
            });

            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            await tcs.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the UI type of the application identified by <paramref name="applicationId"/>.
        /// </summary>
        /// <param name="applicationId">The application id</param>
        /// <returns> UI type (<see cref="UIType"/>)</returns>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="ArgumentNullException"><paramref name="applicationId"/> is null.</exception>
        /// <exception cref="InvalidOperationException">
        /// The application identified by <paramref name="applicationId"/> is not managed by the app manager.
        /// </exception>
        public static UIType GetUITypeByApplicationId(string applicationId)
        {
            if (applicationId == null)
            {
                throw new ArgumentNullException(nameof(applicationId));
            }

            // The native result is cast directly; Unknown doubles as the failure signal, so a
            // lookup that fails or finds no app throws instead of returning Unknown.
            UIType type = (UIType)Interop.AppContextExtension.GetUITypeByApplicationId(applicationId);
            if (type == UIType.Unknown)
            {
                throw new InvalidOperationException("Failed to get UI type.");
            }

            return type;
        }

        static event EventHandler<AppUITypeChangeEventArgs> AppUITypeChangedHandlers;
        /// <summary>
        /// UI type change event handler
        /// </summary>
        public static event EventHandler<AppUITypeChangeEventArgs> AppUITypeChanged
        {
            // The native callback is registered only when the first handler arrives and
            // unregistered when the last leaves, all under thisLock so both steps stay paired.
            add
            {
                lock(thisLock)
                {
                    if (AppUITypeChangedHandlers == null)
                    {
                        RegisterUITypeChangedCallback();
                    }
                    AppUITypeChangedHandlers += value;
                }
            }
            remove
            {
                lock(thisLock)
                {
                    AppUITypeChangedHandlers -= value;
                    if (AppUITypeChangedHandlers == null)
                    {
                        UnregisterUITypeChangedCallback();
                    }
                }
            }
        }

        private static readonly object thisLock = new object();
        /// <summary>
        /// Held in a static field so the delegate passed to native code stays reachable and is not
        /// collected while registered.
        /// </summary>
        private static AppUITypeChangedCallback appUITypeChangedCallback;
        private static void RegisterUITypeChangedCallback()
        {
            appUITypeChangedCallback = (string applicationId, int type, IntPtr userData) =>
            {
                AppUITypeChangeEventArgs args = new AppUITypeChangeEventArgs
                {
                    ApplicationId = applicationId,
                    Type = (UIType)type,
                };
                // Handlers run while thisLock is held, so a handler that subscribes or
                // unsubscribes on another thread waits until dispatch ends.
                lock(thisLock)
                {
                    AppUITypeChangedHandlers?.Invoke(null, args);
                }
            };

            RegisterUITypeChangedCb(appUITypeChangedCallback, IntPtr.Zero);
        }

        private static void UnregisterUITypeChangedCallback()
        {
            // The same delegate instance given at registration must be passed so the native side
            // can match it.
            UnregisterUITypeChangedCb(appUITypeChangedCallback);
        }

        /// <summary>
        /// Gets the application id of fullscreen application.
        /// </summary>
        /// <returns>The Fullscreen application id</returns>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        public static string GetFullscreenApplicationId()
        {
            return Interop.AppContextExtension.GetFullscreenApplicationId();
        }

        static event EventHandler<FullscreenApplicationChangedEventArgs> FullscreenApplicationChangedHandlers;
        /// <summary>
        /// Fullscreen change event handler
        /// </summary>
        public static event EventHandler<FullscreenApplicationChangedEventArgs>
            FullscreenApplicationChanged
        {
            add
            {
                lock (thisLock)
                {
                    if (FullscreenApplicationChangedHandlers == null)
                    {
                        RegisterFullscreenApplicationChangedHandlers();
                    }

                    FullscreenApplicationChangedHandlers += value;
                }
            }
            remove
            {
                lock (thisLock)
                {
                    FullscreenApplicationChangedHandlers -= value;
                    if (FullscreenApplicationChangedHandlers == null)
                    {
                        UnregisterFullscreenApplicationChangedHandlers();
                    }
                }
            }
        }

        /// <summary>
        /// Kept static so the garbage collector does not reclaim the delegate native code still
        /// calls.
        /// </summary>
        private static FullscreenApplicationChangedCallback fullscreenApplicationChangedCallback;
        private static void RegisterFullscreenApplicationChangedHandlers()
        {
            fullscreenApplicationChangedCallback = (string applicationId, IntPtr userData) =>
            {
                FullscreenApplicationChangedEventArgs args = new FullscreenApplicationChangedEventArgs
                {
                    ApplicationId = applicationId,
                };
                lock (thisLock)
                {
                    FullscreenApplicationChangedHandlers?.Invoke(null, args);
                }
            };

            RegisterFullscreenApplicationChangedCb(fullscreenApplicationChangedCallback, IntPtr.Zero);
        }

        private static void UnregisterFullscreenApplicationChangedHandlers()
        {
            UnregisterFullscreenApplicationChangedCb(fullscreenApplicationChangedCallback);
        }
    }
}
