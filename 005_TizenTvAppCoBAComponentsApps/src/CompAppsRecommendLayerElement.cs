/*
 * Single non-focusable element whose UI JSON comes from the resource library's RECOMMEND_LAYER
 * layout at index 0. It is rebuilt on every Update.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Apps 
{
	internal class CompAppsRecommendLayerElement : Element
	{
		//////////////////
		// Constructorr & Finalizer
		//////////////////

		public CompAppsRecommendLayerElement(Entity parent) : base(parent)
		{
			//Initialization
			Focusable = false;
		}
		//////////////////
		// Public 
		//////////////////

		public override void Update()
		{
			UIJson = UIData();
		}

		//////////////////
		// Private
		//////////////////

		private string UIData()
		{
			return ResourceApps.Data( ResourceApps.UIType.RECOMMEND_LAYER, 0);
		}
	}	
}
