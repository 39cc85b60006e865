/*
 * Decides whether LiveTV actions may go ahead and shows the notices users see when they can't.
 * CheckSelectedAction blocks HDMI-sourced actions while the source service isn't ready and shows
 * an error message box. IsExceptCaseOfAutoPlay blocks PIG autoplay for non-TV-Plus TV sources
 * while a recording rules out channel changes, and shows a toast. All texts come from
 * ResourceLiveTV, which Factory prepares after loading the resource assemblies.
 */
using System;
using System.Runtime.Loader;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
	public static class ExceptionCase
	{
		/// <summary>
		/// Returns false only for an HDMI parameter while the source service reports not ready,
		/// after showing the message box; every other case returns true. param must be non-null.
		/// </summary>
		public static bool CheckSelectedAction(string classID, LiveTVParameter param)
		{
			if (param.Source == ParamSource.HDMI && SourceManager.GetInstance().IsSourceServiceReady() == false) {
				FSLogger.ErrorC("SourceService is not ready yet. Show Info MsgBox.");
				ShowMsgSourceServiceNotReady();
				return false;
			}

			return true;
		}

		public static void ShowMsgUseMbrRemote()
		{
			// Any exception from text lookup, formatting or display is logged and swallowed, so
			// callers never see it.
			try {
				string smartRemote = ResourceLiveTV.Text(ResourceLiveTV.TextType.USE_MRC);
				// Stops without showing a box, because the remote name is the only format argument
				// for the body text.
				if (smartRemote == null) {
					FSLogger.ErrorC("smartRemote is null");
					return;
				}

				string title = ResourceLiveTV.Text(ResourceLiveTV.TextType.NOT_AVAIL);
				string body = ResourceLiveTV.Text(ResourceLiveTV.TextType.RMCMOTION_INFO);
				// The body text is a composite format string, and its {0} placeholder receives the
				// remote name.
				body = string.Format(body, smartRemote);

				var buttons = new List<Tizen.TV.Service.CoBA.BPI.MessageBox.Button>();
				buttons.Add(new Tizen.TV.Service.CoBA.BPI.MessageBox.Button(ResourceLiveTV.Text(ResourceLiveTV.TextType.CLOSE), null));
				MessageBox msgbox = new MessageBox(title, body, buttons, 0);
				msgbox.Show();
			} catch (Exception e) {
				FSLogger.ErrorC("Can't show message box %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
			}
		}

		public static void ShowMsgSourceServiceNotReady()
		{
			var buttons = new List<MessageBox.Button>();
			buttons.Add(new MessageBox.Button(ResourceLiveTV.Text(ResourceLiveTV.TextType.CLOSE), null));
			string title = ResourceLiveTV.Text(ResourceLiveTV.TextType.ERR);
			string body = ResourceLiveTV.Text(ResourceLiveTV.TextType.EXCEPTION_TITLE);
			var msgbox = new MessageBox(title, body, buttons, 0);
			msgbox.Show();
		}
		public static bool IsExceptCaseOfAutoPlay(PIGData data)
		{
            // True means autoplay is suppressed and the toast was shown. For example, a
            // non-TV-Plus TV source whose channel can't change during recording returns true; any
            // other source type returns false.
            if (data.SourceType == SourceType.TV && !data.IsTVPlus && !LiveTVUtil.IsChChangeAvailableOnRecording(data.ActionData))
            {
                ShowToastPIGAutoPlayNotAvailable();
                return true;
            }
            return false;
		}

		private static void ShowToastPIGAutoPlayNotAvailable()
		{
			new ToastPopup(ResourceLiveTV.Text(ResourceLiveTV.TextType.CHGCH_NOT_AVAIL_REC)).Show();
		}

		public static void ShowRecordingStarted()
		{
			// The "recording" text and the channel-change notice are joined with one space into a
			// single toast.
			new ToastPopup(ResourceLiveTV.Text(ResourceLiveTV.TextType.RECORDING) + " " + ResourceLiveTV.Text(ResourceLiveTV.TextType.CHGCH_NOT_AVAIL_REC)).Show();
		}
	}
}
