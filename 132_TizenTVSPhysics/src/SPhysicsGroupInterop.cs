/*
 * Declares P/Invoke bindings to the native SPhysics motion library. SPhysicsGroupInterop takes the
 * IntPtr group or animation handles returned by CreateGroup and CreateAnimation, and SPhysicsGroup
 * forwards its calls to it. SPhysicsSingle drives standalone animations identified by an int id
 * returned from Create. Every import uses the Cdecl calling convention. Where EntryPoint is given,
 * it fixes the exported native symbol, which may differ from the managed method name.
 */
using System.Runtime.InteropServices;

namespace Tizen.TV.SPhysics
{
    public class SPhysicsGroupInterop
    {
        /// <summary>
        /// Every import in this class shares this library name. The runtime loads the library on
        /// the first call, so a missing library surfaces then as DllNotFoundException.
        /// </summary>
        private const string name = "libSPMotion.so";

        /// <summary>
        /// This is the signature for stop callbacks; native code receives a function pointer for
        /// the delegate instance that is passed in.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void StopEvent();

        /// <summary>
        /// SPhysicsGroup treats a zero handle from this call as failure.
        /// </summary>
        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr CreateGroup(SPhysicsGroupLayout attribute);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr CreateAnimation(SPhysicsGroupMode type);

        /// <summary>
        /// DisposeGroup and DisposeAnimation take the handles returned by CreateGroup and
        /// CreateAnimation; SPhysicsGroup calls DisposeGroup first.
        /// </summary>
        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DisposeGroup(System.IntPtr group);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DisposeAnimation(System.IntPtr animation);

        /// <summary>
        /// AddAnimation attaches an animation to a group under a mode value; ActivateGroupMode
        /// later takes a mode value of the same type.
        /// </summary>
        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddAnimation(System.IntPtr group, SPhysicsGroupMode type, System.IntPtr animation);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddMotionAttribute(System.IntPtr animation, SPhysicsGroupMotion motion, SPhysicsGroupAttribute attribute);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ActivateGroupMode(System.IntPtr group, SPhysicsGroupMode type);

        /// <summary>
        /// Two overloads share one managed name. This one maps to the native RegisterCallback
        /// export; the next maps to RegisterCallbackToSingleTile and adds a tile index.
        /// </summary>
        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterCallback(System.IntPtr group, [MarshalAs(UnmanagedType.FunctionPtr)] StopEvent stopEvent);

        [DllImport(name, EntryPoint = "RegisterCallbackToSingleTile", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterCallback(System.IntPtr group, [MarshalAs(UnmanagedType.FunctionPtr)] StopEvent stopEvent, int idx);

        /// <summary>
        /// Without a MarshalAs attribute, a bool parameter is marshalled as a four-byte integer.
        /// </summary>
        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void EnableJump(System.IntPtr group, bool flag);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFocus(System.IntPtr group, int focus);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RemoveTile(System.IntPtr group);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddTile(System.IntPtr group);

        [DllImport(name, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddTileWithProperty(System.IntPtr group, SPhysicsProperty property);

        /// <summary>
        /// From here on, EntryPoint names the native export explicitly. For example,
        /// PlayAppearMotion calls PlayAppear and PlayMoveListTo calls PlayMoveContainerTo.
        /// </summary>
        [DllImport(name, EntryPoint = "PlayAppear", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayAppearMotion(System.IntPtr group, int delayTime);

        [DllImport(name, EntryPoint = "PlayDisappear", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayDisappearMotion(System.IntPtr group, int delayTime);

        [DllImport(name, EntryPoint = "PlaySelected", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlaySelectedMotion(System.IntPtr group);

        [DllImport(name, EntryPoint = "PlayFocusMove", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayFocusMove(System.IntPtr group);

        [DllImport(name, EntryPoint = "PlayAddTile", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayAddTile(System.IntPtr group);

        [DllImport(name, EntryPoint = "PlayRemoveTile", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayRemoveTile(System.IntPtr group);

        [DllImport(name, EntryPoint = "PlayBounceBackForward", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayBounceBackForward(System.IntPtr group, int delayTime);

        [DllImport(name, EntryPoint = "PlayBounceBackBackward", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayBounceBackBackward(System.IntPtr group, int delayTime);

        [DllImport(name, EntryPoint = "PlayReturn", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayReturnMotion(System.IntPtr group);

        [DllImport(name, EntryPoint = "PlayMoveContainerTo", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayMoveListTo(System.IntPtr group, int x, int y);

        [DllImport(name, EntryPoint = "PlayResizeContainer", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayResizeList(System.IntPtr group, int width, int height);

        /// <summary>
        /// dt is a float; SPhysicsGroup.Update supplies it as its int argument multiplied by
        /// 0.001f.
        /// </summary>
        [DllImport(name, EntryPoint = "Update", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Update(System.IntPtr group, float dt);

        /// <summary>
        /// The native result comes back as an SPhysicsProperty, for a tile index here or for the
        /// whole container below.
        /// </summary>
        [DllImport(name, EntryPoint = "GetTileProperty", CallingConvention = CallingConvention.Cdecl)]
        public static extern SPhysicsProperty GetTileProperty(System.IntPtr group, int index);

        [DllImport(name, EntryPoint = "GetContainerProperty", CallingConvention = CallingConvention.Cdecl)]
        public static extern SPhysicsProperty GetListProperty(System.IntPtr group);
    }

    /// <summary>
    /// Binds the id-based single-animation API. Create returns an int id, and every other call
    /// takes that id as its first argument. The EntryPoint strings must match the exported symbols
    /// character for character, while the managed names can differ from them.
    /// </summary>
    internal class SPhysicsSingle
    {
        /// <summary>
        /// This is the same library name that SPhysicsGroupInterop uses.
        /// </summary>
        private const string name = "libSPMotion.so";

        /// <summary>
        /// This stop-callback type is separate from the one in SPhysicsGroupInterop and is
        /// internal, and it is what RegisterStopEvent accepts.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void StopEvent();

        // Create animation
        [DllImport(name, EntryPoint = "__sphysics_CrateAnimation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int Create(SPhysicsAttribute attr);


        // Modify animation
        [DllImport(name, EntryPoint = "__sphysics_ModifyAnimation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Modify(int id, SPhysicsAttribute attr);


        // Delete animation
        [DllImport(name, EntryPoint = "__sphysics_DeleteAnimation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Delete(int id);


        // Play animation
        [DllImport(name, EntryPoint = "__sphysics_PlayAnimtion", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Play(int id);


        // Pause animation
        [DllImport(name, EntryPoint = "__sphysics_PauseAnimation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Pause(int id);


        // Stop animation
        [DllImport(name, EntryPoint = "__sphysics_StopAnimation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Stop(int id);


        // Update animation
        [DllImport(name, EntryPoint = "__sphysics_UpdateAnimation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Update(int id, float delta);

        // Get X Position
        [DllImport(name, EntryPoint = "__sphysics_GetX", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetX(int id);

        // Get Y Position
        [DllImport(name, EntryPoint = "__sphysics_GetY", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetY(int id);

        // Get Int X Position
        [DllImport(name, EntryPoint = "__sphysics_GetXi", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetXi(int id);

        // Get Int Y Position
        [DllImport(name, EntryPoint = "__sphysics_GetYi", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetYi(int id);

        // Register stop event callback
        [DllImport(name, EntryPoint = "__sphysics_CB_AnimationStop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float RegisterStopEvent(int id, [MarshalAs(UnmanagedType.FunctionPtr)] StopEvent stopEvent);
    }
}
