/*
 * Builds the UI data for the recent tile from a PIGData: the one passed in, or for a default
 * element its own empty RecentPIGData. SetTitle picks the caption and icon from app status,
 * auto-play and tuner support, and a config value. SetUIData picks the view type and flags, and
 * the icon overrides give the default element its own artwork. A static counter lets only the
 * first non-default element to fill UI data report a cold boot.
 */
using BPI = Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
	public class RecentPIGElement : PIGElementBase
	{
		/// <summary>
		/// Static, so shared by every instance: 0 until the first non-default SetUIData, then 1
		/// thereafter.
		/// </summary>
		private static int init = 0;
		private bool defaultElement = false;

		public RecentPIGElement(BPI.Entity component, PIGData data, bool defaultElement) : base(component, data)
		{
			this.defaultElement = defaultElement;
		}

		protected override bool UpdateTileData()
		{
			// A default element never refreshes through the base; it creates an empty
			// RecentPIGData once and reports success.
			if (defaultElement)
			{
				if(tileData == null)
				{
					this.tileData = new RecentPIGData();
				}
				FSLogger.DebugC("Use default tileData");
				return true;
			}
			else
			{
				return base.UpdateTileData();
			}
		}

		protected override void SetTitle(ref UIDataPIGCh uiData)
		{
			uiData.extension.is_progress = "0";
			// Apps show their title and return early, so they never get the default element's
			// tvplus_text.
			if(tileData.GetPIGDataType() == PIGDataType.App)
			{
				uiData.title = tileData.AppTitle;
				return;
			}

			if (!LiveTVUtil.IsPIGAutoPlaySupport)
			{
				uiData.extension.title_display_mode = "AlwaysOn";
				int notSupportUI;

				FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PIG_STARTUP_NOT_SUPPORT_UI, out notSupportUI);
				// TV shows No Signal when the config value is zero or less, or when ActionData is
				// empty. For example, config 1 with ActionData set goes to SetTitleForNoAutoPlay
				// instead.
				if ((tileData.SourceType == SourceType.TV) && (notSupportUI <= 0 || string.IsNullOrEmpty(tileData.ActionData)))
				{
					uiData.title = ResourceLiveTV.Text(ResourceLiveTV.TextType.NoSignal); // "No Signal";
					uiData.focused_icon = GetNoSignalImagePath();
				} else
				{
					SetTitleForNoAutoPlay(ref uiData);
				}
			}
			else
			{
				// With auto-play but no tuner, a TV source shows Recommended when the config value
				// is positive and No Signal otherwise. All other cases use the source name.
				if (!LiveTVUtil.IsTunerSupport && tileData.SourceType == SourceType.TV)
				{
					uiData.extension.title_display_mode = "UnfocusedOnly";
					int notSupportUI;

					FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PIG_STARTUP_NOT_SUPPORT_UI, out notSupportUI);
					if (notSupportUI > 0)
					{
						uiData.title = ResourceLiveTV.Text(ResourceLiveTV.TextType.Recommended); //"Recommended";
						uiData.focused_icon = GetDefaultFocusedIconPath();
					}
					else
					{
						uiData.title = ResourceLiveTV.Text(ResourceLiveTV.TextType.NoSignal); // "No Signal";
						uiData.focused_icon = GetNoSignalImagePath();
					}
				}
				else
				{
					SetTitleBySourceName(ref uiData);
				}
			}

			if(defaultElement)
			{
				uiData.extension.tvplus_text = ResourceLiveTV.Text(ResourceLiveTV.TextType.Recommended); // "Recommended";
			}
		}

		protected override void SetUIData(ref UIDataPIGCh uiData)
		{
			if (tileData.GetPIGDataType() == PIGDataType.App)
			{
				uiData.uiJsonType = UIDataPIGCh.VirtualScreenView;
				uiData.extension.app_id = tileData.AppID;
				uiData.extension.app_store_id = tileData.AppStoreID;
				uiData.extension.is_lock = tileData.IsAppLocked();
				uiData.extension.app_play = tileData.IsAppPlayable();
			}
			else
			{
				uiData.uiJsonType = UIDataPIGCh.HomeVideoPreview;
			}

			uiData.extension.is_recent = true;
			// The first non-default element marks cold boot and posts an event that refreshes the
			// parent CompPIGRecent's current element and item. Later calls, and every default
			// element, get false.
			if(!defaultElement && init == 0)
			{
				uiData.extension.is_coldboot = true;
				init = 1;
				FSEventManager.Send((obj) => {
					FSLogger.DebugC("%s1 update coldboot", this.Parent.ID);
					(this.Parent as CompPIGRecent)?.CurrentElement.Update();
					(this.Parent as CompPIGRecent)?.UpdateItem();
				});
			}
			else
			{
				uiData.extension.is_coldboot = false;
			}

			// The as-cast yields null when tileData is not a RecentPIGData, leaving recent_time
			// null.
			uiData.extension.recent_time = (tileData as RecentPIGData)?.GetRecentUpdatedTime();
			SetNoInfoDisplay(ref uiData);
		}

		protected override string GetDefaultFocusedIconPath()
		{
			if (defaultElement)
			{
				// Only the default element switches artwork with auto-play support; others always
				// use the HOME thumbnail.
				return LiveTVUtil.IsPIGAutoPlaySupport ? ResourceLiveTV.RESOURCE_BASE_PATH + "recent_black.png" : ResourceHelper.GetResourcePath("home_i_icon_recent_normal_thumbnail.webp", "HOME/");
			}
			else
			{
				return ResourceHelper.GetResourcePath("home_i_icon_recent_normal_thumbnail.webp", "HOME/");
			}
		}

		protected override string GetDefaultUnfocusedIconPath()
		{
			if (defaultElement)
			{
				return ResourceHelper.GetResourcePath("home_i_icon_recent_normal_thumbnail.webp", "HOME/");
			}
			else
			{
				return base.GetDefaultUnfocusedIconPath();
			}
		}

		protected override string GetNoSignalImagePath()
		{
			return ResourceHelper.GetResourcePath("home_i_icon_no_signal_thumbnail.webp", "HOME/");
		}

		private void SetNoInfoDisplay(ref UIDataPIGCh uiData)
		{
			uiData.extension.info_display = false;
		}

		void SetTitleForNoAutoPlay(ref UIDataPIGCh uiData)
		{
			uiData.extension.is_progress = "0";
			// A program name with a channel number fills the channel fields and leaves the title
			// unset. A number alone becomes the title. Without a number, even when there is a
			// program name, the source name is used.
			if (!string.IsNullOrEmpty(tileData.ProgramName) && !string.IsNullOrEmpty(tileData.ChannelNumber))
			{
				uiData.channel_name = tileData.ProgramName;
				uiData.channel_number = tileData.ChannelNumber;
			}
			else if (!string.IsNullOrEmpty(tileData.ChannelNumber))
			{
				uiData.title = tileData.ChannelNumber;
			}
			else
			{
				SetTitleBySourceName(ref uiData);
			}
		}
	}
}
