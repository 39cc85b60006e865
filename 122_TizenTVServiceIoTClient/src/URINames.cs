namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Keys and request names of the JSON messages a device exchanges with the client service. Each value is its own name.
    /// </summary>
    internal static class URINames
    {
        public const string AppId = "AppId";
        public const string Bundle = "Bundle";
        public const string Condition = "Condition";
        public const string DeviceId = "DeviceId";
        public const string GetPropertyValue = "GetPropertyValue";
        public const string IsConditionRegistered = "IsConditionRegistered";
        public const string Properties = "Properties";
        public const string RequestPropertyValue = "RequestPropertyValue";
        public const string Resource = "Resource";
        public const string SetAppLaunchCondition = "SetAppLaunchCondition";
        public const string SetPropertyValue = "SetPropertyValue";
        public const string Subscribe = "Subscribe";
        public const string URI = "URI";
        public const string UnsetAppLaunchCondition = "UnsetAppLaunchCondition";
        public const string Unsubscribe = "Unsubscribe";
    }
}
