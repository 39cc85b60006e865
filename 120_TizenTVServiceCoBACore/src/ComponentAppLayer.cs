/*
 * Keeps a launcher row of tiles in m_control.listComponent and mirrors each add, insert, remove,
 * rename and move into AppLayerCache, the BPI item tree and the voice command list. The
 * constructor starts a 15-second timer. OnTimer then runs m_CheckSS1 on a parallel task, and that
 * requests MakeYourSmartHub data. OnComplete compares the returned QUAVILOR_SERVICE1 apps with the
 * current web-app tiles and posts an event to cbCheckSS1App, which demotes stale tiles and pins,
 * moves or inserts the listed ones. Run registers for config-string and disclaimer events, and
 * OnExit unregisters the config listener; a "done" config value clears the whole row and reloads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer; // System.Threading has an ITimer too
using System.Threading.Tasks;

using Tizen.TV.Application.Fiber;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Network.TVConnection;

namespace Tizen.TV.Service.CoBA.Core{
	internal class ComponentAppLayer : ComponentAppLayerBase, IConfigStrListener, MakeYourSmarthub.ISmartHubListener, ITimer, IDisclaimerChangedListener
	{
		/// <summary>
		/// Delay in milliseconds for the one timer built in the constructor: 15*1000 = 15000.
		/// </summary>
		private static readonly uint TIMER_DELAY = (uint)(15*1000);

		/// <summary>
		/// Mirrors every list change by component ID; it is also wrapped by the CompAppLayerCache
		/// handed to the control.
		/// </summary>
		private AppLayerCache layerApp = null;
		private CSTimer timer = null;
		private Semaphore semCheckSS1 = new Semaphore(0, 50);
		/// <summary>
		/// Asked for data in m_CheckSS1 with this object as the listener; its cached result is read
		/// back in OnComplete.
		/// </summary>
		private MakeYourSmarthub mysh = new MakeYourSmarthub();

		/// <summary>
		/// The cache is created before the control because the control wraps it; the timer calls
		/// back into OnTimer once the delay has passed.
		/// </summary>
		public ComponentAppLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId){
			this.layerApp = new AppLayerCache(this);
			base.m_control = new CompAppLayerControl(this, new CompAppLayerCache(this.layerApp));

			timer = (CSTimer)BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
			timer.SetHandler(this);
			timer.Start();
		}

		public static Component Alloc(Component parent, string instanceId){
			return new ComponentAppLayer(parent, instanceId);
		}

		public override void OnExit(){
			base.OnExit();
			FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.BIXBYWELCOME_MAKE_YOUR_SMARTHUB, this);
		}

		/// <summary>
		/// The base runs first, then the listeners are registered, and only after that does app
		/// sync start.
		/// </summary>
		public override void Run(int syncCount = 0){
			base.Run(syncCount);
			FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.BIXBYWELCOME_MAKE_YOUR_SMARTHUB, this);
			Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);

			Singleton<AppSyncManager>.GetInstance().SyncStart();
		}

		/// <summary>
		/// The tile's old position is read through PositionIndex before base.OnMove shifts the
		/// list, so the KPI report gets the original index; the status goes back to Normal, which
		/// clears a WaitingForUserResponse set by a moving add.
		/// </summary>
		public override void OnMove(int from, int to){
			FSLogger.DebugC("OnMove from:%d1 , to;%d2", from, to);

			AppListManager mgr = new AppListManager(null);
			int oldIndex = 0;
			string oldPreviousID = "";
			int oldDirection = 0;
			var comp = m_control.listComponent[from];
			comp.SetStatus(Component.Status.Normal);
			comp.PositionIndex(ref oldIndex, ref oldPreviousID, ref oldDirection);

			base.OnMove(from, to);
			mgr.MoveComponent(from, to);
			KPIManager.SendMoveLauncher(comp, oldIndex);
		}

		public override void OnRemove(Entity entity){
			// do nothing
		}

		/// <summary>
		/// The tile count is simply the number of entries in the component list.
		/// </summary>
		public override int LauncherTileCount(){
			return m_control.listComponent.Count;
		}

		/// <summary>
		/// Returns false when CheckMax rejects the id, when ComponentManager has no such component,
		/// or when any step throws; on success the tile is appended at the end of both the list and
		/// the cache.
		/// </summary>
		public override bool AddComponent(string id, bool move, object userdata){
			if(LauncherCommon.CheckMax(id)){
				return false;
			}

			try{
				FSLogger.DebugC("AddComponent ID:%s1", id);

				Component comp = Singleton<ComponentManager>.GetInstance().Instance(id, this);
				if(comp == null){
					FSLogger.ErrorC("ComponentMangaer doesn't component such as %s1", id);
					return false;
				}

				// A moving add leaves the tile waiting for the user while the UI move runs;
				// otherwise its elements are refreshed right away.
				if(move) comp.SetStatus(Component.Status.WaitingForUserResponse);
				if(userdata != null) comp.SetUserData(userdata);

				comp.Run();
				m_control.listComponent.Add(comp);
				layerApp.AddComponent(id);

				LauncherCommon.AttachMenu(comp, null);

				if(move){
					// Equals is called on the constant, so a null userdata gives false rather than
					// throwing.
					bool isHotplug = Globals.HOTPLUG_POSTFIX.Equals(userdata);
					BPIFactory.GetInstance().RequestMove(comp.Node, isHotplug);
				}
				else{
					comp.UpdateElements();
					comp.UpdateItem();
				}

				Singleton<VoiceManager>.GetInstance().RegisterVoiceCommand(comp.VoiceName(), VCAction.CompSelect, comp);
			}
			catch(Exception e){
				FSLogger.Exception(e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the new component or null; the insert index is recomputed so that new tiles
		/// never go ahead of the QUAVILOR_SERVICE1 group.
		/// </summary>
		public override Component InsertComponent(string previous, string id, bool move, object userdata){
			if(LauncherCommon.CheckMax(id)){
				return null;
			}

			Component comp = null;
			try{
				FSLogger.DebugC("InsertComponent // PreviousID:%s1, ID:%s2", previous, id);

				// With an empty previous ID this stays 0, so the tile goes to index 1, or to 0
				// when the list is empty because of the clamp below.
				int previousIndex = 0;
				if(!string.IsNullOrEmpty(previous)){
					
					previousIndex = m_control.listComponent.FindIndex(_comp => _comp.ID == previous);
					FSLogger.DebugC("previousIndex:%d1", previousIndex);

					// FindIndex gives -1 for an unknown ID; the throw lands in the catch and the
					// method returns null.
					if(previousIndex == -1){
						throw new Exception("previousIndex should not -1");
					}
				}

				//Coordinate Quavilor service1 position.
				int lastQuavilorService1Index = 0;
				string lastQuavilorService1Previous = "";
				bool isSSContain = false;
				PreviewManager pmgr = new PreviewManager();
				// Each tile's contentId comes from the preview store first and falls back to the
				// downloadable app info looked up by instance ID.
				foreach (Component component in m_control.listComponent){
					string contentId = "";
					pmgr.Get(component.InstanceID, "contentId", ref contentId);
					FSLogger.DebugC(" ID:%s1 / instanceID:%s2 / contentId:%s3", component.ID, component.InstanceID, contentId);

					if(string.IsNullOrEmpty(contentId)){
						DownloadableApp downloadableApp = FSWebApp.GetAppInfoByStoreIdOrAppId(component.InstanceID);
						if(downloadableApp != null){
							contentId = downloadableApp.ContentID;
						}
						else {
							FSLogger.ErrorC("downloadableApp info is null. %s1", component.InstanceID);
						}
					}		

					//Find last service1 position.
					if (contentId == "QUAVILOR_SERVICE1"){
						lastQuavilorService1Index++;
						lastQuavilorService1Previous = component.ID;
						isSSContain = true;
					}
				}

				int i = 0;
				FSLogger.DebugC("previousIndex:%d1, lastQuavilorService1Index:%d2", previousIndex,lastQuavilorService1Index);
				// lastQuavilorService1Index counts the QUAVILOR_SERVICE1 tiles rather than
				// recording a position, so this assumes those tiles sit together at the head of
				// the row. For example, with two such tiles at 0 and 1 and previous at index 0, i
				// becomes 2 and previous becomes the last service tile's ID, so the new tile lands
				// after the pinned group.
				if (isSSContain && lastQuavilorService1Index > previousIndex){
					i = lastQuavilorService1Index;
					previous = lastQuavilorService1Previous;
				}
				else {
					// Example: previous at index 4 in a list of 4 tiles gives i = 5, which is
					// clamped to 4, the end of the list.
					i = previousIndex+1;
					
					int max = m_control.listComponent.Count;
					if(max < i){
						FSLogger.DebugC("Insert Index [%d1] is greater than total count [%d2]", i, max);
						i = max;
					}
				}

				FSLogger.DebugC("Coordinated Insert Index:%d1, Previous ID:%s1", i, previous);

				Component previousComponent = Child(previous);

				comp = Singleton<ComponentManager>.GetInstance().Instance(id, this);

				if(comp == null){
					throw new Exception(id + " component is not exist in ComponentManager");
				}

				if(userdata != null) comp.SetUserData(userdata);

				comp.Run(previousComponent);
				// The list index and the cache both use the adjusted previous, so they agree on
				// where the tile sits.
				m_control.listComponent.Insert(i, comp);
				layerApp.InsertComponent(previous, id);

				LauncherCommon.AttachMenu(comp, null);

				if(move){
					BPIFactory.GetInstance().RequestMove(comp.Node);
				}
				else{
					comp.UpdateElements();
					comp.UpdateItem();
				}

				Singleton<VoiceManager>.GetInstance().RegisterVoiceCommand(comp.VoiceName(), VCAction.CompSelect, comp);
			}
			catch(Exception e){
				FSLogger.Exception(e);
				comp = null;
			}
			return comp;
		}

		/// <summary>
		/// When id is unknown, node is null and the null-conditional calls pass null on; the cache
		/// removal runs either way.
		/// </summary>
		public override void RemoveComponent(string id){
			using(new CheckTime("RemoveComponent id: " + id)){
				Component node = Child(id);

				Singleton<VoiceManager>.GetInstance().UnregisterVoiceCommand(node?.VoiceName(), VCAction.CompSelect, node);

				layerApp.RemoveComponent(id);
				node?.Parent.RemoveChild(node);
				BPIFactory.GetInstance().RemoveItem(node?.Node);
				
			}
		}

		public override void RenameComponent(string oldname, string newname){
			try{
				FSLogger.DebugC("RenameComponent From:%s1, To:%s2", oldname, newname);

				Component comp = m_control.listComponent.Find(it => it.ID == oldname);
				if(comp != null){
					// Only the ID part of newname is applied to the component, while the cache
					// gets the full newname.
					Component.SeperateComponentID(newname, out string compAlias, out string compId);
					comp.SetID(compId);

					layerApp.RenameComponent(oldname, newname);

					comp.UpdateElements();
					comp.UpdateItem();
				}
				else {
					// When oldname is not found, every current ID is logged and nothing else
					// changes.
					foreach (var it in m_control.listComponent){
						FSLogger.DebugC("ID:%s1", it.ID);
					}
				}
			}
			catch(Exception e){
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// The target index counts after the removal; for example, [A,B,C] with from 0 and to 2
		/// gives [B,C,A], and only the moved tile is refreshed.
		/// </summary>
		public override void MoveComponent(int from, int to){
			Component comp = m_control.listComponent[from];
			m_control.listComponent.RemoveAt(from);
			m_control.listComponent.Insert(to, comp);

			m_control.listComponent[to].UpdateAll();
			layerApp.MoveComponent(from, to);
		}

		public override void ReloadSmartHub(bool force = false){
			layerApp.ReloadSmartHub(force);
		}

		/// <summary>
		/// Only the Make-Your-SmartHub key is registered, so any other key throws.
		/// </summary>
		public void OnChange(FSConfigAdapter.StrKey key, string changedValue){
			switch (key){
				case FSConfigAdapter.StrKey.BIXBYWELCOME_MAKE_YOUR_SMARTHUB:
				OnMakeYourSmartHub(key, changedValue);
				break;
				default:
					throw new Exception($"Unknown key:{key}");
			}
		}
		
		/// <summary>
		/// The decision ignores changedValue and re-reads the config; only "done" rebuilds the row.
		/// Voice commands are unregistered before the children are removed, and everything runs
		/// inside one bulk operation before LoadApp recreates the tiles.
		/// </summary>
		private void OnMakeYourSmartHub(FSConfigAdapter.StrKey key, string changedValue){
			if (FSSystemProperty.IsEdenProfile == false)
			{
				FSLogger.DebugC("It is not Eden profile, ignore it");
				return;
			}

			FSLogger.DebugC("OnMakeYourSmartHub : %s1", changedValue);

			FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.BIXBYWELCOME_MAKE_YOUR_SMARTHUB, out string state);
			if (state == "done")
			{
				using(new CheckTime("OnMakeYourSmartHub done")){
					using (BPIFactory.GetInstance().NewBulkOperation()){
						Singleton<VoiceManager>.GetInstance().UnregisterVoiceCommandList(ChildAll(), VCAction.CompSelect, false);

						//Clear & Reload Watch Now
						ReloadSmartHub(false);

						BPIFactory.GetInstance().RemoveItem(Node);
						RemoveChildAll();

						//Recreate AppLayer Components
						AppListManager applistCtr = new AppListManager(null);
						applistCtr.LoadApp();
					}
				}
			}
		}

		/// <summary>
		/// Sends the request only when the default disclaimer is agreed, the network is up and the
		/// wizard state is "OFF"; the result arrives in OnComplete.
		/// </summary>
		private void m_CheckSS1(){
			FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MEMBER_WIZARD_STATE, out string state);
			FSLogger.DebugC("wizardMode:%s1", state);

			if(Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault() && FSNetworkUtil.FlagNetworkConnected() && ("OFF" == state)){
				FSLogger.DebugC("m_CheckSS1");
				mysh.RequestMakeYourSmartHub(this);
			}
		}

		public void OnComplete(bool success){
			if(success){
				List<MakeYourSmarthub.Data> list = mysh.GetMakeYourSmartHubCache();
				if(list == null || list.Count == 0) {
					FSLogger.ErrorC("list is null or empty");
					return;
				}

				List<MakeYourSmarthub.Data> ss1AppList = new List<MakeYourSmarthub.Data>();
				// Entries that match by contentId or by launcher type "SS1" are all stored with
				// contentId QUAVILOR_SERVICE1, so later checks need only one value.
				foreach (var it in list){
					if (string.Equals(it.contentId, "QUAVILOR_SERVICE1") ||
						string.Equals(it.launcherAppType, "SS1")){
						FSLogger.DebugC("QUAVILOR_SERVICE1 app is found! appId[%s1] title[%s2]", it.appId, it.title);
						it.contentId = "QUAVILOR_SERVICE1";
						ss1AppList.Add(it);
					}
				}

				PreviewManager pmgr = new PreviewManager();
				AppListManager applistCtr = new AppListManager(null);

				List<Component> removeList = new List<Component>();
				// A web-app tile marked QUAVILOR_SERVICE1 in preview data but missing from the new
				// list is queued for removal as an ordinary launcher tile.
				foreach(var component in m_control.listComponent){
					if(component.ClassID == CompWebApp.CLASS_ID) {
						string contentId = "";
						pmgr.Get(component.InstanceID, "contentId",ref contentId);

						if(string.Equals(contentId, "QUAVILOR_SERVICE1")){
							bool found = ss1AppList.Where(item => item.appId == component.InstanceID).FirstOrDefault() != null;
							if(found == false){
								FSLogger.DebugC("%s1 SS1 -> Launcher App", component.ID);
								removeList.Add(component);
							}
						}
					}
				}

				//Remove SS1 component
				if(removeList.Count > 0 || ss1AppList.Count > 0){
					// The list is sorted by ascending order, so index i in cbCheckSS1App is the
					// tile's target position; both lists go out as a two-element array in this
					// order.
					if(ss1AppList.Count > 0){
						ss1AppList.Sort((data1, data2) => data1.order.CompareTo(data2.order));
					}
					FSEventManager.Send(cbCheckSS1App, new FSEventManager.Object(null, new object[]{removeList, ss1AppList}), FSEventManager.Priority.DEFAULT);
				}
			}
			else {
				FSLogger.ErrorC("Failed to get mysh data");
			}
		}

		private void cbCheckSS1App(FSEventManager.Object o){
			// The lists are unpacked by the same positions OnComplete used: removals at 0 and apps
			// to pin at 1.
			List<Component> removeList = (List<Component>)(((Object[])o.param)[0]);
			List<MakeYourSmarthub.Data> ss1AppList = (List<MakeYourSmarthub.Data>)(((Object[])o.param)[1]);
			FSLogger.DebugC("removeList: %d1, ss1AppList: %d2", removeList.Count, ss1AppList.Count);

			AppListManager applistCtr = new AppListManager(null);
			PreviewManager pmgr = new PreviewManager();

			foreach (var component in removeList){
				FSLogger.DebugC("Remove Component: %s1", component.ID);
				// Demoted tiles lose their contentId and fixed position before AppListManager
				// removes them.
				pmgr.Set(component.InstanceID, "contentId","" , false);
				pmgr.Set(component.InstanceID, "fixed_position","false", true);
				applistCtr.RemoveComponent(component.ID);
			}

			var compList = new AppListManager(null).Components();
			for (int i = 0; i < ss1AppList.Count; i++){
				FSLogger.DebugC("SS1 App %s1, %s2, %s3", ss1AppList[i].appId, ss1AppList[i].title, ss1AppList[i].order);
				string storeId = ss1AppList[i].appId;
				string componentId = Component.ComponentID(CompWebApp.CLASS_ID, storeId);

				//Update preview
				pmgr.Set(storeId, "focused_icon", ss1AppList[i].focusedIcon, false);
				pmgr.Set(storeId, "unfocused_icon", ss1AppList[i].normalIcon, false);
				pmgr.Set(storeId, "title", ss1AppList[i].title, false);
				pmgr.Set(storeId, "stored_id", ss1AppList[i].appId, false);
				pmgr.Set(storeId, "contentId", ss1AppList[i].contentId, false);
				pmgr.Set(storeId, "type", "WebAppLauncher", true);
				pmgr.Set(storeId, "fixed_position","true", true);

				// A tile counts as loaded when any component ID contains storeId as a substring.
				bool bLoaded = (compList?.Where(id => id.Contains(storeId)).FirstOrDefault()) != null;
				if(bLoaded){
					//Update tile moving position
					Component comp = m_control.listComponent.Where(id => id.ID == componentId).First();
					int index = Position(comp);
					if(index != i){
						object from = m_control.listComponent[index].Node;
						// The anchor is null for the front. When moving toward the front (i <
						// index) it is the tile at i-1; otherwise it is the tile at i, since the
						// source leaves the list. Example: index 0 and i 2 in [A,B,C,D] anchors on
						// C.
						object previous = i==0 ? null : (i < index) ? m_control.listComponent[i-1].Node : m_control.listComponent[i].Node;
						BPIFactory.GetInstance().MoveItem(null, previous, from);
					}
					pmgr.Save();

					LauncherCommon.AttachMenu(comp);
					comp.UpdateElements();
					comp.UpdateItem();
				}
				else {
					// A pinned app that is not yet loaded is inserted with no previous ID, unless
					// AppListManager already knows the component.
					if (!applistCtr.CheckComponent(componentId)){
						FSLogger.DebugC("InsertComponent: %s1", componentId);
						applistCtr.InsertComponent(null, componentId);
					}
				}
			}
		}

		/// <summary>
		/// The checks run off the timer thread with 5000 passed to the task; exceptions are logged,
		/// and getting the DemoChecker singleton creates it.
		/// </summary>
		public bool OnTimer(){
			FSParallelThread.Task(o => {
					try{
						using(new CheckTime("m_CheckSS1")){
							m_CheckSS1();
						}

						using(new CheckTime("AddUsbCB")){
							Singleton<DemoChecker>.GetInstance();
						}

					}
					catch (Exception e)
					{
						FSLogger.Exception(e);
					}
					return null;
			}, null, false, 5000);
			return false;
		}

		/// <summary>
		/// Reacts only when the default disclaimer is agreed, and then force-reloads Smart Hub only
		/// if the Make-Your-SmartHub state is "NotAgree".
		/// </summary>
		public void OnDisclaimerChanged(object arg)
		{
			// In login scenario, default agreed will clear before app upgrade. 
			// So, use IsDisclaimerAgreeDefault method to check exact default state value.
			bool isDisclaimerAgreeDefault = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
			if (isDisclaimerAgreeDefault == false)
			{
				// Do nothing, keep old behavior
				return;
			}

			using (new CheckTime($"DefaultDisclaimerAgree: {isDisclaimerAgreeDefault}"))
			{
				FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.BIXBYWELCOME_MAKE_YOUR_SMARTHUB, out string state);
				if (state == "NotAgree")
				{
					layerApp.ReloadSmartHub(true);
				}
			}
		}
	}
}
