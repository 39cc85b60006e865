using System.Globalization;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The system settings the components read: the UI direction, from the UI language unless set.
    /// </summary>
    internal class SystemProperty
    {
        private static readonly SystemProperty instance = new SystemProperty();

        internal static SystemProperty Instance => instance;

        internal UIDirection UIDirection { get; set; } = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? UIDirection.RTL : UIDirection.LTR;
    }
}
