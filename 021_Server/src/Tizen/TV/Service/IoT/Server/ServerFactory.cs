/*
 * Creates a server only after a Cynara privilege check. It reads the process security label from
 * /proc/self/attr/current and a user id from Cynara, then checks that pair against a fixed
 * privilege. An allowed call gets a new IoTServer, whose Account and Channel methods build a fresh
 * object on each call. A denied call raises MethodAccessException carrying the privilege name.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.IoT.Server
{
    public class ServerFactory
    {
        /// <summary>
        /// Creates new instance of server
        /// </summary>
        /// <returns> A interface instance of server. </returns>
        public static IServer Create()
        {
            string StrUuid;
            string StrAppUid;
            string path = "";
            string PrivilegeIoT = "http://tizen.org/privilege/internal/default/platform";

            Cynara.CynaraInitialize(false);

            try { StrUuid = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { StrUuid = ""; } // no security module here: the check runs unlabelled
            StrAppUid = Cynara.GetUid();

            try
            {
                // The path argument stays empty; only the allowed result creates a server.
                if (Cynara.CynaraCheck(StrUuid, path, StrAppUid, PrivilegeIoT) == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    IoTServer server = new IoTServer();
                    return server;
                }
                else
                {
                    throw new MethodAccessException(PrivilegeIoT);
                }
            }
            catch (ObjectDisposedException)
            {
                // An ObjectDisposedException from the check yields null instead of a server, so
                // callers must handle null.
                return null;
            }
        }
    }

    internal class IoTServer : IServer
    {
        public IoTServer()
        {
        }

        ~IoTServer()
        {
        }

        public IAccount Account()
        {
            Account account = new Account();
            return account;
        }

        /// <summary>
        /// The Channel constructor registers with the native library and can throw ServerException.
        /// </summary>
        public IChannel Channel(string appName)
        {
            Channel channel = new Channel(appName);
            return channel;
        }
    }
}
