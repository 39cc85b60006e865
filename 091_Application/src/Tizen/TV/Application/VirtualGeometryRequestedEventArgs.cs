using System;

namespace Tizen.TV.Application
{
    /// <summary>
    /// EventArgs for the virtual geometry requested events.
    /// </summary>
    public class VirtualGeometryRequestedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Creates the event arguments.
        /// </summary>
        /// <param name="callbackType">The type of the request.</param>
        /// <param name="applicationId">The identifier of the requesting application.</param>
        /// <param name="x">The virtual X-axis coordinate.</param>
        /// <param name="y">The virtual Y-axis coordinate.</param>
        /// <param name="w">The virtual width.</param>
        /// <param name="h">The virtual height.</param>
        public VirtualGeometryRequestedEventArgs(VirtualGeometryRequestedCallbackType callbackType,
            string applicationId, int x, int y, int w, int h)
        {
            // Values are copied as given; no range check is made, so negative or zero sizes pass
            // through unchanged.
            CallbackType = callbackType;
            // The native requester id is exposed as ControllerApplicationId, naming the app that
            // asked for the geometry.
            ControllerApplicationId = applicationId;
            XCoordinate = x;
            YCoordinate = y;
            Width = w;
            Height = h;
        }

        /// <summary>
        /// The type of the request.
        /// </summary>
        public VirtualGeometryRequestedCallbackType CallbackType { get; }

        /// <summary>
        /// The identifier of the requesting application.
        /// </summary>
        public string ControllerApplicationId { get; }

        /// <summary>
        /// The virtual X-axis coordinate.
        /// </summary>
        public int XCoordinate { get; }

        /// <summary>
        /// The virtual Y-axis coordinate.
        /// </summary>
        public int YCoordinate { get; }

        /// <summary>
        /// The virtual width.
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// The virtual height.
        /// </summary>
        public int Height { get; }
    }
}
