/*
 * Maintains a web-app launcher tile whose UIJson is rebuilt from its own JSON, preview settings,
 * lock status and cached install progress. A non-empty JSON makes the constructor queue listener
 * and app-sync registration through FSEventManager, and the finalizer undoes both. OnProgress
 * caches progress values and queues a parent UpdateAll; Update copies those values into the JSON's
 * extension object. OnWASIconUpdated pulls a fresh title and icons, rewrites UIJson, stores them
 * through PreviewManager and queues a component refresh.
 */
using System;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
internal class WebAppElement : Element, IChangedWebAppListener, IAppSync
{
	/// <summary>
	/// Shape that UIJson is read into and written from; field names are the JSON keys, and these
	/// defaults apply to keys missing from the input.
	/// </summary>
	class ElementData
	{
		public string stored_id = null;
		public string title = null;
		public string focused_icon = null;
		public string unfocused_icon = null;
		public string type = null;
		public bool fixed_position = false;
		public bool default_focus = true;
		public int select_loading_time = 20;
		public ElementExtensionData extension = new ElementExtensionData();
	}

	/// <summary>
	/// Nested "extension" object carrying lock and install-progress state.
	/// </summary>
	class ElementExtensionData
	{
		public bool is_lock = false;
		public bool dim = false;
		public int percent = 0;
		public string progress_image = "";
	}

	private ElementData elementData;
	private string storeId;
	/// <summary>
	/// Progress values cached by OnProgress until the next Update copies them into
	/// elementData.extension.
	/// </summary>
	private bool dim = false;
	private int percent = 0;
	private string progress_image = "";

