/*
 * Gathers the key codes as const uint values; because they are constants, each value is copied
 * into its callers at compile time, so changing one requires rebuilding the code that uses it.
 */
namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// Key codes of the TV's keys, as a <see cref="VirtualKey"/> sends them and key events carry
    /// them: X key codes (Linux input code + 8); TV keys without a Linux input code are numbered
    /// from 600 up.
    /// </summary>
    public static class KeyCode
    {
        /// <summary>
        /// The digit keys run consecutively from 10 for Key1 to 18 for Key9, and Key0 comes after
        /// them at 19. Code that subtracts Key1 to get a digit must therefore treat Key0
        /// separately: Key5 − Key1 = 14 − 10 = 4, one less than the digit.
        /// </summary>
        public const uint Key1 = 10;
        public const uint Key2 = 11;
        public const uint Key3 = 12;
        public const uint Key4 = 13;
        public const uint Key5 = 14;
        public const uint Key6 = 15;
        public const uint Key7 = 16;
        public const uint Key8 = 17;
        public const uint Key9 = 18;
        public const uint Key0 = 19;
        public const uint KeyMinus = 20;
        /// <summary>
        /// Under the + 8 rule in the summary, KeyOK at 36 corresponds to input code 28.
        /// </summary>
        public const uint KeyOK = 36;
        public const uint KeyUp = 111;
        public const uint KeyLeft = 113;
        public const uint KeyRight = 114;
        public const uint KeyDown = 116;
        public const uint KeyMute = 121;
        public const uint KeyVolumeDown = 122;
        public const uint KeyVolumeUp = 123;
        public const uint KeyPower = 124;
        public const uint KeyMenu = 147;
        public const uint KeyReturn = 166;
        public const uint KeyAudioNext = 171;
        public const uint KeyStop = 174;
        public const uint KeyRecord = 175;
        public const uint KeyRewind = 176;
        public const uint KeyHome = 180;
        public const uint KeyExit = 182;
        public const uint KeyAudioPlay = 208;
        public const uint KeyAudioPause = 209;
        public const uint KeyInfo = 366;
        public const uint KeyRed = 406;
        public const uint KeyGreen = 407;
        public const uint KeyYellow = 408;
        public const uint KeyBlue = 409;
        public const uint KeyChannelUp = 410;
        public const uint KeyChannelDown = 411;
        public const uint KeyPreviousChannel = 413;
        public const uint KeyNextChapter = 415;
        public const uint KeyPreviousChapter = 420;
        /// <summary>
        /// From here on the codes are assigned in sequence from 600 to 615 with no gaps, so the
        /// next free code above them is 616.
        /// </summary>
        public const uint KeySource = 600;
        public const uint KeyTools = 601;
        public const uint KeyMore = 602;
        public const uint KeyTTXMIX = 603;
        public const uint KeyAntena = 604;
        public const uint KeySoundMode = 605;
        public const uint KeyColor = 606;
        public const uint KeyPlayBack = 607;
        public const uint KeyMBROption = 608;
        public const uint KeyMBRBDDVDPower = 609;
        /// <summary>
        /// The six panel keys occupy 610 to 615, so a range test from 610 to 615 selects exactly
        /// these constants.
        /// </summary>
        public const uint KeyPanelUp = 610;
        public const uint KeyPanelDown = 611;
        public const uint KeyPanelPlus = 612;
        public const uint KeyPanelMinus = 613;
        public const uint KeyPanelEnter = 614;
        public const uint KeyPanelExit = 615;
    }
}
