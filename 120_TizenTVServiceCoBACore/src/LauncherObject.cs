using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
	/// <summary>
	/// Pairs a launcher manager with its category id, which is empty by default. The constructor
	/// runs FSPrivilegeUtil.PrivilegeChecker before storing either value.
	/// </summary>
	public class LauncherObject
	{
		public LauncherManagerBase Manager = null;
		public string CategoryId = "";

		public LauncherObject(LauncherManagerBase manager, string categoryId = "")
		{
			FSPrivilegeUtil.PrivilegeChecker();
			Manager = manager;
			CategoryId = categoryId;
		}
	}
}
