/*
 * Numeric codes for the kinds of top banner, starting at one.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public enum TopBannerType { Setup = 1, ADLayer = 2, Promotion = 3, Default = 4 };
}
