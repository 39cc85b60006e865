namespace Tizen.TV.Service.IoT.Client
{
    using System;

    /// <summary>
    /// Interface class for all place, device, group and mode class
    /// which is inheriting from base class.
    /// </summary>
    public interface IBase
    {

        /// <summary>
        /// Name of the base object
        /// </summary>
        /// <value></value>
        string Name {get;}

        /// <summary>
        /// User nick name of the base object
        /// </summary>
        /// <value></value>
        string Nickname {get;}
        
        /// <summary>
        /// Icon of base element
        /// </summary>
        /// <value></value>
        string Icon {get;}

        /// <summary>
        /// Generic ID of element, either place or device or group or mode.
        /// </summary>
        /// <value></value>
        string Id {get;}


        /// <summary>
        /// Index in the enumerator. 
        /// </summary>
        /// <value></value>
        uint Index {get;}       // Position in the enumerator

        /// <summary>
        /// Update event which is provided by each base class
        /// </summary>
        event EventHandler<BasicInformationEventArgs> OnBasicInformationUpdate;
    }
}
