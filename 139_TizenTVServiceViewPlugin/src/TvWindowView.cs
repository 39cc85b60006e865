/*
 * Holds one process-wide video canvas view, created lazily with a TV window control as its player,
 * and forwards two playback settings to it. GetInstance creates the shared instance on first use,
 * and VideoView builds the canvas on its own first call. Either setter therefore triggers creation
 * if it has not happened yet.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.TVWindowControl;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class TvWindowView
    {
        private static TvWindowView instance;
        private VideoCanvasView videoView = null;
        private TVWindowControlAPI tvWindowControl = null;

        internal static TvWindowView GetInstance()
        {
            if (instance == null)
            {
                instance = new TvWindowView();
            }

            return instance;
        }

        internal VideoCanvasView VideoView()
        {
            try
            {
                if (videoView == null)
                {
                    // Creation runs inside a CheckTime scope that is disposed at the end of the
                    // block, with Check called after each of the first two steps. Any exception is
                    // logged, and whatever videoView holds at that point is returned.
                    using (CheckTime checkTime = new CheckTime("CreateVideoView", "VideoView"))
                    {
                        videoView = new VideoCanvasView();
                        checkTime.Check();
                        tvWindowControl = new TVWindowControlAPI();
                        checkTime.Check();
                        videoView.SetPlayer(tvWindowControl);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e, "VideoView");
            }

            return videoView;
        }

        internal void DisableAutoUpdateVideoGeometry(bool disable)
        {
            FSLogger.InfoC("DisableAutoUpdateVideoGeometry %s1", disable ? "true" : "false");
            VideoView().DisableAutoUpdateVideoGeometry = disable;
        }

        internal void AsynchronousPlayerUpdate(bool async = true)
        {
            // On the SDK emulator the setting is skipped, so this call does not create the view
            // there.
            if (FSSystemProperty.IsSdkEmulator)
            {
                FSLogger.ErrorC("[Emulator] skip.");
                return;
            }

            FSLogger.InfoC("%s1", async ? "async" : "sync");
            VideoView().AsynchronousPlayerUpdate = async;
        }
    }
}
