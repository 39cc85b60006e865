namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Keys of a property in the JSON messages. Each value is its own name.
    /// </summary>
    internal static class PropertyNames
    {
        public const string Attributes = "Attributes";
        public const string Name = "Name";
        public const string Type = "Type";
        public const string Value = "Value";
    }
}
