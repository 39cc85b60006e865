namespace Tizen.TV.Service.Wizard.Core.Webapis
{
    /// <summary>
    /// Setup types the web pages name. No launch type maps to PINCODE (WizardContext's
    /// SetupTypeList has no entry for it), so it matches no running wizard.
    /// </summary>
    internal static class TYPE
    {
        internal const SetupTypes PINCODE = (SetupTypes)(-2);
    }
}
