/*
 * Formats channel major and minor numbers into display strings for the current TV mode.
 * CheckValidMinor decides whether a minor is shown, and GetServiceMode reads the DTV service mode.
 * GetChannelNumber pads majors by digit count or country, while GetValidMajor turns a padded
 * string back into a major number.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using TVServiceTypes = Tizen.TV.Broadcast.TVService.Types;
using TVServiceAPIs = Tizen.TV.Broadcast.TVService.API.Interface;
using Tvservice = Tizen.TV.Broadcast.TVService;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
	class ChannelNumber
	{
		/// <summary>
		/// The value is cut to short first; anything below 0 or from 1000 up is rejected in every
		/// mode. STB and TVPlus then need a positive minor. RF accepts it unless the DTV type is 1,
		/// the minor is 0 with type 2, or the channel type is Sat or Ipth.
		/// </summary>
		static bool CheckValidMinor(int chminor)
		{
			short minor = (short)chminor;
			/* STB only for virtual minor case */
			if (minor < 0 || minor >= 1000) {
				CommLogger.Error ($"minor {minor} is invalid number!!");
				return false;
			}

			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB || TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) {
				if (minor <= 0) {
					return false;
				}
				return true;
			} else if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF) {
				int r = EnviromentCheck.GetDtvType();
				if ((minor >= 0) && r != 1) {
					if (minor == 0 && r == 2) {
						return false;
					}
					if (TvSourceMgr.channelType == TVServiceTypes.ChannelType.Sat || TvSourceMgr.channelType == TVServiceTypes.ChannelType.Ipth) {
						return false;
					}
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reverses the padding in GetChannelNumber: "05" gives 5 only in the listed countries, and
		/// "0123" gives 1123 in service mode 3. Anything else is parsed directly, so non-numeric
		/// text throws FormatException.
		/// </summary>
		public static int GetValidMajor(string major)
		{
			if (major == null) {
				CommLogger.Error ("major is null, please check!");
				return -1;
			}

			if (major.StartsWith ("0") && major.Length == 2) {
				int countryID = EnviromentCheck.GetCountryId ();
				if (countryID == 69 || countryID == 73 ||
					countryID == 74 || countryID == 80) {
					return Convert.ToInt32 (major, System.Globalization.CultureInfo.InvariantCulture);
				} else {
					return -1;
				}
			} else if (major.StartsWith ("0") && major.Length == 4) {
				int tempchno;
				if (GetServiceMode () == 3) {
					tempchno = Convert.ToInt32 (major, System.Globalization.CultureInfo.InvariantCulture) + 1000;
					return tempchno;
				} else {
					return -1;
				}
			} else {
				return Convert.ToInt32 (major, System.Globalization.CultureInfo.InvariantCulture);
			}
		
		}

		/// <summary>
		/// Returns 3 when ResourceDef.TestFreeSAT is set and -1 for non-DTV sources; otherwise
		/// returns the service mode read from a navigation handle that is disposed after use.
		/// </summary>
		public static int GetServiceMode()
		{
			if (ResourceDef.TestFreeSAT)
				return 3;

			int serviceMode = -1;
			if (TvSourceMgr.CurrentSource == TVServiceTypes.Source.DTV) {
				TVServiceTypes.TvMode tvSvcMode = new TVServiceTypes.TvMode ();
				using (TVServiceAPIs.IServiceNavigation naviHandle = Tvservice.TVServiceAPI.Instance ().CreateServiceNavigation ()) {
					naviHandle?.GetTvMode (tvSvcMode);
					serviceMode = (int)tvSvcMode.serviceMode;
				}
			}

			return serviceMode;
		}

		/// <summary>
		/// Plain form without padding: 5 and 1 give "5-1", while 5 and -1 give "5".
		/// </summary>
		public static string GetChannelNumber(int major, int minor)
		{
			string strChNumber = "";
			if (CheckValidMinor ((short)minor)) {
				strChNumber = major.ToString () + "-" + minor.ToString();
			} else {
				strChNumber = major.ToString ();
			}
			return strChNumber;
		}

		/// <summary>
		/// outMajorStr receives the major part as displayed. Modes other than STB, TVPlus and RF
		/// return an empty string.
		/// </summary>
		public static string GetChannelNumber (int major, int minor, out string outMajorStr, int serviceMode = 0)
		{
			int digits = 0;
			bool usedPoint = false;
			string strChNumber = "";

			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB || TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) {
				if (CheckValidMinor((short)minor)) {
					outMajorStr = major.ToString();
					strChNumber = outMajorStr + "-" + minor.ToString ();
					CommLogger.Error ("----------->>> " + strChNumber);
					return strChNumber;
				} else {
					strChNumber = major.ToString ();
					outMajorStr = strChNumber;
					CommLogger.Error ("----------->>> " + strChNumber);
					return strChNumber;
				}
			}

			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF) {
				if (CheckValidMinor ((short)minor)) {
					usedPoint = true;
					// A digit count of 0 means unset: it defaults to 1, or 2 for the listed
					// countries, so major 5 with minor 1 becomes "05-1" there.
					digits = CheckApi.GetChannelDigitCount ();
					if (digits == 0) {
						digits = 1;
						int countryID = EnviromentCheck.GetCountryId ();
						if (countryID == 69 || countryID == 73 ||
							countryID == 74 || countryID == 80) {
							digits = 2;
						}
					}
				} else {
					usedPoint = false;
					CommLogger.Error ($"->>>>> {serviceMode}, {major}");
					// In service mode 3, majors from 1100 to 1999 are stored with 1000 added; e.g.
					// 1123 is shown as "0123", which GetValidMajor maps back.
					if (serviceMode != -1 && serviceMode == 3 &&
						(major >= 1100 && major <= 1999)){
						digits = 4;
						major -= 1000;
					} else {
						digits = 0;
					}
				}
				// Digit counts other than 2 and 4 print the major unpadded.
				if (digits == 4) {
					strChNumber = String.Format("{0:0000}", major);
				} else if (digits == 2) {
					strChNumber = String.Format ("{0:00}", major);
				} else {
					strChNumber = major.ToString ();
				}
			}
			if (usedPoint) {
				outMajorStr = strChNumber;
				strChNumber = strChNumber + "-" + minor.ToString ();
				CommLogger.Error ("----------->>> " + strChNumber);
				return strChNumber;
			} else {
				CommLogger.Error ("----------->>> " + strChNumber);
				outMajorStr = strChNumber;
				return strChNumber;
			}
		}
	}
}
