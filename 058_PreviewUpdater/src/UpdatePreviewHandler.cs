using System;
using System.IO;
using Tizen.Applications;
using Tizen.Tv.App.FirstScreen.Common;

namespace PreviewUpdater
{
	/// <summary>
	/// The worker of one package: its preview plug-in (the class UpdatePreview in the library that the
	/// package's preview-updater-support metadata names, under its shared/res), loaded once and updated
	/// every UpdateInterval seconds (its preview-updater-interval metadata). While the plug-in runs, the
	/// package stands in the block list with the library's MD5, so a library that brings the service down
	/// is skipped on the next start until it is replaced.
	/// </summary>
	internal class UpdatePreviewHandler : Timer.OnHandler, IDisposable
	{
		private const string UpdateMethodName = "Update";
		private readonly string pkgId;
		private readonly string libraryPath;
		private object plugin;

		public bool HasUpatePreview { get; }

		public int UpdateInterval { get; }

		public UpdatePreviewHandler(string pkgId)
		{
			this.pkgId = pkgId;
			try
			{
				foreach (ApplicationInfo info in PackageManager.GetPackage(pkgId).GetApplications())
				{
					if (info.Metadata.TryGetValue(Def.PREVIEW_UPDATER_SUPPORT_METADATA_KEY, out string library) && !string.IsNullOrEmpty(library))
					{
						libraryPath = Path.Combine(info.SharedResourcePath, library);
						info.Metadata.TryGetValue(Def.PREVIEW_UPDATER_INTERVAL_METADATA_KEY, out string interval);
						UpdateInterval = int.TryParse(interval, out int seconds) ? seconds : 0;
						break;
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(pkgId + " : " + e.Message);
			}
			HasUpatePreview = libraryPath != null && File.Exists(libraryPath);
			Logger.Debug(pkgId + " HasUpatePreview : " + HasUpatePreview);
		}

		/// <summary>
		/// Creates the plug-in unless its library is in the block list.
		/// </summary>
		public void Load()
		{
			if (BlacklistManager.Instance.IsInBlacklist(pkgId, libraryPath))
			{
				Logger.Error(pkgId + " skipped: its preview plug-in is in the block list");
				return;
			}
			Run(() => plugin = AssemblyLoader.CreateByName(libraryPath, Def.UPDATE_PREVIEW_CLASS_NAME));
		}

		public void Unload()
		{
			(plugin as IDisposable)?.Dispose();
			plugin = null;
		}

		/// <summary>
		/// Asks the plug-in to update the package's preview.
		/// </summary>
		public void OnTimer()
		{
			object target = plugin;
			if (target != null)
			{
				Run(() => target.GetType().GetMethod(UpdateMethodName, Type.EmptyTypes)?.Invoke(target, null));
			}
		}

		// The plug-in's code runs with the package in the block list; it leaves the list when the code returns.
		private void Run(Action action)
		{
			BlacklistManager.Instance.AddCandidate(pkgId, libraryPath);
			try
			{
				action();
			}
			catch (Exception e)
			{
				Logger.Error(pkgId + " preview plug-in failed : " + e);
			}
			BlacklistManager.Instance.RemoveCandidate(pkgId);
		}

		public void Dispose()
		{
			Unload();
		}
	}
}
