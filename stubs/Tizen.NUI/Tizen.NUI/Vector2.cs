// Stand-in for NUI's 2D vector (Tizen.NUI.Vector2).
namespace Tizen.NUI
{
    public class Vector2
    {
        public Vector2()
        {
        }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }

        public float Width { get => X; set => X = value; }
        public float Height { get => Y; set => Y = value; }

        public float this[uint index]
        {
            get => index == 0 ? X : Y;
            set
            {
                if (index == 0) X = value;
                else Y = value;
            }
        }
    }
}
