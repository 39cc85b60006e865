/*
 * Supplies the IAccount object that IoTServer.Account returns, with the user id exposed as a
 * read-only Uid.
 */
using System;
namespace Tizen.TV.Service.IoT.Server
{
    internal class Account : IAccount
    {
        public String Uid
        {
            get;
        }
    }
}
