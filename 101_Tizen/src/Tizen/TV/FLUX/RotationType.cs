namespace Tizen.TV.FLUX
{
    /// <summary>
    /// Which way the FLUX screen is turned: the TV's usual landscape (horizontal), portrait with the
    /// top to the left or right, or upside down (bottom).
    /// </summary>
    public enum RotationType
    {
        FLUX_HORIZONTAL = 0,
        FLUX_LEFT = 90,
        FLUX_BOTTOM = 180,
        FLUX_RIGHT = 270,
        _0 = FLUX_HORIZONTAL,
        None = FLUX_HORIZONTAL,
        _90 = FLUX_LEFT,
        ClockWise90 = FLUX_LEFT,
        _180 = FLUX_BOTTOM,
        Flip = FLUX_BOTTOM,
        _270 = FLUX_RIGHT,
        ClockWise270 = FLUX_RIGHT,
    }
}
