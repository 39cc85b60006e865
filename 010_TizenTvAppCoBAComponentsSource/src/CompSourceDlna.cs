/*
 * Declares the DLNA source component, which owns a single element made current at construction and
 * is created through CreateSourceInstance. Source change and all other behavior are inherited from
 * CompSourceBase.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// CompSourceDlna 컴포넌트.
	/// Dlna 소스를 지원하는 환경에서 사용될 수 있다.
	/// </summary>
	public class CompSourceDlna : CompSourceBase
	{
		public static readonly string CLASS_ID = "s/source.layer.dlna";

		public CompSourceDlna(Component parent, string instanceId, SourceInfo sourceInfo) : base(parent, CLASS_ID, instanceId, sourceInfo)
		{
			Elements = new Element[] { new CompSourceDlnaElement(this) };

			this.CurrentElement = this.Elements[0];
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return CreateSourceInstance(typeof(CompSourceDlna), parent, instanceId);
		}
	}
}
