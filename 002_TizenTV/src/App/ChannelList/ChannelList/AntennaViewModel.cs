using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Broadcast.TVService.Types;
using TextResources = Tizen.TV.App.ChannelList.ChannelListTextResources.TextResources;
using static Tizen.TV.FLUX.Component.ListBase;
using static Tizen.TV.FLUX.Component.ListOption;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;

namespace Tizen.TV.App.ChannelList.ChannelList
{
	/// <summary>
	/// Binds a drop-down button to the antenna sources: shows the current one, fills the list on
	/// first open and raises AntennaChanged on selection.
	/// </summary>
	public class AntennaViewModel
	{
		private List<TvMode> antennaList;

		public event EventHandler<AntennaChangedArgs> AntennaChanged;
		private ButtonDropDown antennaButton = null;

		/// <summary>
		/// The button must not be null; every handler below dereferences it.
		/// </summary>
		public AntennaViewModel(ButtonDropDown antennaButtonFromXAML)
		{
			antennaButton = antennaButtonFromXAML;

			//default setting
			antennaButton.IndicatorDirection = ButtonDropDown.IndicatorDirectionType.Down;
			antennaButton.ListOptionType = ButtonDropDown.ListOptionTypes.Type01;
			antennaButton.ListOptionItemHeight = 9; //it depends list view list item
			antennaButton.ListOptionMaxWrapItemNum = 6;
			antennaButton.KeyEvent += OnDropDownButtonKeyEvent;
			antennaButton.Execute += OnDropDownButtonExecute;
			antennaButton.ListOptionItemClickEvent += ListOptionItemClickEvent;

			// The list option may not exist yet, so its handlers are hooked only when it does.
			ListOption listOption = antennaButton.GetListOption();
			if(listOption != null)
			{
				listOption.KeyEvent += OnListOptionKeyEvent;
				listOption.ItemClickEvent += OnListOptionItemClickEvent;
			}
		}

		/// <summary>
		/// Antenna button on left menu shows the current antenna
		/// </summary>
		public void LoadAntenna()
		{
			Logger.Performance("[BEGIN] LoadAntenna");
			Logger.Debug("------------- start");
			// Sets the label before fetching the list, so the current antenna shows even when the
			// button ends up disabled.
			antennaButton.Text = TextResources.Resources.ResourceManager.GetString(TVSUtil.GetAntennaName(TVSUtil.GetAntenna()));
			Logger.Performance("[BEGIN] LoadAntenna::GetAntennaList");
			// LoadAntenna must run before the list is opened or an item is chosen; those paths
			// index antennaList.
			antennaList = TVSUtil.GetAntennaList();
			Logger.Performance("[END] LoadAntenna::GetAntennaList");
			// With zero or one source there is nothing to switch to, so the button is disabled.
			if (antennaList.Count <= 1)
			{
				Logger.Debug($"disable antennaButton because antennaList.Count={antennaList.Count} <=1");
				antennaButton.Disabled = true;
			}
			Logger.Debug("------------- end");
			Logger.Performance("[END] LoadAntenna");
		}

		/// <summary>
		/// Occurs when an user selects list option item.
		///
		/// ccl:ListOption.ItemClickEvent event handler
		/// </summary>
		private void OnListOptionItemClickEvent(object sender, ItemClickEventArgs arg)
		{
			Logger.Debug($"arg.ItemIndex = {arg.ItemIndex}, arg.Type={arg.Type}");
			if (arg.Type == "Execute" || arg.Type == "Click")
			{
				Logger.Debug("");
				// The index is range-checked because the list option can report -1 or an index
				// outside antennaList.
				if (arg.ItemIndex >= 0 && arg.ItemIndex < antennaList.Count)
				{
					Logger.Debug($"selected tvmode={antennaList[arg.ItemIndex].antennaMode},{antennaList[arg.ItemIndex].serviceMode}");
					TVSUtil.SetAntenna(antennaList[arg.ItemIndex]);
					antennaButton.Text = TextResources.Resources.ResourceManager.GetString(TVSUtil.GetAntennaName(antennaList[arg.ItemIndex]));
					// Raised only after SetAntenna and the label update, so listeners see the new
					// source already active; fails if no listener is attached.
					AntennaChanged.Invoke(this, new AntennaChangedArgs(antennaList[arg.ItemIndex]));
				}
				// Hides the list whether or not the index was valid.
				antennaButton.HideListOption();
			}
		}

