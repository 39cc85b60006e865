// Stand-in for NUI's background extra data (Tizen.NUI.BackgroundExtraData): a view's corner radius
// and borderline, kept for the visuals that follow them.
namespace Tizen.NUI
{
    internal class BackgroundExtraData
    {
        internal Vector4 CornerRadius { get; set; }

        internal VisualTransformPolicyType CornerRadiusPolicy { get; set; } = VisualTransformPolicyType.Absolute;

        internal float BorderlineWidth { get; set; }

        internal Color BorderlineColor { get; set; }

        internal float BorderlineOffset { get; set; }
    }
}
