/*
 * Wraps one native motion group from the SPhysics library and up to two animations attached to it,
 * one for Navigation and one for Edit. Construction only checks a platform privilege. The caller
 * must then call CreateGroup, which stores the native group handle, and then CreateAnimation for
 * each mode, before adding motion attributes to that mode or activating it. Nearly every other
 * method first throws NullReferenceException while the group handle is zero, then forwards the
 * call to SPhysicsGroupInterop together with the handle. Dispose releases the group and both
 * animation handles and zeroes all three, which returns the object to its state before
 * CreateGroup.
 */
using System;
using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SPhysicsGroup
    {
        /// <summary>
        /// The constructor checks this privilege name through PrivilegeUtil before any native
        /// resource exists.
        /// </summary>
        private const string privilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// This is the native group handle; zero means no group exists, either before CreateGroup
        /// or after Dispose, and it is the state every guard tests.
        /// </summary>
        private System.IntPtr groupPtr = System.IntPtr.Zero;
        /// <summary>
        /// Each mode has its own animation handle, set by CreateAnimation and attached to the
        /// group; zero means that mode has no animation yet.
        /// </summary>
        private System.IntPtr animNaviPtr = System.IntPtr.Zero;
        private System.IntPtr animEditPtr = System.IntPtr.Zero;

        /// <summary>
        /// The delegate in each event is read when RegisterGroupStopEvent or RegisterTileStopEvent
        /// runs. Handlers added after that are not part of what native code received until
        /// registration is repeated.
        /// </summary>
        public event SPhysicsGroupInterop.StopEvent stopEventGroup;
        public event SPhysicsGroupInterop.StopEvent stopEventTile;
        /// <summary>
        /// This index selects the tile for the tile stop event. The default of -1 makes
        /// RegisterTileStopEvent do nothing until a non-negative index is set.
        /// </summary>
        public int stopEventTileIndex = -1;

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SPhysicsGroup()
        {
            // A failed check throws before any native call, so an unprivileged caller never
            // obtains an instance.
            if (!PrivilegeUtil.IsAccessAllowed(privilege))
            {
                throw new System.UnauthorizedAccessException("Platform level signing is required!!!");
            }
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CreateGroup(SPhysicsGroupLayout attribute)
        {
            // A zero handle from native code is treated as failure. Each successful call stores
            // the new handle in place of the previous one.
            groupPtr = SPhysicsGroupInterop.CreateGroup(attribute);
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.ArgumentException("CreateGroup failed");
            }
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CreateAnimation(SPhysicsGroupMode type)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            // Only Navigation and Edit are handled; any other mode value returns without creating
            // anything. Each animation is created and then registered with the group under the
            // same mode value.
            if (type == SPhysicsGroupMode.Navigation)
            {
                animNaviPtr = SPhysicsGroupInterop.CreateAnimation(type);
                SPhysicsGroupInterop.AddAnimation(groupPtr, type, animNaviPtr);
            }
            else if (type == SPhysicsGroupMode.Edit)
            {
                animEditPtr = SPhysicsGroupInterop.CreateAnimation(type);
                SPhysicsGroupInterop.AddAnimation(groupPtr, type, animEditPtr);
            }
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Dispose()
        {
            // Dispose requires a group; on an object that was never created or was already
            // disposed, it throws instead of returning quietly.
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            // The group is released first, then both animation handles as they stand at this
            // point.
            SPhysicsGroupInterop.DisposeGroup(groupPtr);
            SPhysicsGroupInterop.DisposeAnimation(animNaviPtr);
            SPhysicsGroupInterop.DisposeAnimation(animEditPtr);
            // Zeroing the handles makes every later guarded call throw until CreateGroup is called
            // again.
            groupPtr = System.IntPtr.Zero;
            animNaviPtr = System.IntPtr.Zero;
            animEditPtr = System.IntPtr.Zero;
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AddGroupMotionAttribute(SPhysicsGroupMode type, SPhysicsGroupMotion motion, SPhysicsGroupAttribute attribute)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            // Attributes go to the animation of the given mode, and that animation must already
            // exist; mode values other than Navigation and Edit are ignored.
            if (type == SPhysicsGroupMode.Navigation)
            {
                if (animNaviPtr == System.IntPtr.Zero)
                {
                    throw new System.NullReferenceException("Animation was not created");
                }

                SPhysicsGroupInterop.AddMotionAttribute(animNaviPtr, motion, attribute);
            }
            else if (type == SPhysicsGroupMode.Edit)
            {
                if (animEditPtr == System.IntPtr.Zero)
                {
                    throw new System.NullReferenceException("Animation was not created");
                }

                SPhysicsGroupInterop.AddMotionAttribute(animEditPtr, motion, attribute);
            }
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ActivateGroupMode(SPhysicsGroupMode type)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            // Activation is tied to the matching animation. For example, ActivateGroupMode(Edit)
            // after only CreateAnimation(Navigation) throws, because animEditPtr is still zero.
            if (type == SPhysicsGroupMode.Navigation && animNaviPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Animation was not created");
            }

            if (type == SPhysicsGroupMode.Edit && animEditPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Animation was not created");
            }

            SPhysicsGroupInterop.ActivateGroupMode(groupPtr, type);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RegisterGroupStopEvent()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            // Hands native code the delegate that stopEventGroup holds at this moment.
            SPhysicsGroupInterop.RegisterCallback(groupPtr, stopEventGroup);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RegisterTileStopEvent()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            // A negative index, including the initial -1, skips registration silently instead of
            // throwing.
            if (stopEventTileIndex >= 0)
            {
                // This overload is bound to the single-tile native entry point, so the handler
                // applies only to the tile at stopEventTileIndex.
                SPhysicsGroupInterop.RegisterCallback(groupPtr, stopEventTile, stopEventTileIndex);
            }
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void EnableJump(bool flag)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }

            SPhysicsGroupInterop.EnableJump(groupPtr, flag);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetFocus(int index)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            // The index goes to native code with no range check in this method.
            SPhysicsGroupInterop.SetFocus(groupPtr, index);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RemoveTile()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.RemoveTile(groupPtr);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AddTile()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.AddTile(groupPtr);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayAppearMotion(int delayTime)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            // delayTime is forwarded unchanged; the disappear and bounce-back calls below pass
            // theirs the same way.
            SPhysicsGroupInterop.PlayAppearMotion(groupPtr, delayTime);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayDisappearMotion(int delayTime)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayDisappearMotion(groupPtr, delayTime);
        }

        /// <summary>
        /// This method and the next three carry no Obsolete attribute, but they follow the same
        /// pattern: check the group, then forward.
        /// </summary>
        public void PlayFocusMove()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayFocusMove(groupPtr);
        }

        // Seleted
        public void PlaySelectedMotion()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlaySelectedMotion(groupPtr);
        }

        // Bounce - Forward
        public void PlayBounceBackForward(int delayTime)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayBounceBackForward(groupPtr, delayTime);
        }

        // Bounce - Backward
        public void PlayBounceBackBackward(int delayTime)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayBounceBackBackward(groupPtr, delayTime);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayAddMotion()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            // The managed name is PlayAddMotion, but the call goes to PlayAddTile in the interop
            // class.
            SPhysicsGroupInterop.PlayAddTile(groupPtr);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayRemoveMotion()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayRemoveTile(groupPtr);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void AddTileWithProperty(SPhysicsProperty property)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            // The property value is marshalled to native code together with the group handle.
            SPhysicsGroupInterop.AddTileWithProperty(groupPtr, property);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayReturnMotion()
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayReturnMotion(groupPtr);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayMoveListTo(int x, int y)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            // The coordinates pass through as given; in native code this call is bound to
            // PlayMoveContainerTo.
            SPhysicsGroupInterop.PlayMoveListTo(groupPtr, x, y);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void PlayResizeList(int width, int height)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            SPhysicsGroupInterop.PlayResizeList(groupPtr, width, height);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Update(int deltaTime)
        {
            if (groupPtr == System.IntPtr.Zero)
            {
                throw new System.NullReferenceException("Group was not created");
            }
            // The integer delta is multiplied by 0.001f, giving a float. For example, 16 becomes
            // 0.016f and 33 becomes 0.033f before native code advances the group.
            SPhysicsGroupInterop.Update(groupPtr, deltaTime * 0.001f);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SPhysicsProperty GetTileProperty(int index)
        {
            // This getter and GetListProperty have no group guard and pass groupPtr as it is,
            // including zero.
            return SPhysicsGroupInterop.GetTileProperty(groupPtr, index);
        }

        [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SPhysicsProperty GetListProperty()
        {
            return SPhysicsGroupInterop.GetListProperty(groupPtr);
        }
    }
}
