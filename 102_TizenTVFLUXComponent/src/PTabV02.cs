using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// Class to indicate the vertical tab.
	/// <br />User can easily change the property and size for each color chip.
	/// </summary>
	public class PTabV02 : TabPresetBase
	{
		/// <summary>
		/// Constructor to include default resources and layout of vertical tab
		/// </summary>
		public PTabV02() : base()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			// Only the list is built; TabItemSize is left unset, so the tiles use their own size.
			this.CreateTabList("1-2", "Vertical");
		}
	}
}
