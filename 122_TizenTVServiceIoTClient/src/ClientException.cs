using System;
using System.Linq;

namespace Tizen.TV.Service.IoT.Client
{
	/// <summary>
	/// Runtime exception from the Tizen.TV.Service.IoT API
	/// </summary>
	public class ClientException: System.Exception
	{
		internal ClientException()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Tizen.TV.Service.IoT.Client.ClientException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		public ClientException(string message): base(message) {
			// Every message-bearing construction is logged at error level, even when the exception
			// is later caught.
			Log.Error(Constant.tag, "Exception: " + message);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Tizen.TV.Service.IoT.Client.ClientException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="inner">Inner.</param>
		public ClientException(string message, System.Exception inner): base(message, inner) {
			// inner must be non-null here, because ToString is called on it.
			Log.Error(Constant.tag, "Exception: " + message + "inner: " + inner.ToString());
		}
	}
}
