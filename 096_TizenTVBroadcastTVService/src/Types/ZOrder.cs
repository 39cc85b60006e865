namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Configuration value indicating the Z order.\n
    /// </summary>
    public enum ZOrder
    {
        /// <summary>
        /// The layer orders take implicit values 0 through 9 in this order. Inserting a member
        /// shifts every later one.
        /// </summary>
        TopVideo = 0x00, /**< Top Video */
        BottomGraphic, /**< Graphic */
        BottomVideo, /**< Video */
        TopGraphic,
        SMB, /**<Video> SubVideo, Graphic */
        SBM, /**< VideoVideo, Graphic*/
        MSB, /**< Graphic, Video, SubVideo*/
        MBS, /**< Graphic, SubVideo, Video */
        BSM,
        BMS
    }
}
