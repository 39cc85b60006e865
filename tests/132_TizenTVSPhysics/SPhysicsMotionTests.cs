/*
 * Checks SPhysicsMotion. A motion is built from an attribute for its animation type, started with
 * Play, advanced by Update with a time step, read through GetX, GetY and their integer forms, and
 * freed with Delete. The tests cover linear and Bezier timing, a critically damped snap, the stop
 * event, and the argument checks of the constructor, Modify and Update.
 */
using System;
using Tizen.TV.SPhysics;
using Xunit;

namespace Tests.P132
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection("Cynara grants")]
    public class SPhysicsMotionTests
    {
        [Fact]
        public void LinearMotionMovesEvenlyToItsTargetAndThenRaisesStop()
        {
            var motion = new SPhysicsMotion(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Linear, FromX = 0, FromY = 100, ToX = 200, ToY = 0, Duration = 1 });
            int stops = 0;
            motion.StopEvent += (s, e) => { Assert.Same(motion, s); stops++; };
            motion.Play();
            // At 0.25 of the 1 s duration, x = 0 + 200 × 0.25 = 50 and y = 100 − 100 × 0.25 = 75,
            // with no stop yet.
            Assert.Equal(SPhysicsErrorCode.NoError, motion.Update(0.25f));
            Assert.Equal(50f, motion.GetX(), 3);
            Assert.Equal(75f, motion.GetY(), 3);
            Assert.Equal(0, stops);
            // This step reaches the end of the duration, so the position is exactly the target and
            // StopEvent has fired once.
            motion.Update(1f);
            Assert.Equal(200, motion.GetXi());
            Assert.Equal(0, motion.GetYi());
            Assert.Equal(1, stops);
            motion.Delete();
        }

        [Fact]
        public void CriticallyDampedSnapApproachesWithoutOvershootAndSettles()
        {
            var motion = new SPhysicsMotion(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Snap, ToX = 100, Frequency = 2, Damping = 1 });
            motion.Play();
            float last = 0;
            for (int frame = 0; frame < 30; frame++)
            {
                motion.Update(1f / 60);
                // Each frame lies between the last position and the target, so the snap never
                // moves back or past 100.
                Assert.InRange(motion.GetX(), last, 100f);
                last = motion.GetX();
            }
            // After 30 frames, half a second, it is under way but not yet there.
            Assert.InRange(last, 1f, 99f);
            for (int frame = 0; frame < 300; frame++)
            {
                motion.Update(1f / 60);
            }
            // After 300 more frames it has settled exactly on 100.
            Assert.Equal(100f, motion.GetX());
            motion.Delete();
        }

        // A modified Bezier motion keeps easing along its control points: with (0,1) and (0,1) it stands at 87.5% an eighth of the way through.
        [Fact]
        public void ModifiedBezierMotionKeepsItsControlPoints()
        {
            var attr = new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Bezier, ToX = 100, Duration = 1, ControlPointY1 = 1, ControlPointY2 = 1 };
            var motion = new SPhysicsMotion(attr);
            // Changing attr after construction takes effect only through Modify. With both x
            // control points at 0, the curve's x is s³, so time 0.25 of 2 (x = 1/8) gives s = 0.5
            // and y = 1 − 0.5³ = 0.875.
            attr.Duration = 2;
            Assert.Equal(SPhysicsErrorCode.NoError, motion.Modify(attr));
            motion.Play();
            motion.Update(0.25f);
            Assert.Equal(87.5f, motion.GetX(), 1);
            motion.Delete();
        }

        [Fact]
        public void AttributesAreCheckedForTheirType()
        {
            // Each attribute is wrong for its type: a negative damping for Snap, a negative force
            // for Bounce, the type value 99, and a negative control point for Bezier.
            Assert.Throws<ArgumentException>(() => new SPhysicsMotion(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Snap, Damping = -1 }));
            Assert.Throws<ArgumentException>(() => new SPhysicsMotion(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Bounce, Force = -1 }));
            Assert.Throws<ArgumentException>(() => new SPhysicsMotion(new SPhysicsAttribute { AnimationType = (SPhysicsAnimationType)99 }));
            Assert.Throws<ArgumentException>(() => new SPhysicsMotion(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Bezier, Duration = 1, ControlPointY1 = -1 }));

            var motion = new SPhysicsMotion(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Linear, ToX = 10, Duration = 1 });
            // Modify cannot switch the type, nor take a negative duration.
            Assert.Equal(SPhysicsErrorCode.InvalidArgument, motion.Modify(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Snap }));
            Assert.Equal(SPhysicsErrorCode.InvalidArgument, motion.Modify(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Linear, Duration = -1 }));
            // A modified duration keeps the From/To given at construction.
            Assert.Equal(SPhysicsErrorCode.NoError, motion.Modify(new SPhysicsAttribute { AnimationType = SPhysicsAnimationType.Linear, ToX = 999, Duration = 2 }));
            motion.Play();
            // A negative step is refused and leaves x at its start, 0.
            Assert.Equal(SPhysicsErrorCode.InvalidArgument, motion.Update(-1));
            Assert.Equal(0f, motion.GetX());
            motion.Update(1);
            // From 0 and To 10 are kept while the duration becomes 2, so after 1 the motion is
            // halfway: 10 × 1/2 = 5, not 999/2.
            Assert.Equal(5f, motion.GetX(), 3);
            motion.Delete();
        }
    }
}
