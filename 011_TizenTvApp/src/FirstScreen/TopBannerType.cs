/*
 * Banner kinds numbered 1 to 4, from Setup to Default.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
	public enum TopBannerType
	{
		Setup = 1,
		ADLayer,
		Promotion,
		Default = 4,
	}
}
