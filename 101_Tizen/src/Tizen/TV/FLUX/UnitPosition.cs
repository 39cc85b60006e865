/*
 * A mutable X, Y pair in units with value equality: two positions match when both coordinates
 * match, the hash comes from the same pair, and ToString gives "3, 4".
 */
namespace Tizen.TV.FLUX
{
    /// <summary>
    /// A position in FLUX units (see DisplayMetrics).
    /// </summary>
    public class UnitPosition
    {
        public UnitPosition()
        {
        }

        public UnitPosition(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public override bool Equals(object obj) => obj is UnitPosition p && p.X == X && p.Y == Y;

        public override int GetHashCode() => (X, Y).GetHashCode();

        public override string ToString() => X + ", " + Y;
    }
}
