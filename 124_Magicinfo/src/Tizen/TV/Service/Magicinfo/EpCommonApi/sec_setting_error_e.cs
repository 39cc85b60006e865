namespace Tizen.TV.Service.Magicinfo.EpCommonApi
{
    /// <summary>
    /// Result codes of the native player-setting calls; 0 is success.
    /// </summary>
    public enum sec_setting_error_e
    {
        SEC_SETTING_ERROR_NONE = 0
    }
}
