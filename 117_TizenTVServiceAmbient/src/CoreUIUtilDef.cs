namespace Tizen.TV.Service.Ambient
{
    /// <summary>
    /// The screen angles (degrees) that the display rotation handler compares the rotator's angle with.
    /// </summary>
    internal static class CoreUIUtilDef
    {
        internal const int D_ANGLE_45 = 45;
        internal const int D_ANGLE_135 = 135;
        internal const int D_ANGLE_225 = 225;
        internal const int D_ANGLE_315 = 315;
    }
}
