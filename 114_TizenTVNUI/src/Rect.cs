/*
 * Holds a floating-point rectangle as a top-left x and y plus a width and height, and derives its
 * edges from these four values. Emptiness and equality both compare each component with a 1e-06
 * tolerance instead of exact float equality.
 */
using System;

namespace Tizen.TV.NUI
{
    internal class Rect
    {
        // x,y: top left position
        private float x;
        private float y;
        private float width;
        private float height;

        public Rect()
        {
            x = 0.0f; y = 0.0f;
            width = 0.0f; height = 0.0f;
        }

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y;
            this.width = width; this.height = height;
        }

        /// <summary>
        /// Copies the four values, so later changes to rhs do not affect this instance.
        /// </summary>
        public Rect(Rect rhs)
        {
            this.x = rhs.x;
            this.y = rhs.y;
            this.width = rhs.width;
            this.height = rhs.height;
        }

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        public void Set(float newX, float newY, float newWidth, float newHeight)
        {
            x = newX;
            y = newY;
            width = newWidth;
            height = newHeight;
        }

        /// <summary>
        /// True only when all four values are within 1e-06 of zero. A zero-size rectangle at (5, 0)
        /// is therefore not empty.
        /// </summary>
        public bool IsEmpty()
        {
            return (Math.Abs(x) < 1e-06f) &&
                (Math.Abs(y) < 1e-06f) &&
                (Math.Abs(width) < 1e-06f) &&
                (Math.Abs(height) < 1e-06f);
        }

        public float Left() { return x; }

        /// <summary>
        /// Right and Bottom add the extent to the origin; for example, x = 10 and width = 30 give
        /// Right() = 40. A negative width places Right to the left of Left.
        /// </summary>
        public float Right() { return x + width; }

        public float Top() { return y; }

        public float Bottom() { return y + height; }

        public bool Intersects(Rect other)
        {
            return false;
        }

        public bool Contains(Rect other)
        {
            return false;
        }

        /// <summary>
        /// The reference check comes first, so two nulls compare equal and exactly one null
        /// compares unequal. Otherwise every component must differ by less than 1e-06; for example,
        /// X values of 1.0 and 1.0000005 count as equal.
        /// </summary>
        public static bool operator ==(Rect a, Rect b)
        {
            if ((object)a == (object)b)
                return true;
            if ((object)a == null || (object)b == null)
                return false;
            return
                (Math.Abs(a.X - b.X) < 1e-06f) &&
                (Math.Abs(a.Y - b.Y) < 1e-06f) &&
                (Math.Abs(a.Width - b.Width) < 1e-06f) &&
                (Math.Abs(a.Height - b.Height) < 1e-06f);
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            Rect rect = this;
            Rect r = obj as Rect;
            // The cast selects the overloaded == operator, so a failed 'as' conversion, from null
            // or a non-Rect, returns false.
            if (r == (Rect)null)
            {
                return false;
            }

            return rect == r;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
