using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast.TVPlus
{
	/// <summary>
	/// Values are sent to the service as codes and are not contiguous, so new sizes need their
	/// exact code.
	/// </summary>
	public enum ChannelLogoSize
	{
		Size166x60 = (10),	/* Size of channel logo - 166 x 60 */
		Size111x40 = (11),	/* Size of channel logo - 111 x 40 */
		Size140x140 = (12),	/* Size of channel logo - 140 x 140 */
		Size94x94 = (13),	/* Size of channel logo - 94 x 94 */
		Size124x124 = (14),	/* Size of channel logo - 124 x 124 */
		Size82x82 = (15),	/* Size of channel logo - 82 x 82 */
		Size180x180 = (21),	/* Size of channel logo - 180 x 180 */
		Size120x120 = (22),	/* Size of channel logo - 120 x 120 */
		Size140x180 = (23),	/* Size of channel logo - 140 x 180 */
		Size94x120 = (24),	/* Size of channel logo - 94 x 120 */
		Size332x120 = (35),	/* Size of channel logo - 332 x 120 */
		Size200x72 = (36),	/* Size of channel logo - 200 x 72 */
		Size100x100 = (39),	/* Size of channel logo - 100 x 100 */
		Size168x168 = (41),	/* Size of channel logo - 168 x 168 */
		// The name VRView (142) uses for the largest logo.
		BiggestResolution = Size332x120,
	};

	/// <summary>
	/// Free streaming-channel operations; bool results mean either the call failed or the service
	/// answered false.
	/// </summary>
	public interface ITVPlus
	{
		bool GetChannelLogo(ulong serviceId, ChannelLogoSize logoSize, out string channelLogoPath);
		bool SetMyTvplus(bool condition);
		bool GetTvplusPreviewData(out string outData);
		bool SetDeepLink(string deepLinkInfo);
		bool SetTVPlusOnOff(bool onoff);
		bool GetServiceIdFromOnTVProviderAndService(string onTvProviderId, string onTvServiceId, out ulong serviceId);
		bool LaunchTVPlusHomeScreen();
		bool IsTVPlusLaunched();
		/// <summary>
		/// Takes no rating, unlike CheckRatingLockStatus, which checks one given rating.
		/// </summary>
		bool CheckTVPlusRatingLock();
		bool GetFreesiaVersion(out string freesiaVersion);
		bool CheckRatingLockStatus(string targetRating);
	}
}
