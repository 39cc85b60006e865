// Stand-in for NUI's angle in radians (Tizen.NUI.Radian).
namespace Tizen.NUI
{
    public class Radian
    {
        public Radian(float value)
        {
            Value = value;
        }

        public float Value { get; set; }
    }
}
