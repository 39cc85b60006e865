/*
 * Builds the JSON for a colour-tone setting element from its UI type and a dim flag. The flag is
 * the inverse of the enable value. Each Update regenerates UIJson through ResourceColorTone.Data
 * before calling the base Update.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
	internal sealed class ColorToneElement : SettingAcceleratorElementBase
	{
		private ResourceColorTone.UIType uiType;
		
		private bool flagDim = false;
		
		public ColorToneElement(Tizen.TV.Service.CoBA.Core.Component parent, ResourceColorTone.UIType type, bool enable)
			: base(parent)
		{
			FSLogger.DebugC("UIType: %s1, enable: %s2"
				, FSLogger.GetEnumName(type) 
				, enable ? "T" : "F");
			
			uiType = type;
			flagDim = !enable;
		}
		
		public override void Update()
		{
			this.UIJson = ResourceColorTone.Data(uiType, flagDim);
			FSLogger.DebugC("UIJson: %s1", this.UIJson);
			
			base.Update();
		}
		
		public override void UpdateEnable(bool enable)
		{
			// Only stores the flag, so the change shows after the next Update.
			flagDim = !enable;
		}
	}
}
