/*
 * Defines a disposable query that writes the broadcaster for a given TvMode into a ref argument
 * and returns an int status.
 */
using System;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Interface
{
    /// <summary>
    /// IServiceOperatorSpecControl interface.
    /// </summary>
    public interface IServiceOperatorSpecControl : IDisposable
    {
        int GetBroadcaster(TvMode tvMode, ref BroadCaster broadcaster);
    }
}
