// Stand-in for NUI's rotation (Tizen.NUI.Rotation): an angle about an axis, kept and read back.
namespace Tizen.NUI
{
    public class Rotation
    {
        public Rotation()
        {
            Angle = new Radian(0);
            Axis = new Vector3(0, 0, 1);
        }

        public Rotation(Radian angle, Vector3 axis)
        {
            Angle = angle ?? new Radian(0);
            Axis = axis ?? new Vector3(0, 0, 1);
        }

        public Radian Angle { get; }

        public Vector3 Axis { get; }

        public bool GetAxisAngle(Vector3 axis, Radian angle)
        {
            if (axis != null)
            {
                axis.X = Axis.X;
                axis.Y = Axis.Y;
                axis.Z = Axis.Z;
            }
            if (angle != null)
            {
                angle.Value = Angle.Value;
            }
            // True even for a zero angle, where DALi's quaternion conversion returns false.
            return true;
        }
    }
}
