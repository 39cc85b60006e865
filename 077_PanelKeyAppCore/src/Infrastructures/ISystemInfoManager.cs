/*
 * Gives view models one interface for device-type checks, key injection, app launching, screen
 * state and source switching. OneWayMenuViewModel calls PrepareSourceData, then
 * CanSwitchToNextSource, before it calls SwitchToNextSource. It pairs SendKeyPress with
 * SendKeyRelease for held keys.
 */
using PanelKeyApp.Core.Shared;

namespace PanelKeyApp.Core.Infrastructures
{
    public interface ISystemInfoManager
    {
        bool IsFiveWay();
        bool IsPanelKeyLocked();
        bool IsSignage();
        bool IsFlip();
        bool IsSero();
        bool IsSmartMonitor();
        bool IsNonSmartMonitor();
        bool IsTVPlusAvailable();

        void PrepareSourceData();
        bool CanSwitchToNextSource();
        void SwitchToNextSource();

        void SendKey(PanelKeyId keyId);
        void SendKeyPress(PanelKeyId keyId);
        void SendKeyRelease(PanelKeyId keyId);

        void QuitApp();

        bool CanChangeChannel();
        bool IsGameScreenMonitor();

        ScreenRotationDegree GetScreenRotationDegree();

        void LaunchHomeApp();

        void LaunchSettingApp();

        bool LaunchGameSettingApp();

        void LaunchSourceApp();

        void LaunchEyeSaverModeApp();

        bool IsWindowPortrait();

        bool IsOsdDisplaying();

        /// <summary>
        /// Like LaunchGameSettingApp, this returns a bool, unlike the void launch methods.
        /// </summary>
        bool UnlockPanelKey();
    }
}
