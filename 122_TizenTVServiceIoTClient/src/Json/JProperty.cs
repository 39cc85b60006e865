namespace Tizen.TV.Service.IoT.Client.Json
{
    /// <summary>
    /// A Helper class for serialize 
    /// </summary>
    internal class JProperty
    {
        /// <summary>
        /// Name
        /// </summary>
        /// <value></value>
        public string Name {set; get;}
        
        /// <summary>
        /// Value 
        /// </summary>
        /// <value></value>
        public JToken Value {set; get;}

        /// <summary>
        /// Constructs JProperty based on provided name and value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public JProperty(string name , JToken value)
        {
            // value is stored as given. JObject.Add replaces null with a Null token before
            // creating the property.
            Name = name;
            Value = value;
        }
    }
}
