using System;
using CoBA = Tizen.TV.Service.CoBA.Common;
using Tizen.Tv.App.FirstScreen.Common.Util;
using Tizen.TV.Service.SourceList;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.System;

using Logger = Tizen.Tv.App.FirstScreen.Common.Logger;
using System.Runtime.CompilerServices;

namespace Tizen.Tv.App.FirstScreen.Common
{
    // static class for sending event for MainThread.
    public class EventManager
    {
        /// <summary>
        /// Carries a user object plus extra arguments for a callback queued to the main thread.
        /// </summary>
        public class Object
        {
            public object userdata;
            public object[] param;

            public Object(object ud, params object[] param)
            {
                userdata = ud;
                this.param = param;
            }

            ~Object()
            {

            }
        }

        public delegate void FunctionCallback<in T>(T obj);

        /// <summary>
        /// Member order must match CoBA.FSEventManager.Priority, because Send converts it with a
        /// plain cast.
        /// </summary>
        public enum Priority
        {
            High,           // send event and switch context
            Low             // send event and does not switch context
        };

        public static void Initialize()
        {
            CoBA.FSEventManager.Initialize();
        }

        /// <summary>
        /// Send the event for main thread
        /// </summary>
        /// <param name="callback"> it will be executed by main </param>
        /// <param name="obj"></param>
        public static void Send<T>(FunctionCallback<T> callback, T obj = default,
                            Priority priority = Priority.Low,
                            [CallerMemberName] string memberName = "",
                            [CallerFilePath] string sourceFilePath = "",
                            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The wrapper ignores the value the event manager passes back and calls callback with
            // the obj captured here.
            CoBA.FSEventManager.Send<T>(
                o => {
                    callback(obj);
                },
                obj, (CoBA.FSEventManager.Priority)priority, memberName, sourceFilePath, sourceLineNumber);
        }
    }
}
