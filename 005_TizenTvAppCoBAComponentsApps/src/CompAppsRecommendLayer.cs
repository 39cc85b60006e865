/*
 * Component for the recommended-apps layer, with one non-focusable element and a ComponentControl
 * over CompAppsRecommendLayerList. It listens for recommend-data updates and resets, and re-posts
 * each one to the main thread, where ReloadChild rebuilds the item list. When apps are added to or
 * removed from home, it hides or shows the matching recommended item in AppsRecommendManager.
 * OnExit removes the handlers that the constructor registered.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class CompAppsRecommendLayer : Component, IChangeApp, IReset
	{
		//////////////////
		// Member
		//////////////////
		public static readonly string 	CLASS_ID = "s/apps.recommend_layer";

        AppListManager alm =null;

		//////////////////
		// Constructorr & Finalizer
		//////////////////

		public CompAppsRecommendLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
		{
			FSLogger.DebugC("Constructor");

			using (new CheckTime("CompAppsRecommendLayer:Constructor")) {

            // Created before the elements and control, and never read again in this class.
            alm = new AppListManager(this);

			Elements = new Element[]
			{
				new CompAppsRecommendLayerElement(this),
			};

			CurrentElement = Elements[0];
			m_control = new ComponentControl(this, new CompAppsRecommendLayerList() );

                // Registration is posted through FSEventManager rather than done inline, so the
                // handlers are attached after the constructor has returned.
                FSEventManager.Send<FSEventManager.Object>(o => {
                    RegisterUpdateHandler();
                } );
            }
		}

		~CompAppsRecommendLayer()
		{
			FSLogger.DebugC("Destructor");
		}


		public override void OnExit()
		{
			base.OnExit();

			// Detaches both the data-update handler and the reset listener, balancing
			// RegisterUpdateHandler.
			UnregisterUpdateHandler();
		}

		//////////////////
		// Static
		//////////////////

		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompAppsRecommendLayer(parent, instanceId);
		}

		// IChangeApp
		public void OnAddApp(string id)
		{
			FSLogger.DebugC("");
			string instanceId;
			
	
			// An item is hidden only if the manager recognises the store id and the item is
			// currently visible. The add-to-home KPI is sent only in that case, so adding an app
			// with no visible recommendation sends nothing.
			if (IsExistApp(id, out instanceId))
			{
				AppsData data = Singleton<AppsRecommendManager>.GetInstance().AppsDataById(instanceId);
				FSLogger.DebugC("visible:%s1", (data!=null && data.visible)?"TRUE":"FALSE");
				if(data!=null && data.visible)
				{
					Singleton<AppsRecommendManager>.GetInstance().HideItem(instanceId);
					Singleton<AppsCommon>.GetInstance().SendKPIAddToHome(id);
				}
			}
		}

		public void OnMoveApp(string id)
		{
		}

		public void OnRemoveApp(string id)
		{
			FSLogger.DebugC("");
			string instanceId;

			if (IsExistApp(id, out instanceId))
			{
				// Removing an app from home makes its recommendation visible again, the reverse of
				// OnAddApp.
				Singleton<AppsRecommendManager>.GetInstance().ShowItem(instanceId);
			}

		}

		//////////////////
		// Public
		//////////////////

		public override void Run(int syncCount = 0)
		{
			base.Run(syncCount);

			FSLogger.DebugC("CompAppsRecommendLayer Run Start");
			try {
                // The boolean result is discarded. Any exception is only logged, so Run still
                // completes after the base run.
                Singleton<AppsRecommendManager>.GetInstance().HasUpdateAppsConfiguration();
			} catch (Exception e) {
				FSLogger.Exception(e);
			}
		}

		//////////////////
		// Private
		//////////////////

		private void RegisterUpdateHandler()
		{
			Singleton<AppsRecommendManager>.GetInstance().RegisterEventHandler(AppsType.RecommendDataUpdate, OnDataChanged);
			HandlerManager.GetInstance().AddResetListener(this);
		}

		private void UnregisterUpdateHandler()
		{
			Singleton<AppsRecommendManager>.GetInstance().UnRegisterEventHandler(AppsType.RecommendDataUpdate, OnDataChanged);
			HandlerManager.GetInstance().RemoveResetListener(this);
		}

		private void CbDataChangedForMainThread(FSEventManager.Object obj)
		{
			ReloadChild();
		}

		private void OnDataChanged()
		{
			FSLogger.DebugC("OnDataChanged");
			// OnDataChanged may be raised off the main thread, so the reload is queued to
			// CbDataChangedForMainThread instead of reloading here.
			FSEventManager.Send(CbDataChangedForMainThread, new FSEventManager.Object(this, null));
		}

		/// <summary>
		/// The reset list is ignored, and every reset triggers a full reload.
		/// </summary>
		public void OnReset(List<string> list)
		{
			FSLogger.DebugC("");
			OnDataChanged();
		}

		private bool IsExistApp(string id, out string instanceId)
		{
			string classId;
			// The component id is split into class and instance parts. Only the instance part,
			// used as a store id, is passed to the manager.
			Component.SeperateComponentID(id, out classId,out instanceId);
			
			FSLogger.DebugC("classId:%s1 / instanceId:%s2", classId, instanceId);

            bool result = Singleton<AppsRecommendManager>.GetInstance().UpdateRecommendDataByStoredId(instanceId);
			if (result)
				return true;
		
			return false;
		}
	}
}
