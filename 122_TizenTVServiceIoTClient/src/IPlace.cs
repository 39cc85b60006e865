namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Interface class for place.
    /// </summary>
    public interface IPlace : IBase
    {
        /// <summary>
        /// Groups inside place. This is the devices list.
        /// </summary>
        /// <returns> Device list</returns>
        System.Collections.Generic.IEnumerable<IGroup> Groups {get;}

        /// <summary>
        /// Mode list
        /// </summary>
        /// <param name="option"></param>   Sort option
        /// <returns></returns> Enum
        System.Collections.Generic.IEnumerable<IMode> Modes(OrderingOption option);
    }
    
}