	public WebAppElement(Entity component, string json, string storedId) :
		base(component, json)
	{
		storeId = storedId;

		// With no JSON nothing is registered, which is why the finalizer checks UIJson before
		// unregistering.
		if (string.IsNullOrEmpty(json))
		{
			return;
		}
		else
		{
			// Registration runs later from the event queue at NORMAL priority, so base.Parent is
			// read when the callback runs, not here.
			FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object o) =>
					{
						WebAppCommon.GetInstance().RegisterListenerByStoreId(base.Parent.InstanceID, this);
						AppSyncManager.GetInstance().RegisterAppSyncListener(storeId, this);
						AppSyncManager.GetInstance().SyncStart();
					}, null, FSEventManager.Priority.NORMAL);
		}
	}

	~WebAppElement()
	{
		if (string.IsNullOrEmpty(base.UIJson))
		{
			return;
		}

		WebAppCommon.GetInstance().UnregisterListenerByStoreId(base.Parent.InstanceID, this);
		AppSyncManager.GetInstance().UnregisterAppSyncListener(storeId, this);
	}

	public override void Update()
	{
		using (CheckTime t1 = new CheckTime("CT:Update:" + this.Parent.ID)) {
			FSLogger.DebugC("UIJson: %s1", base.UIJson);
			try
			{
				if (!string.IsNullOrEmpty(base.UIJson))
				{
					// Each call reparses UIJson, so values from earlier calls persist only if they
					// were serialized back.
					elementData = JsonConvert.DeserializeObject<ElementData>(base.UIJson);
					elementData.extension.is_lock = WebAppCommon.GetInstance().LockStatus(elementData.stored_id);
					elementData.extension.dim = dim;
					elementData.extension.percent = percent;
					elementData.extension.progress_image = progress_image;
					elementData.type = "WebAppLauncher";

					string fixedPosition = "";
					string focusIcon = "";
					string unfocusIcon = "";

					PreviewManager pm = new PreviewManager();
					// PreviewManager values override the JSON's icons and fixed_position even when
					// empty, because the locals start as "".
					pm.Get(storeId, "fixed_position", ref fixedPosition);
					pm.Get(storeId, "focused_icon", ref focusIcon);
					pm.Get(storeId, "unfocused_icon", ref unfocusIcon);

					// Only the exact string "true" fixes the position; an absent setting stays ""
					// and gives false.
					if (string.Equals(fixedPosition, "true"))
					{
						elementData.fixed_position = true;
					}
					else
					{
						elementData.fixed_position = false;
					}

					elementData.focused_icon = focusIcon;
					elementData.unfocused_icon = unfocusIcon;
				}
				else
				{
					FSLogger.DebugC("UIJson is null");
					// A fallback element titled with the parent ID; once serialized, UIJson is
					// non-empty and later calls take the parse path.
					elementData = new ElementData();
					elementData.title = this.Parent.ID;
				}

				UIJson = JsonConvert.SerializeObject(elementData);
				FSLogger.DebugC("===> UIJson:%s1", base.UIJson);
			}
			catch (Exception e)
			{
				// Failures are logged and swallowed; if they occur before serialization, UIJson
				// keeps its previous value.
				FSLogger.Exception(e);
			}
		}
	}

	public void OnChangedUSBApp(string storedId, bool isExist)
	{

	}

	public void OnChangedLockApp(string storedId, bool islocked)
	{

	}

	public void OnChangedSetupPreview(string storeId)
	{

	}

	/// <summary>
	/// For example, OnProgress(true, 40, img) stores 40 here, and extension.percent becomes 40 on
	/// the next Update.
	/// </summary>
	public void OnProgress(bool dim, int percent, string progress_image)
	{
		FSLogger.DebugC("Parent.InstanceID:%s1 / dim:%s2 / percent:%d1 / progress_img:%s3", (long)percent, Parent?.InstanceID, dim ? "T" : "F", progress_image);
		this.dim = dim;
		this.percent = percent;
		this.progress_image = progress_image;
		OnDataChange();
	}

	public void OnInstallcomplete() {
		FSLogger.DebugC("InstallComplete : %s1", storeId);
	}

	public void OnWASIconUpdated()
	{
		FSLogger.DebugC("WAS Icon Update (%s1)", storeId);
		try
		{
			FSLogger.DebugC("UIJson:%s1", base.UIJson);

			if (string.IsNullOrEmpty(base.UIJson))
			{
				FSLogger.ErrorC("UIJson is null");
				return;
			}

			string updateTitle, iconPathFocus, iconPathUnFocus, installedPath;
			// The out values are compared against "" below, where an empty result keeps the
			// current title or icon.
			FSWebApp.AddToHome(storeId, out updateTitle, out iconPathFocus, out iconPathUnFocus, out installedPath);
			FSLogger.DebugC("iconPathFocus:%s1", iconPathFocus);
			FSLogger.DebugC("iconPathUnFocus:%s1", iconPathUnFocus);

			elementData = JsonConvert.DeserializeObject<ElementData>(base.UIJson);
			// A mismatched stored_id is only logged, then overwritten with this element's storeId.
			if (elementData.stored_id != storeId) {
				FSLogger.ErrorC("stored_id is different.");
			}
			elementData.stored_id = storeId;
			// For example, an updateTitle of "" keeps the parsed title, while "News" replaces it.
			elementData.title = ((updateTitle != "") ? updateTitle : elementData.title);
			elementData.unfocused_icon = ((iconPathUnFocus != "") ? iconPathUnFocus : elementData.unfocused_icon);
			elementData.focused_icon = ((iconPathFocus != "") ? iconPathFocus : elementData.focused_icon);

			base.UIJson = JsonConvert.SerializeObject(elementData);
			FSLogger.DebugC("elementData.focused_icon:%s1", elementData.focused_icon);
			FSLogger.DebugC("elementData.unfocused_icon:%s1", elementData.unfocused_icon);

            PreviewManager pm = new PreviewManager();
            // Persisting the new values means a later Update, which reads the icons from
            // PreviewManager, keeps them.
            pm.Set(elementData.stored_id, "title", elementData.title, true);
            pm.Set(elementData.stored_id, "focused_icon", elementData.focused_icon, true);
            pm.Set(elementData.stored_id, "unfocused_icon", elementData.unfocused_icon, true);
            FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object obj) =>
                    {
                        Component component = this.Parent as Component;

                        if (component != null)
                        {
                            // An empty focused icon leaves Visible untouched; it never hides the
                            // component.
                            if (!string.IsNullOrEmpty(elementData.focused_icon))
                            {
                                component.Visible = true;
                            }

                            component.UpdateAll();
                        }
                    }, null, FSEventManager.Priority.NORMAL);
        }
		catch (global::System.Exception e)
		{
			FSLogger.Exception(e);
		}
	}

	/// <summary>
	/// Parent refresh is queued rather than run inline, so it happens after the caller returns.
	/// </summary>
	private void OnDataChange()
	{
		FSLogger.DebugC("OnDataChange");
		FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object obj) =>
				{
					var com = this.Parent as Component;
					if (com != null) com.UpdateAll();
				}, null, FSEventManager.Priority.NORMAL);
	}

	public string WebAppTitle()
	{
		// Before any Update or icon update has parsed UIJson, the title comes from the
		// PreviewManager singleton, or "" if none is set.
		if (elementData == null)
		{
			String title = "";
			PreviewManager.GetInstance().Get(storeId, "title", ref title);
			return title;
		}
		else
		{
			return elementData?.title;
		}
	}
}
}
