namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Type about feedback pattern.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum FeedbackPattern
    {
        /// <summary>
        /// None feedback.
        /// </summary>
        None = -1,
        /// <summary>
        /// TAP feedback.
        /// </summary>
        TAP = 0,
        /// <summary>
        /// SIP feedback.
        /// </summary>
        SIP = 1,
        /// <summary>
        /// Key0 feedback.
        /// </summary>
        Key0 = 6,
        /// <summary>
        /// Key1 feedback.
        /// </summary>
        Key1 = 7,
        /// <summary>
        /// Key2 feedback.
        /// </summary>
        Key2 = 8,
        /// <summary>
        /// Key3 feedback.
        /// </summary>
        Key3 = 9,
        /// <summary>
        /// Key4 feedback.
        /// </summary>
        Key4 = 10,
        /// <summary>
        /// Key5 feedback.
        /// </summary>
        Key5 = 11,
        /// <summary>
        /// Key6 feedback.
        /// </summary>
        Key6 = 12,
        /// <summary>
        /// Key7 feedback.
        /// </summary>
        Key7 = 13,
        /// <summary>
        /// Key8 feedback.
        /// </summary>
        Key8 = 14,
        /// <summary>
        /// Key9 feedback.
        /// </summary>
        Key9 = 15,
        /// <summary>
        /// KeyStar feedback.
        /// </summary>
        KeyStar = 16,
        /// <summary>
        /// KeySharp feedback.
        /// </summary>
        KeySharp = 17,
        /// <summary>
        /// KeyBack feedback.
        /// </summary>
        KeyBack = 18,
        /// <summary>
        /// Hold feedback.
        /// </summary>
        Hold = 19,
        /// <summary>
        /// HWTap feedback.
        /// </summary>
        HWTap = 21,
        /// <summary>
        /// HWHold feedback.
        /// </summary>
        HWHold = 22,
        /// <summary>
        /// Message feedback.
        /// </summary>
        Message = 23,
        /// <summary>
        /// Email feedback.
        /// </summary>
        Email = 25,
        /// <summary>
        /// Wakeup feedback.
        /// </summary>
        Wakeup = 27,
        /// <summary>
        /// Schedule feedback.
        /// </summary>
        Schedule = 29,
        /// <summary>
        /// Timer feedback.
        /// </summary>
        Timer = 31,
        /// <summary>
        /// General feedback.
        /// </summary>
        General = 33,
        /// <summary>
        /// Powe rOn feedback.
        /// </summary>
        PowerOn = 36,
        /// <summary>
        /// PowerOff feedback.
        /// </summary>
        PowerOff = 37,
        /// <summary>
        /// Charger Conn feedback.
        /// </summary>
        ChargerConn = 38,
        /// <summary>
        /// Charging Error feedback.
        /// </summary>
        ChargingError = 40,
        /// <summary>
        /// Full feedback.
        /// </summary>
        FullCharged = 42,
        /// <summary>
        /// Lowbatt feedback.
        /// </summary>
        LowBatt = 44,
        /// <summary>
        /// Lock feedback.
        /// </summary>
        Lock = 46,
        /// <summary>
        /// Unlock feedback.
        /// </summary>
        Unlock = 47,
        /// <summary>
        /// Vibration On feedback.
        /// </summary>
        VibrationOn = 55,
        /// <summary>
        /// Silent off feedback.
        /// </summary>
        SilentOff = 56,
        /// <summary>
        /// Bluetooth connected  feedback.
        /// </summary>
        BTConnected = 57,
        /// <summary>
        /// Bluetooth disconnected feedback.
        /// </summary>
        BTDisconnected = 58,
        /// <summary>
        /// List Reorder feedback.
        /// </summary>
        ListReorder = 62,
        /// <summary>
        /// List Slider feedback.
        /// </summary>
        ListSlider = 63,
        /// <summary>
        /// Volume Key feedback.
        /// </summary>
        VolumeKey = 64,
        /// <summary>
        /// Move Navigation feedback.
        /// </summary>
        MoveNavigation = 65,
        /// <summary>
        /// Move Panel feedback.
        /// </summary>
        MovePanel = 66,
        /// <summary>
        /// Move Back feedback.
        /// </summary>
        MoveBack = 67,
        /// <summary>
        /// Move Nokey feedback.
        /// </summary>
        MoveNokey = 68,
        /// <summary>
        /// Select feedback.
        /// </summary>
        Select = 69,
        /// <summary>
        /// Cancel feedback.
        /// </summary>
        Cancel = 70,
        /// <summary>
        /// Popup feedback.
        /// </summary>
        Popup = 71,
        /// <summary>
        /// Warning feedback.
        /// </summary>
        Warning = 72,
        /// <summary>
        /// Initial Entry feedback.
        /// </summary>
        InitialEntry = 73,
        /// <summary>
        /// Voice Response feedback.
        /// </summary>
        VoiceResponse = 74,
        /// <summary>
        /// Osk Backspace feedback.
        /// </summary>
        OskBackspace = 75,
        /// <summary>
        /// Osk Enter feedback.
        /// </summary>
        OskEnter = 76,
        /// <summary>
        /// Osk Keypad feedback.
        /// </summary>
        OskKeypad = 77,
        /// <summary>
        /// Osk Space feedback.
        /// </summary>
        OskSpace = 78,
        /// <summary>
        /// SIP opens feedback.
        /// </summary>
        SIPop = 79,
        /// <summary>
        /// SIP Move feedback.
        /// </summary>
        SIMove = 80,
        /// <summary>
        /// SIVoiceSuccess feedback.
        /// </summary>
        SIVoiceSuccess = 81,
        /// <summary>
        /// Sports Mode On feedback.
        /// </summary>
        SportsModeOn = 82,
        /// <summary>
        /// Sports Mode Off feedback.
        /// </summary>
        SportsModeOff = 83,
        /// <summary>
        /// Booting start feedback.
        /// </summary>
        BOOTING = 85,
        /// <summary>
        /// SIVpoceFailure feedback.
        /// </summary>
        SIVpoceFailure = 86,
        /// <summary>
        /// OOBE start feedback.
        /// </summary>
        OOBE = 87,
        /// <summary>
        /// Tutorial feedback.
        /// </summary>
        Tutorial = 88,
        /// <summary>
        /// To close home feedback.
        /// </summary>
        Home_Close = 89,
        /// <summary>
        /// To open home feedback.
        /// </summary>
        Home_Open = 90,
        /// <summary>
        /// BackSpace in correct sentense feedback.
        /// </summary>
        IME_BackSpace = 91,
        /// <summary>
        /// Select in correct sentense feedback.
        /// </summary>
        IME_Select,
        /// <summary>
        /// SIVoiceReward feedback.
        /// </summary>
        SIVoiceReward = 93,
        /// <summary>
        /// Normal notification feedback.
        /// </summary>
        Normal_Noti = 94,
        /// <summary>
        /// Pen color feedback.
        /// </summary>
        PenColor = 95,
        /// <summary>
        /// Capture feedback.
        /// </summary>
        Capture = 96,
        /// <summary>
        /// Tag feedback.
        /// </summary>
        Tag = 97,
        /// <summary>
        /// Portland power on feedback.
        /// </summary>
        PortlandPowerOn = 98,
        /// <summary>
        /// Portland select feedback.
        /// </summary>
        PortlandSelect = 99,
        /// <summary>
        /// Portland initial feedback.
        /// </summary>
        PortlandInitial = 100,
        /// <summary>
        /// Portland slide feedback.
        /// </summary>
        PortlandSlide = 101,
        /// <summary>
        /// Portland rotate feedback.
        /// </summary>
        PortlandRotate = 102,
        /// <summary>
        /// Portland rotate fail feedback.
        /// </summary>
        PortlandRotateFail = 103,
        /// <summary>
        /// Home category changed feedback.
        /// </summary>
        HomeCategoryChanged = 104,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        Notification = General,
    }
}
