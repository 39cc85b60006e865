// Stand-in for NUI's 2D vector (Tizen.NUI.Vector2).
namespace Tizen.NUI
{
    public class Vector2 : global::System.IDisposable
    {
        // A vector read from a view's property reports changes to it back to the view.
        internal delegate void Vector2ChangedCallback(float x, float y);
        private readonly Vector2ChangedCallback callback;
        private float x, y;

        internal Vector2(Vector2ChangedCallback cb, float x, float y) : this(x, y)
        {
            callback = cb;
        }

        /// <summary>
        /// No native object stands behind this stub, so getCPtr always wraps a zero pointer and
        /// Dispose does nothing; NUI's Vector2 wraps a native DALi vector, whose pointer getCPtr
        /// hands over and which Dispose frees.
        /// </summary>
        public static global::System.Runtime.InteropServices.HandleRef getCPtr(Vector2 obj) => new global::System.Runtime.InteropServices.HandleRef(obj, global::System.IntPtr.Zero);

        public void Dispose()
        {
        }

        public Vector2()
        {
        }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get => x; set { x = value; callback?.Invoke(x, y); } }
        public float Y { get => y; set { y = value; callback?.Invoke(x, y); } }

        public static Vector2 Zero => new Vector2(0, 0);

        public static Vector2 operator -(Vector2 v) => new Vector2(-v.X, -v.Y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);

        public bool Equals(Vector2 other) => other is not null && other.X == X && other.Y == Y;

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
