namespace Tizen.TV.System.PAM
{
    /// <summary>
    /// An engine that can put content on a plane: the image engines are display engines, and the
    /// manager compares them as such when the proper engine changes.
    /// </summary>
    interface DisplayEngine
    {
    }
}
