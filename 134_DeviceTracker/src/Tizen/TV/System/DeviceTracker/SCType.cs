namespace Tizen.TV.System.DeviceTracker
{
	/// <summary>
	/// SCType enumeration.
	/// </summary>
	public enum SCType
	{
		/// <summary>
		/// The native side receives these values as ints, so the numbering must match the native
		/// definition: TSI test is 0 and normal is 1.
		/// </summary>
		SCENARIO_TSI_TEST = 0,  /**< type TSI (Tizen Stability Issue) Test */
		SCENARIO_NORMAL   /**< type Normal */
	}
}
