namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Group interface
    /// </summary>
    public interface IGroup : IBase
    {
        /// <summary>
        /// enumerator of device list 
        /// </summary>
        /// <param name="option"></param> Sort option
        /// <param name="filterType"></param> You can get connected device list using this sort option
        /// <returns></returns> Device list
        System.Collections.Generic.IEnumerable<IDevice> Devices(OrderingOption option, string filterType = "no filtering");

        /// <summary>
        /// Is this default group
        /// </summary>
        /// <returns></returns>
        bool IsDefaultGroup { get; }
    }
}
