/*
 * Reads a tile's UI extension JSON into a BackgroundExtension, stores its menu color chip in the
 * shared VPGUIConfig.MENU_COLORCHIP setting, and logs the resolved background values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

using static Tizen.TV.Service.CoBA.Common.LogTagName;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// BackgroundUtil
    /// </summary>
    internal class BackgroundUtil
    {
        /// <summary>
        /// GetBackgroundResource
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="extension"></param>
        internal static void GetBackgroundResource(Tile tile, out BackgroundView.BackgroundExtension extension)
        {
            // extension stays null when the tile, its current element or its UI extension is
            // missing, and MENU_COLORCHIP then keeps its previous value.
            extension = null;
            if (tile?.CurrentElement?.UiExtension != null)
            {
                // Json.NET maps JSON keys onto the snake_case property names; keys that are absent
                // keep their empty-string defaults.
                extension = tile.CurrentElement.UiExtension.ToObject<BackgroundView.BackgroundExtension>();

                if (!string.IsNullOrEmpty(extension?.menu_colorchip))
                {
                    VPGUIConfig.MENU_COLORCHIP = extension.menu_colorchip;
                }
                else
                {
                    // An empty or missing menu_colorchip resets the shared setting to this default
                    // instead of keeping the previous tile's value.
                    VPGUIConfig.MENU_COLORCHIP = "CC_BG4100";
                }
            }

            CoBA.Common.FSLogger.InfoC("lighting : %s1 / lightingPortrait : %s2 / bgColorChip : %s3", extension?.lighting_url, extension?.lighting_url_portrait, extension?.bg_colorchip, D_CHANGECONTEXT, D_PROCESSINFO, D_REASONCODE);
            CoBA.Common.FSLogger.InfoC("bottomBgColorChip :%s1 / menuColorChip :%s2 / bgGradient:%s3", extension?.bg_bottom_colorchip, VPGUIConfig.MENU_COLORCHIP, extension?.bg_gradient_url, D_CHANGECONTEXT, D_PROCESSINFO, D_REASONCODE);
            CoBA.Common.FSLogger.InfoC("bg_bottom_resource :%s1", extension?.bg_bottom_resource, D_CHANGECONTEXT, D_PROCESSINFO, D_REASONCODE);
        }
    }
}
