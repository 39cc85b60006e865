/*
 * Implements the DVI source component, which owns one element and switches source through
 * CompSourceCommon.ChangeSource. The title and icon come from the resource entry for its source
 * type.
 */
using Tizen.TV.Service.CoBA.Common;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// CompSourceDVI 컴포넌트.
	/// DVI 소스를 지원하는 환경에서 사용될 수 있다.
	/// </summary>
	public class CompSourceDVI : CompSourceBase
	{
		public static readonly string CLASS_ID = "s/source.layer.dvi";


		public CompSourceDVI(Component parent, string instanceId, SourceInfo sourceInfo) : base(parent, CLASS_ID, instanceId, sourceInfo)
		{
			Elements = new Element[] { new CompSourceDVIElement(this) };

			this.CurrentElement = this.Elements[0];
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return CreateSourceInstance(typeof(CompSourceDVI), parent, instanceId);
		}

		public override void DoSourceChange()
		{
			if (SourceInfo == null)
			{
				throw new Exception("Invalid Source Info : [" + this.ID + "]");
			}

			CompSourceDVIElement element = this.CurrentElement as CompSourceDVIElement;

			ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.TV_SOURCE, SourceInfo.SourceType.ToString(), out Tuple<string, string, string, string, string> resourceInfo);
			// A missing resource entry is logged and the change is abandoned rather than called
			// without a title or icon.
			if (resourceInfo == null)
			{
				FSLogger.ErrorC($"[{this.ID}] resourceInfo is null");
				return;
			}

			// With no detected name, the title appends the instance ID from its fourth character
			// on. For example, DVI2 adds "2", an ID of exactly three characters adds nothing, and
			// a shorter ID makes Substring throw. With a detected name, the source type's name is
			// used.
			CompSourceCommon.ChangeSource(
				InstanceID,
				new Tuple<string, string>(SourceInfo.DetectedName == null ? resourceInfo.Item1 + this.InstanceID.Substring(3) : SourceInfo.SourceType.ToString(),
				element?.sourceIconPath ?? resourceInfo.Item2
				),
				element?.prefixTitle,
				IsSupportMSLayer
			);
		}

		public override void Run(int syncCount = 0)
		{
			base.Run(syncCount);
		}

		public override bool IsEditable()
		{
			return true;
		}
	}
}