		/// <summary>
		/// antennaButton's key event
		/// When Return key from keyboard is pressed down, call ShowListOption()
		/// </summary>
		private bool OnDropDownButtonKeyEvent(object source, View.KeyEventArgs e)
		{
			Logger.Debug("");
			// Key-up is consumed; key-down returns false so the button still handles it.
			if (e.Key.State == Key.StateType.Up)
			{
				return true;
			}
			else
			{
				if (e.Key.State == Key.StateType.Down)
				{
					if (e.Key.KeyPressedName == "Return")
					{
						ShowListOption();
					}
				}
				return false;
			}
		}

		/// <summary>
		/// antennaButton's execute event - when enter button is pressed on dropdown
		/// </summary>
		private void OnDropDownButtonExecute(object sender, Tizen.TV.FLUX.Component.Component.ExecuteEventArgs e)
		{
			Logger.Debug("");
			ShowListOption();
		}

		/// <summary>
		/// _antennaButton.ListOption show list option
		/// </summary>
		private void ShowListOption()
		{
			Logger.Debug($"antennaButton.GetListOption()?.Visibility={antennaButton.GetListOption()?.Visibility}");
			if (antennaButton.Disabled == true)
			{
				Logger.Debug($"Antenna button is disabled");
			}
			else if (antennaButton.GetListOption()?.Visibility == false)
			{
				// Items are built only once, on the first open, from antennaList; later changes to
				// that list are not reflected.
				if (antennaButton.GetListOption()?.NumOfItem == 0)
				{
					Logger.Debug($"Add items");
					List<ListOption.ItemData> data = new List<ListOption.ItemData>();
					foreach (TvMode tvmode in antennaList)
					{
						Logger.Debug($"tvmode={tvmode}");
						ListOption.ItemData itemData = new ListOption.ItemData();
						itemData.MainText = TextResources.Resources.ResourceManager.GetString(TVSUtil.GetAntennaName(tvmode));
						Logger.Debug("itemData.MainText=" + itemData.MainText);
						data.Add(itemData);
					}
					Logger.Debug($"data={data}");
					antennaButton.UpdateListOptionData(data);
					antennaButton.UpdateLayout();
					Logger.Debug($"antennaButton.ListOptionType={antennaButton.ListOptionType}");//for debugging
				}
				antennaButton.ShowListOption();
				// Focus is set after showing; IndexOf gives -1 when the current antenna is not in
				// the list.
				antennaButton.ListOptionFocusedItemIndex = antennaList.IndexOf(TVSUtil.GetAntenna());
			}
		}

		/// <summary>
		/// listOption's key event
		/// When Back key from keyboard is pressed down, hide List Option
		/// </summary>
		/// <returns>false -> It will be handled by base type key event</returns>
		private bool OnListOptionKeyEvent(object sender, View.KeyEventArgs e)
		{
			Logger.Debug("");
			if (e.Key.State == Key.StateType.Down)
			{
				// Only Back on key-down closes the list and returns focus to the button; other
				// keys fall through.
				if (e.Key.KeyPressedName == "XF86Back")
				{
					ListOption listOption = sender as ListOption;
					if (listOption != null)
					{
						antennaButton.HideListOption();
						FocusManager.Instance.SetCurrentFocusView(antennaButton); //it could be also in OnListOptionItemClickEvent
					}
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// _antennaButton.ListOption ItemClickEvent
		/// </summary>
		private void ListOptionItemClickEvent(object sender, ItemClickEventArgs e)
		{
			//save selected back selectedItemIndex
			Logger.Debug("");
			ButtonDropDown button = sender as ButtonDropDown;
			if (button != null)
			{
				ListOption listOption = button.GetListOption();
				if (listOption != null)
				{
					// Stores the clicked index so the list reopens with it selected.
					listOption.SelectItemIndex = e.ItemIndex;
				}
			}

			antennaButton.HideListOption();
			FocusManager.Instance.SetCurrentFocusView(antennaButton); //it could be also in OnListOptionItemClickEvent
		}
	}

	/// <summary>
	///  Channel Mode is changed with _changeToChannelMode result
	/// </summary>
	public class AntennaChangedArgs : EventArgs
	{
		public AntennaChangedArgs(TvMode _tvmode)
		{
			tvMode = _tvmode;
		}

		public TvMode tvMode { get; set; }
	}
}
