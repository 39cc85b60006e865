namespace Tizen.TV.Service.Ambient.Util
{
	public static class ScreenManager
	{
		/// <summary>
		/// Sets the lux limit.
		/// </summary>
		/// <returns>The lux limit.</returns>
		/// <param name="value">Value.</param>
		public static int SetLuxLimit(int value)
		{
			// Returns the platform result code unchanged.
			int ret = Tizen.TV.System.Screen.ScreenAPI.ScreenManagerSetLuxLimit(value);
			Log.Error(DEFINE.COMMON.LOG_TAG, "value : " + value + " ret : " + ret);
			return ret;
		}
	}
}
