/*
 * Contract for a disposable video player: asynchronous start with cancellation, stop,
 * repositioning and access to its video window control, with events that report lifecycle steps
 * and errors.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.FLUX;
using Tizen.TV.NUI.VideoWindowControl;

namespace Com.Quavilor.TV.NotificationApp.Interfaces
{
    internal interface IVideoPlayer : IDisposable
    {
        IntPtr Handle { get; }
        System.Type Type { get; }

        event Action Started;
        event Action Stopped;
        event Action<string> ErrorOccured;
        event Action Prepared;
        event Action Playing;

        Task Start(CancellationToken ct);
        void Stop();
        void UpdatePosition(RotationType rotationType, UnitPosition unitPosition, UnitSize unitSize);
        IVideoWindowControl GetVideoWindowControl();
    }
}
