/*
 * Offers a menu entry that, after the user confirms in a popup, clears the whole recent-apps list
 * and makes every recommended app visible again. TextInfo carries the popup's title, confirm label
 * and body. PopupCommon builds a two-button message box from it and can insert an app's title into
 * the body.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class ClearAllMenuItem : CommonMenuItem
	{
		private string instanceId;

		public ClearAllMenuItem(string id) : base()
		{
			this.VoiceType = Tizen.TV.Service.CoBA.BPI.MenuItem.VoiceMenuType.ClearAll;
			instanceId = id;
		}

		public override void Update()
		{
			this.Title = ResourceApps.Text(ResourceApps.TextType.RemoveAllTitle);
		}

		public override void OnSelected()
		{
			base.OnSelected();

			TextInfo textInfo = new TextInfo(ResourceApps.Text(ResourceApps.TextType.RemoveAllTitle), ResourceApps.Text(ResourceApps.TextType.RemoveAllTitle), ResourceApps.Text(ResourceApps.TextType.RemoveAllMessage));
			PopupCommon.ShowConfirmMessageBox(OnConfirmButtonSelected, textInfo);
		}

		private void OnConfirmButtonSelected()
		{
			// Runs only from the confirm button; cancelling leaves both lists untouched.
			Singleton<AppsRecentManager>.GetInstance().ClearAllCache(true);
			Singleton<AppsRecommendManager>.GetInstance().ShowItemAll();

			try
			{
				string comID = Component.ComponentID(CompAppsRecent.CLASS_ID, instanceId);

				List<Component> compList = new List<Component>();
				AppListManager.GetInstance().GetComponents(comID, ref compList);
			}
			catch (Exception e)
			{
				FSLogger.DebugC(e.Message);
			}
		}
	}

	internal class TextInfo
	{
		internal string title = null;
		internal string confirmButton = null;
		internal string contents = null;

		public TextInfo(string title, string button, string contents)
		{
			this.title = title;
			this.confirmButton = button;
			this.contents = contents;
		}
	}

	internal class PopupCommon
	{
		public static void ShowConfirmMessageBox(MessageBox.Button.ButtonSelectHandler handler, TextInfo textInfo, string instanceId = null)
		{

			try
			{
				string title = textInfo.title;
				string confirmButton = textInfo.confirmButton;
				string cancelButton = ResourceApps.Text(ResourceApps.TextType.Cancel);
				string contents = textInfo.contents;

				if (instanceId != null)
				{
					contents = ContentsText(instanceId, contents);
				}

				// The confirm button runs the caller's handler; the cancel button has no handler.
				List<MessageBox.Button> buttons = new List<MessageBox.Button>
				{
					new MessageBox.Button(confirmButton, handler),
					new MessageBox.Button(cancelButton, null)
				};

				MessageBox msgBox = new MessageBox(title, contents, buttons, 1, DimType.Dim);
				msgBox.Show();
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// Treats contents as a format string and fills it with the recent app's title, or with an
		/// empty string when the ID has no data. For example, contents "Remove {0}?" with title
		/// "News" gives "Remove News?". The title is read when the popup opens, before any confirm
		/// handler changes the recent list.
		/// </summary>
		private static string ContentsText(string instanceId, string contents)
		{
			AppsData data = Singleton<AppsRecentManager>.GetInstance().AppsDataById(instanceId);
			string title = "";
			if (data != null)
			{
				title = data.title;
			}

			contents = string.Format(contents, title);

			return contents;
		}
	}
}
