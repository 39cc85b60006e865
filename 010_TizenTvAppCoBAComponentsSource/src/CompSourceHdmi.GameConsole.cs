/*
 * Decides whether an HDMI source is a game console by matching its detected device name against a
 * fixed list. When it is one, builds the one additional-section component ID that the nested item
 * cache returns for the game-console layer. GetGameConsoleItems reaches the check through the
 * owning component.
 */
using System.Collections.Generic;
using System.Linq;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public partial class CompSourceHdmi : CompSourceBase
    {
        /// <summary>
        /// Matching uses exact, case-sensitive equality, which is why both spellings of the Switch
        /// appear.
        /// </summary>
        private static readonly List<string> GameConsoleSourceList = new List<string>()
        {
            "XBOX",
            "XBOX One",
            "XBOX 360",
            "PlayStation",
            "PlayStation 4",
            "PlayStation 3",
            "NintendoSwitch",
            "Nintendo Switch"
        };

        protected override bool IsGameConsole()
        {
            var isGameConsole = GameConsoleSourceList.Any(item => SourceInfo.DetectedName == item);
            FSLogger.Info($"Is [{SourceInfo.DetectedName}] GameConsole? => [{FSLogger.Boolean2String(isGameConsole)}]");

            return isGameConsole;
        }
    }

    public partial class CompSourceHdmi : CompSourceBase
    {
        private partial class CompSourceHdmiList : ComponentCache
        {
            private void GetGameConsoleItems(out List<string> gameConsoleItems)
            {
                // When the source is not a console the list stays empty rather than null, so the
                // caller can still convert it to an array.
                gameConsoleItems = new List<string>();

                if (hdmiComponent.IsGameConsole())
                {
                    // The instance part joins the detected name and the SourceType name with a
                    // slash.
                    var gameConsoleComp = ComponentID($"{PREFIX_ADDITIONAL_SECTION}s/ads", $"{hdmiComponent.SourceInfo.DetectedName}/{hdmiComponent.SourceInfo.SourceType.ToString()}");
                    FSLogger.Info($"GameConsole Component : [{gameConsoleComp}|{hdmiComponent.ID}]");
                    gameConsoleItems.Add(gameConsoleComp);
                }
                else
                {
                    FSLogger.Error($"[{hdmiComponent.ID}] is not a GameConsole Component!");
                }
            }
        }
    }
}
