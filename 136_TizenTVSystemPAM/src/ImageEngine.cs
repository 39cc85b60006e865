/*
 * Contract for an engine that loads an image URL, then shows, hides and destroys it, reporting
 * each step through events.
 */
using System;

namespace Tizen.TV.System.PAM
{
    interface ImageEngine : DisplayEngine
    {
        void Prepare(string url);
        void Show();
        void Hide();
        void Destroy();
        void SetWindowController(WindowController windowController);

        event EventHandler OnShowFinished;

        event EventHandler OnHideFinished;

        event EventHandler OnStateChanged;
    }
}
