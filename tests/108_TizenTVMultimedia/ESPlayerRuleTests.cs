/*
 * Checks ESPlayer's guard helpers: the player-state rule, the checks on native results and
 * handles, and how the error and seek event args convert native values. The extern alias reaches
 * the ESPlayer assembly's Tizen.TV.Multimedia types, keeping them apart from the same namespace in
 * other referenced assemblies.
 */
extern alias ESPlayer;

using System;
using ESPlayer::Tizen.TV.Multimedia;
using Xunit;

namespace Tests.P108
{
    public class ESPlayerRuleTests
    {
        [Fact]
        public void PlayerStateRuleNamesTheValidStatesWhenItRefuses()
        {
            // The first argument is the current state and the rest are the allowed states; Paused
            // is among them, so nothing throws.
            Utility.ValidatePlayerState(ESPlayerState.Paused, ESPlayerState.Ready, ESPlayerState.Paused);

            var refused = Assert.Throws<InvalidOperationException>(() =>
                Utility.ValidatePlayerState(ESPlayerState.Idle, ESPlayerState.Ready, ESPlayerState.Paused));
            // The message lists the allowed states in the order given, then the current state.
            Assert.Contains("Valid states must be : Ready, Paused. But current state : Idle", refused.Message);
            // With no allowed states, every current state is refused.
            Assert.Throws<InvalidOperationException>(() => Utility.ValidatePlayerState(ESPlayerState.Idle));
        }

        [Fact]
        public void NativeResultsAndHandlesAreCheckedBeforeUse()
        {
            ESPlayerErrorCodeInternal.None.VerifyOperation("prepare");
            // Any result other than None throws, and the operation name is passed along.
            Assert.Throws<InvalidOperationException>(() => ESPlayerErrorCodeInternal.InvalidState.VerifyOperation("prepare"));
            // A zero handle fails VerifyHandle.
            Assert.Throws<InvalidOperationException>(() => IntPtr.Zero.VerifyHandle("create"));

            IntPtr player = new IntPtr(1);
            // A non-zero handle that is not disposed passes; the same handle marked disposed
            // throws ObjectDisposedException.
            Utility.ValidatePlayerObject(ref player, false);
            Assert.Throws<ObjectDisposedException>(() => Utility.ValidatePlayerObject(ref player, true));
        }

        [Fact]
        public void ErrorEventReportsTheNativeErrorAsItsPublicType()
        {
            Assert.Equal(ErrorType.DRMExpired, new ErrorEventArgs(ESPlayerErrorCodeInternal.DRMExpired).ErrorType);
            // The error-class value has no public counterpart and maps to None.
            Assert.Equal(ErrorType.None, new ErrorEventArgs(ESPlayerErrorCodeInternal.ESPlayerErrorClass).ErrorType);
            // The offset is given in milliseconds, so 1500 becomes 1.5 seconds.
            Assert.Equal(TimeSpan.FromMilliseconds(1500), new ReadyToSeekEventArgs(StreamType.Video, 1500).Offset);
        }
    }
}
