using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Config = Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Setting
{

	/**
	 * @brief ResourceMessage
	 */
	public sealed class ResourceMessage
	{
		/**
		 * @brief TextType
		 */
		public enum TextType
		{
			/**
			 * @brief 기능을 지원하지 않습니다/사용할 수 없습니다.
			 */
			FunctionNotAvailable,
			// The name the Setting package (006) gives this message (a disabled menu's toast).
			UNAVAILABLE_WHEN_BROADCASTING_PLAYBACK = FunctionNotAvailable,
		}

		/**
		 * @brief Get method
		 * @return string
		 * @param type의 설정 Text
		 */
		public static string Text(TextType type)
		{
			// Only FunctionNotAvailable is mapped. Any other value is logged and returns an empty
			// string, not null.
			switch (type)
			{
				case TextType.FunctionNotAvailable:
					return ResourceSettingHelper.Text("COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE");

				default:
					FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
					break;
			}
			return "";
		}

		/**
		 * @brief Get method
		 * @return string
		 * @param combineTextId 제품명을 넣을 Text ID, subText 추가 Text
		 */
		public static string CombineProductText(string combineTextId, string subText = null)
		{
			// The generic TV name is the fallback. It is replaced only if reading the
			// device-specific string ID and looking it up both succeed.
			string product = ResourceSettingHelper.Text("REP.DEVICE.TV");
			try
			{
				// Reading the feature key can throw on devices that do not define it. The
				// exception is logged and the generic name is kept.
				string custom = Config.system_info.GetCustomString("com.quavilor/featureconf/product.device_sid");
				product = ResourceSettingHelper.Text(custom);
			}
			catch (System.Exception ex)
			{
				FSLogger.Error(ex);
			}

			// The resource text must use {0} for the product name and, when subText is given, {1}
			// for it. A placeholder beyond the supplied arguments makes string.Format throw
			// FormatException.
			if (string.IsNullOrEmpty(subText))
			{
				return string.Format(ResourceSettingHelper.Text(combineTextId), product);
			}
			else
			{
				return string.Format(ResourceSettingHelper.Text(combineTextId), product, subText);
			}
		}

		/// <summary>
		/// The flag is cached after the first successful read. A failed read leaves it null, so the
		/// next access tries again.
		/// </summary>
		private static bool? isSmartMonitor;
		/**
		 * @brief IsSmartMonitor
		 * @return bool: wall smart monitor 여부
		 */
		public static bool IsSmartMonitor
		{
			get
			{
				try
				{
					if (isSmartMonitor == null)
					{
						isSmartMonitor = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.smart_monitor_feature_support");
					}
					// Logged at error level, probably so the value appears in release logs. This
					// happens on every access, not only on the first read.
					FSLogger.ErrorC("isSmartMonitor: %s1", isSmartMonitor.GetValueOrDefault() ? "T" : "F");
					return (bool)isSmartMonitor;
				}
				catch (System.Exception ex)
				{
					FSLogger.Error(ex);
				}
				return false;
			}
		}

		/// <summary>
		/// The wall version is cached the same way as IsSmartMonitor. The value -1 is returned only
		/// when reading it throws, and it is never stored in the cache.
		/// </summary>
		private static int? wallVersion;
		/**
		 * @brief WallVersion
		 * @return int: wall version, 읽지 못하면 -1
		 */
		public static int WallVersion
		{
			get
			{
				try
				{
					if (wallVersion == null)
					{
						wallVersion = Config.system_info.GetCustomInt("com.quavilor/featureconf/the_wall_version");
					}
					FSLogger.ErrorC("wallVersion: %d1", wallVersion ?? -1);
					return (int)wallVersion;
				}
				catch (System.Exception ex)
				{
					FSLogger.Error(ex);
				}
				return -1;
			}
		}
	}
}
