using Tizen.TV.Service.CoBA.Common;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// SourceDisplayPort 컴포넌트.
	/// DisplayPort 소스를 지원하는 환경에서 사용될 수 있다.
	/// </summary>
	public class CompSourceDisplayPort : CompSourceBase
	{
		public static readonly string CLASS_ID = "s/source.layer.displayport";


		public CompSourceDisplayPort(Component parent, string instanceId, SourceInfo sourceInfo) : base(parent, CLASS_ID, instanceId, sourceInfo)
		{
			Elements = new Element[] { new CompSourceDisplayPortElement(this) };

			this.CurrentElement = this.Elements[0];
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return CreateSourceInstance(typeof(CompSourceDisplayPort), parent, instanceId);
		}

		/// <summary>
		/// 실제 source change를 수행한다.
		/// </summary>
		public override void DoSourceChange()
		{
			if (SourceInfo == null)
			{
				throw new Exception("Invalid Source Info : [" + this.ID + "]");
			}

			CompSourceDisplayPortElement element = this.CurrentElement as CompSourceDisplayPortElement;

			// The resource tuple gives the default title (Item1) and icon path (Item2) for this
			// source type.
			ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.TV_SOURCE, SourceInfo.SourceType.ToString(), out Tuple<string, string, string, string, string> resourceInfo);
			// Without resource info there is no title or icon, so the change is skipped and logged
			// instead of failing.
			if (resourceInfo == null)
			{
				FSLogger.ErrorC($"[{this.ID}] resourceInfo is null");
				return;
			}

			// A detected name becomes the title; otherwise the resource title
			// is used. The element's icon overrides the resource icon when present.
			CompSourceCommon.ChangeSource(
				InstanceID,
				new Tuple<string, string>(SourceInfo.DetectedName == null ? resourceInfo.Item1 : SourceInfo.DetectedName,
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
