/*
 * Builds the game mode tile for the setting layer. It holds one GameModeSettingMenuItem and
 * produces its UI JSON from the UI type, a dim flag and, for the setting type, the live game mode
 * boost state. The dim flag is the inverse of the enable value given to the constructor or
 * UpdateEnable, and it reaches UIJson at the next Update.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class GameModeElement : SettingAcceleratorElementBase
    {
        ResourceGameMode.UIType uiType;
        bool flagDim = false;

        public GameModeElement(Tizen.TV.Service.CoBA.Core.Component parent, ResourceGameMode.UIType type, bool enable)
            : base(parent)
        {
            Menu = new List<MenuItem>();

            Menu.Add(new GameModeSettingMenuItem(this, enable));

            uiType = type;
            flagDim = !enable;
        }

        public override void Update()
        {
            // UIJson is rebuilt on every Update, so the boost and dim state are read fresh each
            // time.
            UIJson = UIData();

            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            UpdateMenu(enable);
            flagDim = !enable;
        }

        string UIData()
        {
            switch (uiType)
            {
                case ResourceGameMode.UIType.SETTING:
                    return ResourceGameMode.Data(uiType, flagDim, FlagGameModeBoost());
                case ResourceGameMode.UIType.INFO:
                // INFO and any unlisted type never query the boost state and pass false.
                default:
                    return ResourceGameMode.Data(uiType, flagDim, false);
            }
        }

        /// <summary>
        /// Game Mode Boost flag.
        /// </summary>
        bool FlagGameModeBoost()
        {
            // Returns true only when the AVOC boost read succeeds and reports on; a failed read or
            // an exception gives false.
            using (new CheckDeadlock("FlagGameModeBoost"))
            {
                try
                {
                    /// get AVOC Game Mode Boost
                    if (Tizen.TV.System.Avoc.Avocd.AvocGetGameBoost(out LibavocEnum.AvocSettingOnOffe gameModeBoost) == LibavocEnum.AvocErrore.AVOC_ERROR_NONE)
                    {
                        FSLogger.DebugC($"AvocGetGameBoost: {FSLogger.GetEnumName(gameModeBoost)}");
                        return (gameModeBoost == LibavocEnum.AvocSettingOnOffe.AVOC_ON) ? true : false;
                    }
                    else
                    {
                        FSLogger.ErrorC("AvocGetGameBoost is failed");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return false;
            }
        }
    }
}
