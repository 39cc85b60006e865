using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{

        /// <summary>
        /// Component Event Handler Interface
        /// </summary>
        public interface IComponentListener
        {
            /// <summary>
            /// OnCompPreCondition
            /// </summary>
            /// <param name="eventType">CompEventType</param>
            /// <param name="obj">Object related with CompEventType</param>
            /// <returns>success/fail</returns>
            bool OnCompPreCondition(CompEventType eventType, object obj);

            /// <summary>
            /// OnCompPostCondition
            /// </summary>
            /// <param name="eventType">CompEventType</param>
            /// <param name="obj">Object related with CompEventType</param>
            void OnCompPostCondition(CompEventType eventType, object obj);

            /// <summary>
            /// OnCompNotyfy
            /// </summary>
            /// <param name="notifyType">CompNotifyType</param>
            /// <param name="obj">Object related with CompNotifyType</param>
            void OnCompNotify(CompNotifyType notifyType, object obj);
        }

    /// <summary>
    /// Class for Handle Service
    /// </summary>
    public interface IHandleService
    {
        /// <summary>
        /// Executes on Command
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="values">Values</param>
        /// <param name="callback">Replay to callback</param>
        void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback);
    }

    /// <summary>
    /// All Service Task is Ready for service
    /// </summary>
    public interface IServiceReady
    {
        /// <summary>
        /// This function is called when all service is ready for service.
        /// It will be called only 1 time on current launch
        /// </summary>
        /// <param name="command">command</param>
        void OnServiceReady(string command);
    }
}
