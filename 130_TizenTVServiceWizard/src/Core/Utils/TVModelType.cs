namespace Tizen.TV.Service.Wizard.Core.Utils
{
    /// <summary>
    /// TV model types (the feature tv_model_type) the mobile setup tells apart. No model type the
    /// platform names (133's SystemInfoTvModelType: BuiltIn, Oc, Ocm, Ocl) is a commercial one.
    /// </summary>
    internal static class TVModelType
    {
        internal const int Commercial = -1;
    }
}
