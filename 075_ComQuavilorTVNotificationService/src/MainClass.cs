/*
 * Runs NotificationServiceApp until Run returns, then disposes it.
 */
using Tizen.Applications;


namespace Com.Quavilor.TV.NotificationServiceApp
{
	class MainClass
	{
		static void Main(string[] args)
		{
			NotificationServiceApp app = new NotificationServiceApp();
			app.Run(args);
			app.Dispose();
		}
	}
}
