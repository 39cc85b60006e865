using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// ActivityName.
    /// </summary>
    public enum AiCoachingActivityName
    {
        /// <summary>
        /// Values count from JumpingJack as 0; None and Max mark the range ends.
        /// </summary>
        None = -1,
        JumpingJack,
        HighKnees,
        MountainClimbers,
        Burpees,
        Plank,
        Situp,
        Squats,
        Lunges,
        LegRaise,
        Pushup,
        StepStretch,
        SidePlankL,
        SidePlankR,
        Max,
    }
    /// <summary>
    /// ScalerType.
    /// </summary>
    public enum AiCoachingScalerType
    {
        None = -1,
        /// Main scaler. It is usually the path to resize the resolution of display.
        Main,
        /// Sub scaler. It can use to resize at app sub path.
        Sub,
        Max,
    }
    /// <summary>
    /// Rotation type.
    /// </summary>
    public enum AiCoachingRotationType
    {
        /// <summary>
        /// Values 0 to 3 map to 0, 90, 180 and 270 degrees in that order.
        /// </summary>
        RotationNone,
        Rotation90,
        Rotation180,
        Rotation270,
    }
    /// <summary>
    /// ActivityType
    /// </summary>
    public enum AiCoachingActivityType
    {
        /// <summary>
        /// Decides whether IsPoseHolding (Static) or IsCountIncreased (Countable) is the useful
        /// output field.
        /// </summary>
        None = -1,
        /// Static is an activity to hold the pose longer. Types that use static elements include Plank (raising arms static guidance) and situp (maintaining raised posture static guidance).
        Static,
        /// Countable is an activity to repeat and count. Countable type elements are jumping jack, high knee, burpee, squat, lunge, leg raise and push-up.
        Countable,
        Max,
    }
    /// <summary>
    /// ErrorCode.
    /// </summary>
    public enum AiCoachingErrorType
    {
        None,
        /// Capture failed. (invalid resource.)
        CaptureFailed = 1,
        /// Internal fatal error.
        InternalFatal = 2,
        Max,
    }
    /// <summary>
    /// Event type.
    /// </summary>
    public enum AiCoachingEventType
    {
        None,
        /// User goout.
        UserGoOut = 1,
        /// User comein.
        UserComeIn = 2,
        /// User is on start position.
        UserOnStartPosition = 3,
        Max,
    }
    /// <summary>
    /// Keypoint guide type.
    /// AI Coaching gives guide according to the state of keypoint.
    /// </summary>
    public enum AiCoachingKeypointGuideType
    {
        None,
        /// Suppose to say that user do a pose not correctly.
        WrongKeypoint = 1,
        Max,
    }

    /// <summary>
    /// Bounding area.
    /// </summary>
    public struct AiCoachingDetectionArea
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }
    
    /// <summary>
    /// AI Activity information.
    /// </summary>
    public struct AiCoachingActivity
    {
        /// Activity name.
        public string name;
        /// Activity type.
        public AiCoachingActivityType type;
    }
    /// <summary>
    /// AI Guide information.
    /// </summary>
    public struct AiCoachingGuide
    {
        /// The text for a TTS guide.
        public string text;
        /// The index of a TTS guide.
        public int index;
    }

    /// <summary>
    /// Bounding box information.
    /// </summary>
    /// There is part of format defined. Top-left corner point of detected object.
    /// Ex) if you want to get the left position value in pixels according to actual resolution, convert as below formula.
    ///     actual_left_position = aifw_bbox::left * actual_width
    /// This is different with concept of android.content.BoundingBox.
    /// In the case of android, top-left is defined as (0.0, 0.0). 
    public struct AiCoachingBbox
    {
        /// <summary>
        /// Fields are fractions of the frame; for a 1920-wide frame, Left 0.25 is pixel 480.
        /// </summary>
        public float Left;
        public float Top;
        public float Width;
        public float Height;
    }
    /// <summary>
    /// Keypoints information.
    /// </summary>
    /// There is part of format defined.
    /// Range of x, y are from 0.0 to 1.0.
    /// For example, if it has point information as {0.5, 0.5, 0.xx}, that means position of body part is center of the output image.
    /// If you want to get the key-point position in actual pixels according to actual resolution, convert as below formula.
    ///     actual_x_position = aifw_keypoint_s::x * actual_width
    public struct AiCoachingKeypoints
    {
        /// <summary>
        /// Coordinates are 0.0 to 1.0; x 0.5 on a 1280-wide frame is pixel 640.
        /// </summary>
        public float x;
        public float y;
        public float confidence;
        public AiCoachingKeypointGuideType guide;
    }
    /// <summary>
    /// Detection output.
    /// </summary>
    public struct AiCoachingOutput
    {
        /// Whether count is increased or not. It's only for countable activity.
        public int IsCountIncreased;
        /// <summary>
        /// Int fields map native ints; treat nonzero as true.
        /// </summary>
        public int IsPoseHolding;
        public int ConfidenceGrade;
        public AiCoachingBbox Bbox;
        /// <summary>
        /// Fixed 17-element inline array; the native struct must hold exactly 17 keypoints or later
        /// fields shift.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public AiCoachingKeypoints[] Keypoints;
        /// <summary>
        /// Index into the guide list from GetGuideList.
        /// </summary>
        public int guideTextIndex;
    }
}
