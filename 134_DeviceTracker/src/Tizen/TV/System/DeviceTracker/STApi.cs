using System;
using System.IO;
using Tizen;
using Tizen.TV.Security;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.DeviceTracker
{
	/// <summary>
	/// This class provides methods for system informatoin
	/// </summary>
	public class STApi
	{
		/// <summary>
		/// Constructor
		/// </summary>
		static STApi()
		{
			// The security label of the calling process is read from procfs and used as the Cynara
			// client label for the privilege check.
			string filename = "/proc/self/attr/current";
			string current_security_contextvalue;
			string pUid;
			// An empty session string is passed to the check, so no session is taken into account.
			string client = "";
			string privilege = "http://tizen.org/privilege/internal/default/platform";

			// The check runs once, in the static constructor, before any member of the class can
			// be used; a throw here surfaces to every caller as TypeInitializationException, and
			// the type stays unusable for the life of the process.
			if (Cynara.CynaraInitialize(false) != 0)
			{
				throw new Exception("Cynara Initialization Fail");
			}
			// The finally releases Cynara whether the read, the lookup or the check fails, so a
			// denied caller does not leave it initialized.
			try
			{
				try { current_security_contextvalue = File.ReadAllText(filename); }
				catch (IOException) { current_security_contextvalue = ""; } // a host without a security module has no label: the check runs unlabelled
				pUid = Cynara.GetUid();

				// Any result other than ALLOWED, including an error from Cynara itself, is treated
				// as a denial.
				if (Cynara.CynaraCheck(current_security_contextvalue, client, pUid, privilege) != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
				{
					throw new MethodAccessException(privilege);
				}
			}
			finally
			{
				Cynara.CynaraFinish();
			}
		}
		/// <summary>
		/// The class has only static members, so this finalizer does no work.
		/// </summary>
		~STApi()
		{
		}
		/// <summary>
		/// Send a command to let devicetrakerd start tracking specified stability issue.
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution
		/// </param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int StartCall(string id)
		{
			int result;

			try
			{
				// This overload always sends SCENARIO_TSI_TEST, which is 0.
				result = Interop.STAPIs.CS_ST_START_CALL(id, (int)SCType.SCENARIO_TSI_TEST);

				// A nonzero native result is logged and then returned unchanged; it is not turned
				// into an exception.
				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_START_CALL Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd start tracking specified stability issue.
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution
		/// </param>
		/// <param name="sctype">This can have SCENARIO_TSI_TEST and SCENARIO_NORMAL</param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int StartCall(string id, SCType sctype)
		{
			int result;
			try
			{
				// The enum is cast to its integer value without a range check, so an undefined
				// SCType value reaches the native side as is.
				result = Interop.STAPIs.CS_ST_START_CALL(id, (int)sctype);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_START_CALL Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd execute an action
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution.
		/// </param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int OperationCall(string id)
		{
			int result;

			try
			{
				// This overload always sends SCENARIO_TSI_TEST.
				result = Interop.STAPIs.CS_ST_OPERATION_CALL(id, (int)SCType.SCENARIO_TSI_TEST);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_OPERATION_CALL Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd execute an action
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution.
		/// </param>
		/// <param name="sctype">This can have SCENARIO_TSI_TEST and SCENARIO_NORMAL</param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int OperationCall(string id, SCType sctype)
		{
			int result;

			try
			{
				result = Interop.STAPIs.CS_ST_OPERATION_CALL(id, (int)sctype);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_OPERATION_CALL Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd execute an action
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution.
		/// </param>
		/// <param name="param">This should have 0 or Positive values.</param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int OperationCallInt(string id, int param)
		{
			int result;

			try
			{
				// A negative param is passed through without a check here; any validation is left
				// to the native side.
				result = Interop.STAPIs.CS_ST_OPERATION_CALL_INT(id, param, (int)SCType.SCENARIO_TSI_TEST);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_OPERATION_CALL_INT Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd execute an action
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution.
		/// </param>
		/// <param name="param">This should have 0 or Positive values.</param>
		/// <param name="sctype">This can have SCENARIO_TSI_TEST and SCENARIO_NORMAL</param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int OperationCallInt(string id, int param, SCType sctype)
		{
			int result;

			try
			{
				result = Interop.STAPIs.CS_ST_OPERATION_CALL_INT(id, param, (int)sctype);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_OPERATION_CALL_INT Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd execute an action
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution.
		/// </param>
		/// <param name="param">
		/// It has target url string for network connection access. This parameter can be passed
		/// as NULL if id is net_connect
		/// </param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int OperationCallString(string id, string param)
		{
			int result;

			try
			{
				// A null param is marshalled as a null pointer.
				result = Interop.STAPIs.CS_ST_OPERATION_CALL_STRING(id, param, (int)SCType.SCENARIO_TSI_TEST);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_OPERATION_CALL_STRING Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Send a command to let devicetrakerd execute an action
		/// </summary>
		/// <param name="id">
		/// This can be used to verify that the API is called in a proper sequence because
		/// a client needs to call this API before other API execution.
		/// </param>
		/// <param name="param">
		/// It has target url string for network connection access. This parameter can be passed
		/// as NULL if id is net_connect
		/// </param>
		/// <param name="sctype">This can have SCENARIO_TSI_TEST and SCENARIO_NORMAL</param>
		/// <returns>
		/// 0 - Success </br>
		/// 1 - InvalidInputParameter </br>
		/// 2 - NotSupported
		/// </returns>
		public static int OperationCallString(string id, string param, SCType sctype)
		{
			int result;

			try
			{
				result = Interop.STAPIs.CS_ST_OPERATION_CALL_STRING(id, param, (int)sctype);

				if (result != 0)
				{
					Log.Info(STApiUtil.LogTag, "CS_ST_OPERATION_CALL_STRING Failed : " + result);
				}
				return result;
			}
			catch (DllNotFoundException e)
			{
				Log.Info(STApiUtil.LogTag, "Exception caught : " + e.Message);
				throw new NotImplementedException();
			}
		}
	} /* public class STApi */

	/// <summary>
	/// A class that provides utility methods
	/// </summary>
	public class STApiUtil
	{
		public STApiUtil()
		{
		}
		/// <summary>
		/// This field is public and not readonly, so a change by any caller alters the tag used for
		/// every later log line.
		/// </summary>
		public static string LogTag = "csapi-tv-system-devicetracker";
	} /* public class STApiUtil */
} /* namespace Tizen.TV.System.DeviceTracker */
