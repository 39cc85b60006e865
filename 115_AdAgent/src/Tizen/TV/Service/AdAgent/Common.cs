/*
 * Holds the string keys used in ad requests and daemon status exchanges, and converts native UTF-8
 * strings returned by the library into managed strings, freeing the native copy.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace Tizen.TV.Service.AdAgent
{
     internal class Common
     {
          public static readonly string param_reqs_adid = "param_reqs_adid";
          public static readonly string param_exec_type = "param_exec_type";
          public static readonly string param_reqs_appid = "param_reqs_appid";
          public static readonly string param_reqs_cat = "param_reqs_cat";

          public static readonly string AD_Daemon_Status_Request_Key = "param_reqs_daemon_status";
          /// <summary>
          /// Ready-made JSON body whose only key equals the status request key above.
          /// </summary>
          public static readonly string AD_Daemon_Status_Request_Content = "{\"param_reqs_daemon_status\":5}";
          public static readonly string AD_Daemon_Status_Res_Key = "status";
          public static readonly string AD_Daemon_Status_Res_Sucess = "success";
          public static readonly string AD_Daemon_Status_Res_Failed = "failed";

          public static string PtrToStringUtf8(IntPtr ptr)
          {
               if (ptr == IntPtr.Zero)
               {
                    return "";
               }

               // Counts bytes up to the null terminator; for bytes 'h','i',0 offset ends at 2.
               int offset = 0;
               while (Marshal.ReadByte(ptr, offset) != 0)
               {
                    offset++;
               }

               if (offset == 0)
               {
                    return "";
               }

               byte[] buffer = new byte[offset];
               Marshal.Copy(ptr, buffer, 0, offset);

               // The native buffer is released after copying, so callers must not use ptr
               // afterwards.
               Interop.Common.free_native_data(ptr);

               return System.Text.Encoding.UTF8.GetString(buffer);
          }
     }
}
