using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.Bnr
{
    /// <summary>
    /// @ingroup CAPI_BNR_MODULE
    /// @defgroup CAPI_TV_BNR_SERVICE_MODULE BNR
    /// @{
    ///
    /// <B>Header</B> \#include <bnr.h>
    ///
    /// @brief Provides API's for Backup and Restore.
    ///
    ///    BNR (Backup and Restore) APIs provide the function of backup and
    ///    restore of user data. User data includes settings.
    ///
    /// @}
    /// @ingroup CAPI_TV_BNR_SERVICE_MODULE
    /// @defgroup CAPI_TV_BNR_SERVICE_MODULE_BNR_DATA Basics
    /// @{
    /// @section CAPI_TV_BNR_SERVICE_MODULE_BNR_DATA_HEADER Required Header
    ///   \#include <bnr.h>
    /// @section CAPI_TV_BNR_SERVICE_MODULE_BNR_DATA_OVERVIEW Overview
    ///    Backup And Restore (BNR) APIs provide the function of backup and
    ///    restore of user data. User data includes settings.\n
    ///    BNR supports multi-device. Application developers do not need to
    ///    concern for multi-device environment If they use the CSAPI.
    ///
    /// @section CAPI_TV_BNR_SERVICE_MODULE_BNR_DATA_FEATURE Related Features
    /// This API is related with the followings features:\n
    ///  - http://tizen.org/feature/application_backup
    /// @}
    public class Bnr
    {
        /// @since_tizen TIZEN_5.5
        /// @brief Contains error codes returned by CSAPI functions. @n @n
        /// @{
        public enum ErrorCode : int
        {
            /// <summary>
            /// These numeric values are what the native calls return. They must stay in step with
            /// the native library, because results are cast straight to this enum.
            /// </summary>
            BNR_ERROR_SUCCESS = 0,                 /* <     Success. */
            BNR_ERROR_ERROR = 1,                  /* <     General. */
            BNR_ERROR_NOT_INITIALIZED = 2,                  /* <     Not initialized. */
            BNR_ERROR_NOT_SUPPORTED = 3,                  /* <     Not supported. */
            BNR_ERROR_SSO_NOT_LOGIN = 4,                  /* <     Account not login in the device. */
            BNR_ERROR_INVALID_PARAMETER = 5,                  /* <     Invalid parameter. */
            BNR_ERROR_BACKUP_UNAVAILABLE = 6,                  /* <     Backup unavailable, try again later. */
            BNR_ERROR_UNKNOWN = 7                   /* <     Unknown error. */
        }
        /// @} //

        /// @since_tizen TIZEN_5.5
        /// @brief Contains response codes returned for responses. @n @n
        /// @{
        public enum ResponseCode : int
        {
            /// <summary>
            /// Response codes are grouped by range: 101 to 104 report completed operations, and 500
            /// to 504 report errors.
            /// </summary>
            BNR_RSP_NONE = 0,    /*< This response code is not relevant */
            BNR_RSP_DONE_BACKUP = 101,  /*< Backup done */
            BNR_RSP_DONE_RESTORE = 102,  /*< Restore done */
            BNR_RSP_DONE_LIST_DEVICES = 103,  /*< List devices done */
            BNR_RSP_DONE_DELETE_DEVICE = 104,  /*< Delete device done */
            BNR_RSP_ERROR_GENERAL = 500,  /*< General error */
            BNR_RSP_ERROR_SSO_NOT_LOGIN = 501,  /*< Account not logged in, try again after login.*/
            BNR_RSP_ERROR_INVALID_PARAMETER = 502,  /*< Invalid parameter */
            BNR_RSP_ERROR_TIMEOUT = 503,  /*< Circumstances that leads to time out. */
            BNR_RSP_ERROR_DUPLICATED = 504   /*< Maximum Backup files for the device is exceeded. You can change this behaviour based on application case in the bnr_backup function */
        }
        /// @} //

        /// @since_tizen TIZEN_5.5
        /// @brief Contains information about the device backups and restores. @n @n
        /// @{

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        [Description("@So:libcapi-convergence-bnr.so@Function : get_size_of_bnr_resp_data_s")]
        public struct ResponseData
        {
            /// <summary>
            /// With LayoutKind.Sequential, the field order and types must match the native response
            /// struct exactly. Reordering or adding fields changes how PtrToStructure reads the
            /// memory.
            /// </summary>
            public string jsonrsp;
            public string filepath;
        }
        /// @} //


        /// @since_tizen TIZEN_5.5
        /// @brief Called when the backup/restore request is done.@n @n
        /// response is the response code to call backup/restore API. @n
        /// respdata is the response data from backup/restore API. @n
        /// userdata is the user data to be passed in the callback. @n
        /// @{
        public delegate void ResponseCallback(ResponseCode response, ref ResponseData respdata, IntPtr userdata);
        /// @} //

        /// @since_tizen TIZEN_5.5
        /// @brief Defines the types of trigger to perform backup or restore. @n @n
        /// @{
        public enum TriggerCode : int
        {
            /// <summary>
            /// These values arrive as-is from the native trigger callback and are cast directly to
            /// this enum.
            /// </summary>
            BNR_TRG_NONE = 0,    /*< This trigger code is not relevant */
            BNR_TRG_BACKUP = 1,    /*< This trigger code assumes the call for backup */
            BNR_TRG_RESTORE = 2     /*< This trigger code assumes the call for restore */
        }
        /// @} //

        /// @since_tizen TIZEN_5.5
        /// @brief Called when the backup/restore request is started.@n @n
        /// trigger is the trigger code for backup/restore. @n
        /// @{
        public delegate void TriggerCallback(TriggerCode trigger);
        /// @} //

        private const string Tag = "BNR_CS";
        private const string PrivilegePlatform = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// These are raw entry points into the native library, loaded from an absolute path. Each
        /// returns its status as a pointer-sized value, which the public wrappers narrow to
        /// ErrorCode.
        /// </summary>
        internal static class BnrApi
        {
            private const string LibPath = "/usr/lib/libcapi-convergence-bnr.so";
            /// <summary>
            /// These are the native callback signatures. respdata arrives as a raw pointer and is
            /// only turned into ResponseData inside BnrCallback.
            /// </summary>
            public delegate void BNRCB_fn(ResponseCode response, IntPtr respdata, IntPtr userdata);
            public delegate void BNRTRGCB_fn(TriggerCode trigger, IntPtr userdata);

            [DllImport(LibPath, EntryPoint = "bnr_init")]
            internal static extern IntPtr bnr_init(string cid, string appname);

            [DllImport(LibPath, EntryPoint = "bnr_deinit")]
            internal static extern IntPtr bnr_deinit(string cid);

            [DllImport(LibPath, EntryPoint = "bnr_backup")]
            internal static extern IntPtr bnr_backup(string cid, string jsonschema, string filepath);

            [DllImport(LibPath, EntryPoint = "bnr_restore")]
            internal static extern IntPtr bnr_restore(string cid, string folderpath);

            [DllImport(LibPath, EntryPoint = "bnr_report_success")]
            internal static extern IntPtr bnr_report_success(string cid);

            [DllImport(LibPath, EntryPoint = "bnr_report_failure")]
            internal static extern IntPtr bnr_report_failure(string cid);

            [DllImport(LibPath, EntryPoint = "bnr_callback_register")]
            internal static extern IntPtr bnr_callback_register(string cid, BNRCB_fn fn, IntPtr userdata, ref int handler);

            [DllImport(LibPath, EntryPoint = "bnr_callback_deregister")]
            internal static extern IntPtr bnr_callback_deregister(int handler);

            [DllImport(LibPath, EntryPoint = "bnr_trigger_callback_register")]
            internal static extern IntPtr bnr_trigger_callback_register(string cid, BNRTRGCB_fn fn, IntPtr userdata,
                                                                            ref int handler);
            [DllImport(LibPath, EntryPoint = "bnr_trigger_callback_deregister")]
            internal static extern IntPtr bnr_trigger_callback_deregister(int handler);
        }

        /// <summary>
        /// This is the static trampoline the native library calls for responses. It turns the raw
        /// respdata pointer into a ResponseData and forwards it to the single managed callback
        /// currently stored. Every response subscription shares this one stored callback.
        /// </summary>
        private static void BnrCallback(ResponseCode response, IntPtr respdata, IntPtr userdata)
        {
            // A response can arrive before SubscribeResponse has stored the callback, or after
            // UnsubscribeResponse has cleared it. In both cases it is logged and dropped, not
            // forwarded.
            if (RefResponseCallback == null)
            {
                Log.Error(Tag, "Unexpected Error :: Callback is not registered. Abort.");
                return;
            }

            // This copies the native struct into managed strings using the Ansi layout declared on
            // ResponseData. respdata has to point to a struct laid out as jsonrsp followed by
            // filepath.
            ResponseData resp = (ResponseData)Marshal.PtrToStructure(respdata, typeof(ResponseData));

            Log.Info(Tag, ">>> CSAPI callback called.");

            // The copy is passed by ref, so any change the callback makes to resp stays in this
            // managed copy and never reaches native memory.
            RefResponseCallback(response, ref resp, userdata);

        }

        /// <summary>
        /// This is the trampoline for trigger notifications. The native userdata argument is
        /// accepted here but not forwarded, because TriggerCallback takes only the trigger code.
        /// </summary>
        private static void BnrTriggerCallback(TriggerCode trigger, IntPtr userdata)
        {
            if (RefTriggerCallback == null)
            {
                Log.Error(Tag, "Unexpected Error :: Callback is not registered. Abort.");
                return;
            }

            Log.Info(Tag, ">>> CSAPI trigger callback called.");
            RefTriggerCallback(trigger);
        }

        /// <summary>
        /// This static initializer runs when the type is first touched. The constructor reads a
        /// file under /proc, and any exception there surfaces as a TypeInitializationException on
        /// the first use of Bnr.
        /// </summary>
        private static PrivilegeInspector Inspector = new PrivilegeInspector();

        /// <summary>
        /// Only one managed callback of each kind is held at a time, so a later Subscribe call
        /// replaces the earlier one for every handler.
        /// </summary>
        private static ResponseCallback RefResponseCallback = null;
        private static TriggerCallback RefTriggerCallback = null;

        /// <summary>
        /// Both native delegates live in static readonly fields so the garbage collector never
        /// collects them while the native library still holds their function pointers. Passing a
        /// new delegate or a lambda straight into the register call would leave the native side
        /// calling into a collected delegate.
        /// </summary>
        private static readonly BnrApi.BNRCB_fn NativeResponseCallback = new BnrApi.BNRCB_fn(BnrCallback);
        private static readonly BnrApi.BNRTRGCB_fn NativeTriggerCallback = new BnrApi.BNRTRGCB_fn(BnrTriggerCallback);

        /// @brief Initializes the BNR with a cid string.@n @n
        /// @since_tizen TIZEN_5.5
        /// @remarks @c cid string has to be unique to avoid collision in IPC communication between backup cs api and backup manager service\n
        ///          @c appname karmation, string of app name, it will be showed by-app menu.
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @param[in] appname Application name
        /// @return 0 on success, otherwise a  #BNR_ERROR_TYPE enumerated negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode Initialize(string cid, string appname)
        {
            // The privilege check runs before any native call, so if it throws, the native library
            // is never reached.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "Initialize is invoked!");
            IntPtr ret = BnrApi.bnr_init(cid, appname);
            // ToInt32 keeps the low 32 bits of the native result. A value outside 0 to 7 still
            // casts without error and shows up as an unnamed ErrorCode number.
            ErrorCode retval = (ErrorCode)ret.ToInt32();
            return retval;
        }

        /// @brief Deinitialize the BNR module.@n @n
        /// @since_tizen TIZEN_5.5
        /// @remarks @c cid is a string of application id\n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @return 0 on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode Finalize(string cid)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "Finalize is invoked!");
            IntPtr ret = BnrApi.bnr_deinit(cid);
            ErrorCode retval = (ErrorCode)ret.ToInt32();
            return retval;
        }

        /// @brief Backup the app configurations.@n @n
        /// Request backup file jsonschema is the parameter for this function.
        /// Schema might impact the retention policy of the requested backup.
        /// @ref index is the unique-value starting from 0 which will be framework provided to app to identify the current Backup. @n
        /// This will remain constant provided app uses the same schema while backup.
        /// Schema is the <b>internalkey/startlabel-endlabel</b> pattern where internalkey is the unique key.
        /// This key will be stored in the backup (temporary in the device). This will help to map backup and restore process.
        /// When backup request with a new file the old one gets removed permanently. While restoring there must be a matching internalkey between device and backup.
        /// So to handle multi internalkeys, app must to backup with multi requests. While each requst needs to have a unique internalkey without startlabel and endlabel. </n>
        /// Suppose the Schema is access_policy/AP1-AP2, Assume ID to be 1 and PW to be 2 both are of length 1 in the Config file and </n>
        /// assume "previous" string is written to the config file when user selects NO. </n>
        /// So StreamData (Config file) will be of 13 bytes and content will be 1"previous"2 where 1,2 are the values of ID and PW respectively. </n>
        /// This stream content will be converted to base64 alogrithm and the converted output will be split into between startlabel and endlabel specified in the Schema. </n>
        /// This will written into the backup file in the device with the key specified. This will be forwarded to framework enclosed over the schema information given by app. </n>
        /// The schema information will be used by the framework to help in defining the retention policies. </n>
        /// For eg: </n>
        /// @code
        /// bnr_backup("cid", "access_policy/AP1-AP2", "1234TV.zip");
        /// @endcode
        /// While restoring the framework will provide the stream AP1VTECh+AP2ODAxMA== in the ./restore/index/access_policy-startlabel-endlabel.asc and </n>
        /// Application will construct the required content by itself. @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @param[in] jsonschema schema for backup,
        /// @param[in] filepath user input for file name
        /// @return 0 on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode Backup(string cid, string jsonschema, string filepath)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "Backup is invoked!");

            // Only jsonschema is checked for null here; cid and filepath go to the native call
            // unchecked. A null schema throws ArgumentException before any native work starts.
            if (jsonschema == null)
            {
                throw new ArgumentException("Input value is null");
            }
            // The strings are marshalled as Ansi, the platform-invoke default for these
            // declarations. Characters outside that encoding may not arrive intact.
            IntPtr ret = BnrApi.bnr_backup(cid, jsonschema, filepath);

            ErrorCode retval = (ErrorCode)ret.ToInt32();
            return retval;
        }

        /// @brief Restore the app configurations.@n @n
        /// @ref BASEPATH refers to your application installed path. @n
        /// If the otp is received for the framework, then the Call back function registered by app receives the request control to restore with the TriggerCode provided. @n
        /// This holds basepath where app can find the files forwarded by framework which contains the data to restore. The data may also contain schema. @n
        /// The data is extracted with ' / ' ending
        /// Whenever framework has to request the data out of the device the Request or trigger is always induced as an callback. @n
        /// As an developer it need to be handled separately for backupstart and restore start. @n
        /// So if a trigger callback had the TriggerCode of backup, it has to handle the request for backup. @n
        /// If @code
        /// bnr_restore("cid", "BASEPATH/");
        /// @endcode
        /// where the arguments are </n>
        /// BASEPATH + "/restore/" : the base restore path </n>
        /// One Schema can be constructed with multiple ascii files as the schema denotes the key = <b>index</b> in this case. This key will have multiple entries. Developer is advised to handle those.
        /// Sample structures of the file. This shows how the file is formed for the schema "accesspolicy/AP1-AP2group/APG1-APG2"
        /// </n>
        /// BASEPATH "/restore/" folderpath </n>
        /// |--previous-restore </n>
        /// access_policy-AP1-AP2/0.asc  </n>
        /// groups-APG1-APG2/0.asc</n>
        /// access_policy-AP1-AP2/1.asc  </n>
        /// groups-APG1-APG2/1.asc
        /// @n </n>
        /// The restore folder contains the <b>previous</b> snapshot only. The <b>index</b> signifies the indirect unique identifier provided to the application to frame a single backup context irrespective of multiple requests. @n
        /// The <b>startlabel</b> and <b>endlabel</b> are the unique label to frame the data of the stream. @n
        /// The Data Stram provided inside these files are encoded into the base64. Developer needs to decode this. @n
        /// Suppose access_policy-<startlabel>access_policy-AP1-AP2</endlabel>-AP2ODAxMA==</endlabel>-AP2ODAxMA--.asc file is provided to the app scemantics, @n
        /// the 0 value of the file denotes the index. @n
        /// Decode <b>access_policy-</b><b>AP1VTECh+AP2ODAxMA== </b>with the base64 library will give 13bytes stream. This needs to be parsed between the startlabel and endlabel. @n
        /// The second part of the data is the input received by the framework and 1,2 are the length of the AP1 and AP2 respectively. @n
        /// The only ascii value could be interpreted from the bitstream could be the length. This needs to be converted back to the original content. @n
        /// The File will also contain information about the devices from which the restore request has been sought. The naming convention for these files are with @n
        /// seperators "$$$" in the file name indicate <b<byuser </b> or the <b>bydevice</b> or both. @n
        /// pattern is "restore/previous_byuser/register-GIURU29117480/57cb72b6-acf8-43ab-b9e2-5d6686dc3ece/sdb-access_policy-AP1-AP2page$$$GIURU29117480$$$57cb72b6-acf8-43ab-b9e2-5d6686dc3ece$$$0.asc . @n
        /// Here framework maintains the record of the devices are being backup and restored. @n
        /// So if a device has restored with the below key, this implies restore has been sought by the same device. @n
        /// This is how an application has to distinguish the backups or restore sought from the cloud and backups made in the device. @n
        /// For eg: "appid/register" would give @n
        /// ./Backup/<appid>/register-GIURU29117480/0.asc@n
        /// ./Backup/<appid>/register-GIURU29117480/57cb72b6-acf8-43ab-b9e2-5d6686dc3ece/0.asc
        /// @n @n
        /// Note:
        /// When developer requests for 3 files. the file name will be 0.asc, 1.asc and 2.asc respectively. @n
        /// In each file there may be 1 to 6 type of schema written. @n
        /// The pattern of the string can be access_policy-AP1-AP2 , groups-APG1-APG2   etc. @n
        /// @n
        /// Potential precations to be taken with respect to the schema string. @n
        /// 1. The key can contain hyphen in between but should not be the last character in the key. @n
        /// 2. There can be only one hyphen between key label to denotes the start label. @n
        /// 3. The start label can contain hyphen as the characters in between. @n
        /// 4. There can be only one hyphen between start label and endlabel to denote the seperation of a schema. @n
        /// 5. The End label should not end with the characters of hyphen.  @n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @param[in] folderpath Base Path, actual path : [App base path] + /restore/ @code [foldername]/ @endcode
        /// @return 0 on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode Restore(string cid, string folderpath)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "Restore is invoked!");
            // folderpath is handed over unchanged, so the caller must supply the trailing
            // separator the native side expects.
            IntPtr ret = BnrApi.bnr_restore(cid, folderpath);
            ErrorCode retval = (ErrorCode)ret.ToInt32();
            return retval;
        }

        /// @brief Reports the success to the framework.@n @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @return 0 on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode ReportSuccess(string cid)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "ReportSuccess is invoked!");
            IntPtr ret = BnrApi.bnr_report_success(cid);
            ErrorCode retval = (ErrorCode)ret.ToInt32();
            return retval;
        }

        /// @brief Reports the failure to the framework.@n @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @return 0 on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode ReportFailure(string cid)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "ReportFailure is invoked!");
            IntPtr ret = BnrApi.bnr_report_failure(cid);
            ErrorCode retval = (ErrorCode)ret.ToInt32();
            return retval;
        }

        /// @brief Subscribes the response @n @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @param[in] callback Pointer to the callback function which will be invoked by CSAPI upon receiving response.
        /// @param[in] userdata User data which will be passed as a param while triggering user callback.
        /// @param[out] handler Unique handler created when user/app registers a callback.
        /// @return 0 on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode SubscribeResponse(string cid, ResponseCallback callback, IntPtr userdata, ref int handler)
        {
            Inspector.Check(PrivilegePlatform);
            // The native trampoline, not the caller's delegate, is registered. The native library
            // therefore only ever holds the static, never-collected delegate.
            IntPtr ret = BnrApi.bnr_callback_register(cid, NativeResponseCallback, userdata, ref handler);
            // handler is logged after the call because the native side fills it in during
            // registration.
            Log.Info(Tag, "SubscribeResponse is invoked! -> " + handler);

            ErrorCode retval = (ErrorCode)ret.ToInt32();

            // The managed callback is stored only after native registration returns, whatever the
            // result. A response delivered in between is dropped by the null check in BnrCallback.
            RefResponseCallback = callback;

            return retval;
        }

        /// @brief Unsubscribes the response @n @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] handler Unique handler returned when callback is registered.
        /// @return 0  on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode UnsubscribeResponse(int handler)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "UnsubscribeResponse is invoked! -> " + handler);

            // Native deregistration happens before the managed reference is cleared, so responses
            // arriving in between are still forwarded.
            IntPtr ret = BnrApi.bnr_callback_deregister(handler);
            ErrorCode retval = (ErrorCode)ret.ToInt32();

            // This clears the shared reference no matter which handler is passed. Any later
            // response is then dropped by BnrCallback.
            RefResponseCallback = null;

            return retval;
        }

        /// @brief Subscribes the trigger @n @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] cid Application Id
        /// @param[in] callback Pointer to the callback function which will be invoked by CSAPI upon receiving trigger.
        /// @param[in] userdata User Id
        /// @param[out] handler Unique handler created when user/app registers a callback.
        /// @return 0  on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode SubscribeTrigger(string cid, TriggerCallback callback, IntPtr userdata, ref int handler)
        {
            Inspector.Check(PrivilegePlatform);
            // As with responses, the static trampoline is what the native side stores, which keeps
            // its function pointer valid for the process lifetime.
            IntPtr ret = BnrApi.bnr_trigger_callback_register(cid, NativeTriggerCallback,
                                                            userdata, ref handler);
            Log.Info(Tag, "SubscribeTrigger is invoked! -> " + handler);

            ErrorCode retval = (ErrorCode)ret.ToInt32();

            // Stored after native registration whatever the result. A trigger arriving before this
            // point is logged and dropped in BnrTriggerCallback.
            RefTriggerCallback = callback;

            return retval;
        }

        /// @brief Unsubscribes the trigger @n @n
        /// \n
        /// @privlevel public
        /// @privilege http://tizen.org/privilege/application.backup
        /// @privilege http://tizen.org/privilege/internal/default/platform
        /// @param[in] handler Unique handler returned when callback is registered.
        /// @return 0  on success, otherwise a negative error code.
        /// @retval #BNR_ERROR_SUCCESS Success
        /// @retval #BNR_ERROR_NOT_INITIALIZED Not initialized
        /// @retval #BNR_ERROR_INVALID_PARAMETER Invalid parameter
        /// @retval #BNR_ERROR_UNKNOWN Unknown
        public static ErrorCode UnsubscribeTrigger(int handler)
        {
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "UnsubscribeTrigger is invoked! -> " + handler);

            IntPtr ret = BnrApi.bnr_trigger_callback_deregister(handler);
            ErrorCode retval = (ErrorCode)ret.ToInt32();

            // This clears the single trigger reference no matter which handler is passed.
            RefTriggerCallback = null;

            return retval;
        }

        /// <summary>
        /// Collects the process security label and uid once, at construction, for later privilege
        /// queries.
        /// </summary>
        private class PrivilegeInspector
        {
            private string smackLabel;
            private string uid;
            private string clientSession;

            private const string Tag = "BNR_CS_INSPECTOR";

            private bool OnInitialized;

            public PrivilegeInspector()
            {
                // Reset before Initialize so the flag is false if Initialize throws partway
                // through.
                OnInitialized = false;
                Initialize();
            }

            public void Initialize()
            {
                // A failed Cynara initialization is only logged. Construction continues, and the
                // flag below is still set to true.
                if (Cynara.CynaraInitialize(false) != 0)
                {
                    Log.Error(Tag, "Failed to initialize cynara structre");
                }

                // The label is read in full from the process's own attribute file, including any
                // trailing characters the file holds.
                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled

                uid = Cynara.GetUid();
                clientSession = "";

                // This marks the end of Initialize. It does not depend on the Cynara result above.
                OnInitialized = true;

                Log.Info(Tag, "Consturtor Insepctor");
            }

            public void Release()
            {
                // The flag is cleared before CynaraFinish so it is already false if that call
                // throws.
                OnInitialized = false;
                Cynara.CynaraFinish();
            }

            public void Check (string privilegeUrl)
            {
                throw new PlatformNotSupportedException("NOT supported on emulator");
            }
        }
    }
}
