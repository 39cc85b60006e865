using System;
using System.Runtime.Serialization;
namespace Tizen.TV.Broadcast.TVService.API.Bridges {
	/// <summary>
	/// The TVSDisposable class provides functions to be disposed by GC.
	/// </summary>
	/// <since_tizen> 3 </since_tizen>
	internal class TVSDisposable : IDisposable {
		/// <summary>
		/// Guards only the id assignment; the zero check before it is read without the lock.
		/// </summary>
		private static readonly object locker = new object();
		private const long INVALID_TRACE_ID = 0;
		private static long nextTraceId = INVALID_TRACE_ID;
		private long _traceId;

		internal long traceId {
			get {
				Logger.Debug("traceId");
				if (_traceId == INVALID_TRACE_ID) {
					lock (locker) {
						Logger.Debug("Assign trace id");
						//Because the next id begins from 1, it cannot be 0 (0 is invalid id)
						_traceId = ++nextTraceId;
					}
				}

				return _traceId;
			}
		}

		public TVSDisposable() {
			_traceId = INVALID_TRACE_ID;
			// Registers every instance with TVServiceAPI; only Dispose removes it, as there is no
			// finalizer.
			TVServiceAPI.Instance().AddTVSDisposable(this);
			Logger.Debug("Create TVSDisposable object");
		}

		private bool disposedValue = false; // To detect redundant calls

		/// <summary>
		/// Releases all resources used by this TVSDisposable class.
		/// </summary>
		/// <param name="disposing">Whether or not disposing was successful.</param>
		protected virtual void Dispose(bool disposing) {
			Logger.Debug($"Dispose(%{disposing})");
			if (!disposedValue) {
				if (disposing) {
					// Free any other managed objects here.
				}

				// Free any unmanaged objects here.
				TVServiceAPI.Instance().RemoveTVSDisposable(this);
				Logger.Debug("Destroy TVSDisposable object");
				// Set after removal, so repeated Dispose calls unregister only once.
				disposedValue = true;
			}
		}

		/// <summary>
		/// Release all resources used by this TVSDisposable class
		/// </summary>
		public virtual void Dispose() {
			Logger.Debug("Dispose");
			Dispose(true);
		}

	}
}
