// Stand-in for NUI's application class (Tizen.NUI.Application), only its window list. Internal (seen by
// the FLUX component through InternalsVisibleTo), so that "Application" stays Tizen.Applications' in the apps.
using System.Collections.Generic;

namespace Tizen.NUI
{
    internal class Application
    {
        /// <summary>The windows made in this process, the default one included once made.</summary>
        public static List<Window> GetWindowList()
        {
            return new List<Window>(Window.AllWindows);
        }
    }
}
