// Stand-in for NUI's visual description (Tizen.NUI.VisualMap): the size a visual is drawn at.
namespace Tizen.NUI
{
    public class VisualMap
    {
        public Vector2 Size { get; set; }
    }
}
