namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// Auto zoom Detect type.
    public enum AutoZoomDetectType
    {
        /// <summary>
        /// None is 0, Face 1, Body 2; the order must match the native values.
        /// </summary>
        None,
        /// Face
        Face,
        /// Body
        Body,
    }
    /// <summary>
    /// Error code.
    /// </summary>
    public enum AutoZoomErrorType
    {
        None,
        /// Body detector is not working.
        BodyDetectorInit = 1,
        /// Face detector is not working.
        FaceDetectorInit = 2,
        /// ROI provider is not working.
        RoiProviderInit = 3,
        /// Capture failed such as invalid resource.
        CaptureFailed = 4,
        /// Internal fatal error.
        InternalFatal = 5,
        Max,
    }

    /// <summary>
    /// Configure.
    /// </summary>
    /// This configure is a parameter for init API.
    public struct AutoZoomConfig
    {
        /// Callback frequency.
        /// It defined how many frames are skipped while callback is triggered.
        /// e.g. CallbackFreq=3 means process callback every 3 frames. There is no callbacks with the other 2 frames.
        public int CallbackFreq;
        /// Image frequency.
        /// Auto zoom can not use all frames in the input-buffer. To use buffer efficiently, give the ImgFeedFreq parameter to define skip interval.
        /// e.g. ImgFeedFreq=3 means Auto zoom use 1 frame with the other 2 frames skipped.
        public int ImgFeedFreq;
        /// Detection type.
        /// You can choose the detection type for zoom target type among defined detection types.
        public AutoZoomDetectType DetectionType;
    }

    /// <summary>
    /// Output RoI(Region of Interest).
    /// </summary>
    /// There is part of format defined. Positions are represented by output frame of any resolution.
    /// 
    /// x = target_x / frame_width
    /// y = target_y / frame_height
    /// 
    /// output_left = x - (target_width / 2)
    /// output_top = y - (target_height / 2)
    /// output_width = target_width / frame_width
    /// output_height = target_height / frame_height
    /// 
    ///  -----------------------
    /// |      output_width      
    /// |
    /// | output_height
    ///  -----------------------
    /// If you want to get the left position value in pixels according to actual resolution, convert as below formula.
    ///     actual_output_left = output::left * actual_width
    /// And it is also same for cropping and zooming.
    public struct AutoZoomRoi
    {
        /// <summary>
        /// Fractions of the frame; a Width of 0.5 on a 1920-wide frame is 960 pixels.
        /// </summary>
        public float Left;
        public float Top;
        public float Width;
        public float Height;
    }
}
