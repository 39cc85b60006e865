using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// The live TV tile of the source list ("TV" or "TVPLUS" instance), shown by a CompSourceTVElement.
	/// </summary>
	public class CompSourceTV : CompSourceBase
	{
		public static readonly string CLASS_ID = Globals.CLASS_ID_TV;

		public CompSourceTV(Component parent, string instanceId, SourceInfo sourceInfo) : base(parent, CLASS_ID, instanceId, sourceInfo)
		{
			Elements = new Element[] {new CompSourceTVElement(this)};
			CurrentElement = Elements[0];
		}

		/// <summary>
		/// Create instance of this component
		/// </summary>
		public new static Component Alloc(Component parent, string instanceId)
		{
			return CompSourceBase.CreateSourceInstance(typeof(CompSourceTV), parent, instanceId);
		}

		public override void DoSourceChange()
		{
			if(null == SourceInfo) {
				throw new Exception("Invalid Source Info : [" + ID + "]");
			}
			CompSourceTVElement element = CurrentElement as CompSourceTVElement;
			CompSourceCommon.ChangeSource(this.InstanceID, element?.tvKeyEnabled == true ? new Tuple<string, string>(element.tvKeyOperatorName, element.tvKeyIconPath) : null,
				null, IsSupportMSLayer);
		}
	}
}
