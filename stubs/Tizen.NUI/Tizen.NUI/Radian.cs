// Stand-in for NUI's angle in radians (Tizen.NUI.Radian).
namespace Tizen.NUI
{
    public class Radian
    {
        public Radian(float value)
        {
            Value = value;
        }

        public Radian(Degree degree)
        {
            Value = degree == null ? 0 : (float)(degree.Value * System.Math.PI / 180);
        }

        public float Value { get; set; }
    }
}
