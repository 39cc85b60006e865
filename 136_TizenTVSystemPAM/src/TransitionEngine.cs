using Tizen.NUI;
using System;

namespace Tizen.TV.System.PAM
{
    /// <summary>
    /// Interface class for transition effect engine.
    /// </summary>
    interface TransitionEngine
    {
        void SetWindowController(WindowController windowController);

        void SetImage(string url);

        void SetImage(byte[] buffers);

        void FadeIn(int durationMilisec);

        void FadeOut(int durationMilisec);

        void Show();

        void Hide();

        void Destroy();

        // For proper processing of Async call-back. In this engine Async call-back can be called in main thread.
        void SetStopFlag(bool value);

        event EventHandler FadeInFinished;

        event EventHandler FadeOutFinished;
    }
}
