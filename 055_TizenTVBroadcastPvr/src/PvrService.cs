namespace Tizen.TV.Broadcast.Pvr
{
    /// <summary>
    /// Entry to the PVR service's APIs.
    /// </summary>
    public static class PvrService
    {
        /// <summary>
        /// The one RegisterAPI of the process; the first call checks the privilege.
        /// </summary>
        public static RegisterAPI GetRegisterAPIInstance()
        {
            return RegisterAPI.GetInstance();
        }
    }
}
