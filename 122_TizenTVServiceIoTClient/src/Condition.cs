namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Condition for executing mode
    /// </summary>
    public class Condition
    {
        /// <summary>
        /// URI of resource. for example, /devicecontrol/devices/RgbLight
        /// </summary>
        public string uri { get; set; }

        /// <summary>
        /// Name of Property. for example, on
        /// </summary>
        public string property { get; set; }

        /// <summary>
        /// Value of Property. for example, true
        /// </summary>
        public string value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Condition"/> class
        /// </summary>
        /// <param name="_uri">URI of resource</param>
        /// <param name="_property">Property's name</param>
        /// <param name="_value">Property's value</param>
        public Condition(string _uri, string _property, string _value)
        {
            // All three values are stored as strings, including non-text values; for example, a
            // value of true is kept as "true".
            this.uri = _uri;
            this.property = _property;
            this.value = _value;
        }
    }

}
