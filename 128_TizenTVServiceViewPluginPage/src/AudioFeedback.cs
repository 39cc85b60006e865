namespace Tizen.TV.Service.ViewPlugin.Page
{

	using global::System;
	using global::System.Threading;
	using global::System.Collections.Generic;
	
	using Tizen.TV.Service.CoBA.Common;
	using Tizen.TV.System.Manager;

	/// <summary>
	/// AudioFeedback - To PlayAudio to feedback the events.
	/// </summary>
	public class AudioFeedback : Singleton<AudioFeedback>
	{
		/// <summary>
		/// Audio Pattern.
		/// </summary>
		public enum Pattern
		{
			/// <summary>Move navigation.</summary>
			MoveNavigation = 'A',
			/// <summary>Select The Option.</summary>
			Select = 'E',
			/// <summary> HomeScreen Open</summary>
			Home_Open = 'Z',
			/// <summary> HomeScreen Close </summary>
			Home_Close = 'Y'
		}

		public static AudioFeedback audioFeedback = null;

		/// <summary>
		/// Checks the feedback library is initialized.
		/// </summary>
		private bool isInitialized = false;

		/// <summary>
		/// Stop Thread.
		/// </summary>
		private bool escape = false;

		/// <summary>
		/// Sem for waiting MoveNavigation.
		/// </summary>
		Semaphore semPlayMoveNavigation = new Semaphore(0, 100);

		/// <summary>
		/// List for MovenNavigation
		/// </summary>
		private List<Pattern> listAudio = new List<Pattern>();

		/// <summary>
		/// The power manager. check current state
		/// </summary>
		FSPowerManager powerManager = new FSPowerManager();

		/// <summary>
		/// Constructor
		/// </summary>
		private AudioFeedback()
		{
			// A zero result counts as success; isInitialized only decides whether the destructor
			// deinitializes.
			if (Feedback.FeedbackInitialize() == 0) {
				isInitialized = true;
			}

			Thread t = new Thread(m_Main);
			t.Start();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~AudioFeedback()
		{
			semPlayMoveNavigation.Release();
			escape = true;
			if (isInitialized) {
				Feedback.FeedbackDeinitialize();
			}
		}

		/// <summary>
		/// Play the audio pattern.
		/// </summary>
		/// <param name="pattern">Pattern.</param>
		public void Play(Pattern pattern)
		{
			try
			{
				FSLogger.DebugC("pattern : %s1", FSLogger.GetEnumName(pattern));
				FSPowerManager.State powerState = powerManager.PowerState();
				FSLogger.DebugC("powerState : %s1", FSLogger.GetEnumName(powerState));
				// Cues are dropped silently in every power state other than ON.
				if (powerState == FSPowerManager.State.ON) {
					Feedback.FeedbackPlay((FeedbackPattern)pattern);
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// Focus changed.
		/// </summary>
		public void FocusChanged()
		{
			// Focus ticks are queued only while the screen is shown.
			if (CurrentState.Shown) {
				using (new CheckTime("Play:" + Pattern.MoveNavigation)) {
					try {
						lock (listAudio) {
							listAudio.Add(Pattern.MoveNavigation);
							// Each queued entry gets one semaphore count. The limit is 100 pending
							// counts; a Release beyond that throws, and the catch below logs it.
							semPlayMoveNavigation.Release();
						}
					}
					catch (Exception e) {
						FSLogger.Exception(e);
					}
				}
			}
		}

		/// <summary>
		/// Finish this instance.
		/// </summary>
		public void Finish()
		{
			FSLogger.DebugC("Finish %s1", (escape ? "T" : "F"));
			if (!escape) {
				escape = true;
				// Escape is set before the Release so the woken worker sees it right after WaitOne
				// and leaves the loop instead of playing.
				semPlayMoveNavigation.Release();
			}
			FSLogger.DebugC("Finish");
		}

		/// <summary>
		/// The Thread.
		/// </summary>
		private void m_Main()
		{
			FSThread.SetName("AudFeedback");
			while (!escape)
			{
				// Blocks until either a focus move or Finish releases a count; the escape check
				// that follows tells the two apart.
				semPlayMoveNavigation.WaitOne();
				if (escape == true)
				{
					FSLogger.DebugC("AudioFeedbackThread Escape");
					break;
				}
				if (listAudio.Count > 0)
				{
					// One entry is consumed per wake-up; the stored value is not read, so
					// MoveNavigation is what plays.
					listAudio.RemoveAt(0);
					Play(Pattern.MoveNavigation);
				}
			}
			FSLogger.DebugC("AudioFeedbackThread Terminated");
		}

	}

}
