/*
 * Lists the function children of a function layer from a fixed table of names per layer type.
 * UHDBD keeps every name, while the other types keep only names whose key is supported in the MBR
 * key map for the parent source. Each kept name becomes a CompSourceFunction component ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	internal class CompSourceFuncLayerList : ComponentCache
	{
		private static readonly Dictionary<CompSourceFuncLayer.Type, List<string>> FunctionList = new Dictionary<CompSourceFuncLayer.Type, List<string>>
		{
			[CompSourceFuncLayer.Type.UHDBD] = new List<string>
			{
				"UHDBDPlayDisc",
				"UHDBDDiscMenu",
				"UHDBDTitleMenu",
				"UHDBDTools",
				"UHDBDSettings",
				"UHDBDConnectedDevice",
				"UHDBDOpenCloseTray",
				"UHDBDPower",
			},
			[CompSourceFuncLayer.Type.BD] = new List<string>
			{
				"DiskTray",
				"Tools"
			},
			[CompSourceFuncLayer.Type.HTS] = new List<string>
			{
				"Source",
				"SoundMode",
				"DiskTray",
				"Tools"
			},
			[CompSourceFuncLayer.Type.STB] = new List<string>
			{
				"Record"
			},
		};

		private CompSourceFuncLayer funcLayerComponent = null;

		public CompSourceFuncLayerList(CompSourceFuncLayer component)
		{
			this.funcLayerComponent = component;
		}

		public override bool GetItems(out string[] items)
		{
			// The instance ID must parse to one of the four table keys; Unknown has no entry, so
			// the indexer throws.
			CompSourceFuncLayer.Type layerType = CompSourceFuncLayer.FunctionLayerType(this.funcLayerComponent.InstanceID);

			items = FunctionList[layerType]
				.Where(function =>
				{
					if (layerType == CompSourceFuncLayer.Type.UHDBD)
					{
						return true;
					}
					SourceInfo sourceInfo;
					// Source info is looked up by the parent component's instance ID, once for
					// each function name.
					SourceManager.GetInstance().GetSourceInfo(funcLayerComponent.Parent.InstanceID, out sourceInfo);
					if (null == sourceInfo)
					{
						FSLogger.DebugC("sourceInfo is null");
						return false;
					}

					// Each name must also be a CompSourceFunction.Type member, and its numeric
					// value indexes the key map. For example, STB's Record is kept only if the map
					// holds true at that position.
					CompSourceFunction.Type type = (CompSourceFunction.Type)Enum.Parse(typeof(CompSourceFunction.Type), function);
					bool[] supportedKeyMap = Singleton<MbrManager>.GetInstance().GetSupportedKeyMap(sourceInfo.SourceType, (int)sourceInfo.MbrActivityIndex);

					if (null == supportedKeyMap)
					{
						FSLogger.DebugC("supportedKeyMap is null");
						return false;
					}
					return supportedKeyMap[(int)type];
				})
				.Select(function => Component.ComponentID(CompSourceFunction.CLASS_ID, function))
				.ToArray();

			// Always true; an empty array means that no function passed the filter.
			return true;
		}
	}
}
