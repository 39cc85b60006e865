/*
 * Implements a source component with one element that switches source through
 * CompSourceCommon.ChangeSource. It uses the resource title and icon for its source type unless
 * the element supplies its own icon. It reports MBR ability only when MBR is supported and the
 * source's activity index is Last, and a nested cache lists one SetupTV child for the SetupTV
 * layer type.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// CompSource Component
	/// </summary>
	public class CompSourceComponent : CompSourceBase
	{
		public static readonly string CLASS_ID = "s/source.layer.comp";

		public CompSourceComponent(Component parent, string instanceId, SourceInfo sourceInfo)
			: base(parent, CLASS_ID, instanceId, sourceInfo)
		{
			this.Elements = new Element[] {
				new CompSourceComponentElement(this)
			};
			// The only element becomes current, so DoSourceChange can read its icon path and
			// prefix title.
			this.CurrentElement = this.Elements[0];
		}


		public static Component Alloc(Component parent, string instanceId)
		{
			return CreateSourceInstance(typeof(CompSourceComponent), parent, instanceId);
		}

		public override void DoSourceChange()
		{
			if (SourceInfo == null)
			{
				throw new Exception("Invalid Source Info : [" + this.ID + "]");
			}

			CompSourceComponentElement element = this.CurrentElement as CompSourceComponentElement;

			ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.TV_SOURCE, SourceInfo.SourceType.ToString(), out Tuple<string, string, string, string, string> resourceInfo);

			// The title is resourceInfo.Item1 when no name was detected, and the source type's
			// name otherwise. The element's icon path is used over resourceInfo.Item2 whenever it
			// is not null.
			CompSourceCommon.ChangeSource(
				InstanceID,
				new Tuple<string, string>(SourceInfo.DetectedName == null ? resourceInfo.Item1 : SourceInfo.SourceType.ToString(),
				element?.sourceIconPath ?? resourceInfo.Item2
				),
				element?.prefixTitle,
				IsSupportMSLayer
			);
		}

		public override bool HasMbrAbility()
		{
			bool ret = false;
			// When the source manager reports MBR as unsupported, the result is false whatever the
			// source info holds.
			if (SourceManager.GetInstance().IsMbrSupported() == false)
			{
				ret = false;
			}
			else
			{
				// A null SourceInfo compares as null against Last, which also yields false.
				ret = SourceInfo?.MbrActivityIndex == SourceMbrActivityIndex.Last;
			}
			
			return ret;
		}

		public override bool IsEditable()
		{
			return true;
		}

		private class CompSourceComponentList : ComponentCache
		{
			private CompSourceComponent componentComponent;

			public CompSourceComponentList(CompSourceComponent component)
			{
				this.componentComponent = component;
			}

			/// <summary>
			/// Returns true for every layer type. Only the SetupTV layer yields an item, the
			/// SETUP_LAYER_CLASS_ID component with instance SetupTV; any other type yields an empty
			/// array.
			/// </summary>
			public override bool GetItems(out string[] items)
			{
				bool ret = false;

				List<string> itemList = new List<string>();
				switch (componentComponent.GetLayerType())
				{
					case Globals.SourceLocation.AppLayerForSetupTV:
						FSLogger.InfoC($"[{componentComponent.ID}] has SetupTV Layer.");
						itemList.Add(Component.ComponentID(Globals.SETUP_LAYER_CLASS_ID, "SetupTV"));

						ret = true;
						break;
					default:
						ret = true;
						break;
				}


				items = itemList.ToArray();
				foreach (string componentID in items)
				{
					FSLogger.DebugC($"[{componentComponent.ID}] : {componentID}");
				}
				return ret;
			}
		}
	}
}
