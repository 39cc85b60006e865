using Tizen.NUI.Binding;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    /// <summary>
    /// This enum specifies name of animation style.
    /// </summary>
    /// **<remarks>
    /// Following types of animatino styles can be specified. <br/>
    ///  - Elastic : An animation that will have a very follow effect (follows a bouncing path / effect)<br/>
    ///  - Out: The animation will have a basic out animation (follows a linear curve)<br/>
    ///  - Basic:  The animation will have no effects and follow a fixed curve (follows a acceleration curve)<br/>
    ///  - BreathIn:  The animation will have a breath in effect<br/>
    ///  - BreathOut:  The animation will have a breath out effect<br/>
    /// </remarks>
    public enum AnimationStyle { Elastic, Out, Basic, BreathIn, BreathOut }
}
