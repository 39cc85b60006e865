// Stand-in for NUI's angle in degrees (Tizen.NUI.Degree).
namespace Tizen.NUI
{
    public class Degree
    {
        public Degree(float value)
        {
            Value = value;
        }

        public float Value { get; set; }
    }
}
