/*
 * Holds a function layer's title. It loads the preview-layer resource under FUNCLAYER_ plus the
 * parent's instance ID, for example FUNCLAYER_UHDBD, and falls back to the default title.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	internal class CompSourceFuncLayerElement : Element
	{
		/// <summary>
		/// Static, so all elements share one value: the default title of whichever
		/// CompSourceFuncLayer parent was constructed last.
		/// </summary>
		public static string DefaultTitle { get; protected set; } = "";
		public string title;

		public CompSourceFuncLayerElement(Entity entity) : base(entity, null)
		{
			if (Parent is CompSourceFuncLayer parent)
			{
				DefaultTitle = parent.DefaultTitle();
			}
		}

		public override void Update()
		{
			UIJson = ResourceSource.SourceLauncherPreviewLayer(ResourceKeyForFunctionLayer(Parent?.InstanceID));
			this.title = CompSourceCommon.ExtractTitle(DefaultTitle, UIJson, DefaultTitle);
		}

		private string ResourceKeyForFunctionLayer(string functionType)
		{
			return "FUNCLAYER_" + functionType;
		}
	}
}
