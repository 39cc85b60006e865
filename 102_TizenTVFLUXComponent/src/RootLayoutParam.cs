using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// RootLayout decides how to arrange its children:<br />
    /// child can be placed as the size of parent with setting margin to RootLayout.<br />
    /// or child can be placed in the size of itself.<br />
    /// </summary>
    public class RootLayoutParam : FluxLayoutParam
    {
        /// <summary>
        /// Starts as a fresh Margin, so Margin is never null until a caller assigns null.
        /// </summary>
        private Margin margin = new Margin();

        public RootLayoutParam()
        {
        }

        public RootLayoutParam(LayoutTypes type) : base(type)
        {
        }

        /// <summary>
        /// Get or set the margin to positon a child.
        /// </summary>
        public Margin Margin { get => margin; set => margin = value; }
    }
}
