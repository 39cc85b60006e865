/*
 * Provides a source entry that launches the connection guide app instead of switching to an input.
 * It is visible only when a configuration flag is set. It asks to keep the last focus only when
 * the Vdb's app ID is that app and no app-control data is present.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	public class CompSourceConnectionGuide : CompSourceBase
	{
		public static readonly string CLASS_ID = "s/source.layer.connectionguide";
		public static readonly string CONNECTION_GUIDE = "CONNECTION_GUIDE";

		public CompSourceConnectionGuide(
			Component parent,
			string instanceId
		)
		: base(parent, CLASS_ID, instanceId)
		{
			this.Elements = new Element[] {
				new CompSourceConnectionGuideElement(this)
			};

			this.CurrentElement = this.Elements[0];

			SourceChangeFirstMode = false;
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompSourceConnectionGuide(parent, instanceId);
		}

		public override void Run(int syncCount = 0)
		{
			// Visibility is read from the MinuteMinderTimerEnabled setting on every Run and is set
			// before base.Run is called.
			FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.MinuteMinderTimerEnabled, out bool value);
			FSLogger.InfoC($"ConnectionGuide visible : {(value ? "T" : "F")}");
			this.Visible = value;

			base.Run(syncCount);
		}

		public override bool WantToMaintainLastFocus()
		{
			FSLogger.InfoC($"WantToMaintainLastFocus: {Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppId)}");

			// Any other app ID, including null, means focus is not kept.
			if (Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppId) != "org.tizen.connection-guide-app")
			{
				return false;
			}

			string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
			FSLogger.InfoC($"AppControlData: {appControlData}");

			// Null, an empty string and "{}" all count as no data; any other value returns false.
			if (appControlData != null && appControlData != "" && appControlData != "{}")
			{
				return false;
			}

			return true;
		}

		public override string AcceleratorType()
		{
			return "function";
		}

		public override void DoSourceChange()
		{
			FSLogger.InfoC("launch Connection Guide !!!");
			var parameters = new Dictionary<string, string>();
			// The keys are passed as written, and this package's name fills both launchedby and
			// __K_RELOCATE_BELOW.
			parameters.Add("launchedby", DB.PACKAGE_NAME);
			parameters.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
			parameters.Add("__K_EX_ENABLE_HOME_RETURN", "true");
			CompSourceCommon.LaunchApp("org.tizen.connection-guide-app", parameters, false);
		}
	}
}
