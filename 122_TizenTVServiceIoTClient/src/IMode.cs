namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Mode interface class 
    /// Each models support bundle actuation like security mode/night mode etc.
    /// </summary>
    public interface IMode : IBase
    {
        /// <summary>
        /// Place ; Each mode is placed in house like living room/bedroom
        /// </summary>
        /// <value></value>
        IPlace Place { get; }


        /// <summary>
        /// Devices in bundle actuation. Ex: light,TV and ceingfan for security mode.
        /// Enumeration for devices list
        /// </summary>
        /// <param name="option"></param>
        /// <param name="filterType"></param>
        /// <returns></returns> Device list
        System.Collections.Generic.IEnumerable<IDevice> Devices(OrderingOption option, string filterType = "no filtering");

        /// <summary>
        /// Execute the mode which will switch the respective device bundle
        /// </summary>
        void Execute();

        /// <summary>
        /// Event updated while executing mode. For example, we can track status of each device.
        /// </summary>
        event System.EventHandler<ModeExecutionEventArgs> OnExecutionUpdate;
    }
}
