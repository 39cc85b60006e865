// Stand-in for NUI's visual view (Tizen.NUI.BaseComponents.VisualView): a view that holds named
// visuals; AddVisual adds or replaces one by name.
using System.Collections.Generic;

namespace Tizen.NUI.BaseComponents
{
    public class VisualView : View
    {
        private readonly Dictionary<string, VisualMap> visuals = new Dictionary<string, VisualMap>();

        public int NumberOfVisuals => visuals.Count;

        public void AddVisual(string visualName, VisualMap visualMap)
        {
            visuals[visualName] = visualMap;
        }
    }
}
