/*
 * Holds the fixed names the content-sharing code shares: the IPC port, the service application ID
 * that PackageInfo.RuntimeMode compares against, and the reserved key names for requests, messages
 * and shared-memory entries, plus a SHA-256 helper.
 */
using System.Security.Cryptography;
using System.Text;
using System.Linq;

namespace Tizen.TV.Service.ContentSharing.Common
{
  internal static class Globals
  {
      public static readonly string IPC_PORT = "CoSSIPCPort";
      public static readonly string COSS_SERVICE_APPID = "com.quavilor.tv.coss";
      public static class RequestKey
      {
         public static readonly string COSS_RESERVED_COMMAND = "command";
         public static readonly string COSS_RESERVED_NO_REPLY = "no-reply";
         public static readonly string COSS_RESERVED_REQUEST_ID = "requestID";
         public static readonly string COSS_RESERVED_DATA = "data";
      }
      public static class MessageKey
      {
         public static readonly string COSS_RESERVED_MESSAGETYPE = "messagetype";
         public static readonly string COSS_RESERVED_MESSAGE = "done-args";
         public static readonly string COSS_RESERVED_EVENTTYPE = "eventtype";
         public static readonly string COSS_RESERVED_VERSION = "version";
         public static readonly string COSS_RESERVED_UNIQUEID = "uniqueid";
         public static readonly string COSS_RESERVED_TOTAL_PACKET_NUMBER = "totalnumber";
         public static readonly string COSS_RESERVED_ORDER = "order";
         public static readonly string COSS_RESERVED_EXCEPTION = "exception";
      }
      public static class SharedMemoryKey
      {
         public static readonly string COSS_RESERVED_ID = "id";
         public static readonly string COSS_RESERVED_PATH = "path";
         public static readonly string COSS_RESERVED_SIZE = "size";
      }

      /// <summary>
      /// Hashes the UTF-8 bytes of the value and writes each of the 32 digest bytes as two
      /// lowercase hex digits, so every input, whatever its length, yields a 64-character string; a
      /// null value makes the encoding step throw.
      /// </summary>
      public static string
SHA256Hash(string value)
      {
         using (SHA256 sha256 = SHA256.Create())
         {
             return string.Concat(sha256
                                  .ComputeHash(Encoding.UTF8.GetBytes(value))
                                  .Select(item => item.ToString("x2")));
         }
      }

  }
}
