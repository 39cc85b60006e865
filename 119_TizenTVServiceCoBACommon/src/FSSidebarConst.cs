namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Values the home sidebar compares: how the first screen's menu is shown (the CSFS mode key).
    /// </summary>
    public static class FSSidebarConst
    {
        public enum EMenuType
        {
            Hidden = 0,
        }
    }
}
