using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// The Source control related to source name and icon which show on top of the TV
	/// </summary>
	public class CompSourceAV : CompSourceBase
	{
		/// <summary>
		/// The Spec of this component.
		/// Developer must be create INSTNACE_ID for UIObject.
		/// Use ID form:
		///     "ComponentType.Owner.LayerGroup.Layer.Feature.Element" : "c/service.source.component.name"
		///         => CLASS_ID = "c/service.source.component"
		///         => INSTANCE_ID = "c/service.source.component.name"
		/// </summary>
		public static readonly string CLASS_ID = "s/source.layer.av";

		/// <summary>
		/// Lists the child components of an AV source; only the SetupTV layer type adds a child.
		/// </summary>
		private class CompSourceAVList : ComponentCache
		{
			private CompSourceAV avComponent;

			public CompSourceAVList(CompSourceAV component)
			{
				avComponent = component;
			}

			public override bool GetItems(out string[] items)
			{
				Boolean result = false;
				List<string> itemList = new List<string>();

				switch(avComponent.GetLayerType()) {
				case Globals.SourceLocation.AppLayerForSetupTV: {
					FSLogger.Info("[{0}] has SetupTV Layer.", avComponent.ID);
					itemList.Add(Component.ComponentID(Globals.SETUP_LAYER_CLASS_ID, "SetupTV"));
					result = true;
					break;}
				// Other layer types still succeed, with an empty item array.
				default:
					result = true;
					break;
				}

				items = itemList.ToArray();
				foreach (var item in items)
				{
					FSLogger.Debug("[{0}] : {1}", avComponent.ID, item);
				}

				return result;
			}
		}

		public CompSourceAV(Component parent, string instanceId, SourceInfo sourceInfo) : base(parent, CLASS_ID, instanceId, sourceInfo)
		{
			// Holds exactly one element, so CurrentElement always starts as that element.
			Elements = new Element[] {new CompSourceAVElement(this)};
			CurrentElement = Elements[0];
		}

		/// <summary>
		/// Create instance of this component
		/// </summary>
		/// <param name="parent">input : parent is your upper level. don't use it </param>
		/// <param name="instanceId">input : instance ID of this component</param>
		/// <returns>Returns instancebase object.</returns>
		public new static Component Alloc(Component parent, string instanceId)
		{
			return CompSourceBase.CreateSourceInstance(typeof(CompSourceAV), parent, instanceId);
		}

		public override void DoSourceChange()
		{
			// Without SourceInfo there is no source type to look up, so the change is refused.
			if(null == SourceInfo) {
				throw new Exception("Invalid Source Info : [" + ID + "]");
			}
			Tuple<string, string, string, string, string> resourceInfo;

			// If CurrentElement is not a CompSourceAVElement, this is null: the icon falls back to
			// the resource icon and the prefix title is null.
			CompSourceAVElement element = CurrentElement as CompSourceAVElement;

			ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.SubSource, SourceInfo.SourceType.ToString(), out resourceInfo);

			// The resource name is used only when DetectedName is null; otherwise the name is the
			// detected device name.
			CompSourceCommon.ChangeSource(this.InstanceID, new Tuple<string, string>((SourceInfo.DetectedName == null) ? resourceInfo.Item1 : SourceInfo.DetectedName,
					(element as CompSourceAVElement)?.sourceIconPath ?? resourceInfo.Item2), (element as CompSourceAVElement)?.prefixTitle,
				IsSupportMSLayer);
		}

		public override bool HasMbrAbility()
		{
			// When MBR is not supported, this returns false before SourceInfo is read.
			if (!SourceManager.GetInstance().IsMbrSupported())
			{
				return false;
			}
			SourceInfo sourceInfo = SourceInfo;
			// True only when SourceInfo exists and MbrActivityIndex is -2.
			return sourceInfo != null && (int)sourceInfo.MbrActivityIndex == -2;
		}

		/// <summary>
		/// Define the editability of AV Source Component
		/// </summary>
		/// <returns></returns>
		public override bool IsEditable()
		{
			// Always true, so the user can always hide the AV input.
			return true;
		}
	}
}
