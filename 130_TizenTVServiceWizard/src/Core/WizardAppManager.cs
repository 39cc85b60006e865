/*
 * Runs a setup wizard that mixes "dotnet" pages, whose activities are created in this process,
 * with "native" pages wrapped as WizardLegacyPage objects. Initialize builds lookup tables from
 * WizardDataParser and registers every page with the page and mobile managers. With no native
 * pages it starts at once; otherwise a one-shot 60-second timer starts it, and ShowWizard can
 * start it earlier. StartWizard filters the pages into an ordered valid list with step numbers and
 * shows the first page that is not skipped. Each move writes page info into the shared
 * WizardContext and runs the same sequence: notify, prepare motion, process page, start motion,
 * finish motion. Two WizardContext flags lock navigation until a fade-in callback or a 2-second
 * timer reopens them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.Wizard.Core.Dto;
using Tizen.TV.Service.Wizard.Core.Legacy;
using Tizen.TV.Service.Wizard.Core.Utils;
using Tizen.TV.Service.Wizard.Core.Webapis;
using Tizen.TV.Service.Wizard.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.Wizard.Core
{
	/// <summary>
	/// Implements IWizardPageControlListener. The navigation, object, BGM and KPI requests are
	/// handled here; RestructOrderedPage, SendPageMessage, SendMessageToMobile and
	/// SetPauseExitStatus only log.
	/// </summary>
	internal sealed class WizardAppManager : Singleton<WizardAppManager>, IWizardPageControlListener
	{
		public const string WIZARD_STYLE_NATIVE = "native";
		public const string WIZARD_STYLE_DOTNET = "dotnet";

		/// <summary>
		/// Maps library name to style, filled once in Initialize. Dictionary.Add throws if a
		/// library name repeats.
		/// </summary>
		public Dictionary<string, string> AllLibList { get; protected set; } = new Dictionary<string, string>();
		/// <summary>
		/// Maps page name to its parsed data. StartWizard reads the group number from here to count
		/// steps.
		/// </summary>
		public Dictionary<string, PageData> AllPageList { get; protected set; } = new Dictionary<string, PageData>();
		/// <summary>
		/// Maps activity name to the style of the first page seen for that activity. Later pages of
		/// the same activity do not change the entry.
		/// </summary>
		public Dictionary<string, string> AllActivityList { get; protected set; } = new Dictionary<string, string>();
		/// <summary>
		/// Ordered names of the pages kept by StartWizard. currentPageindex and prevPageindex index
		/// into this list.
		/// </summary>
		public List<string> ValidPageList { get; protected set; } = new List<string>();
		/// <summary>
		/// Step number of each valid page, derived from changes in page group (see StartWizard).
		/// </summary>
		public Dictionary<string, int> ValidPageStepNumberList { get; protected set; } = new Dictionary<string, int>();
		public Dictionary<string, string> ValidPageStyleList { get; protected set; } = new Dictionary<string, string>();
		/// <summary>
		/// Set when any library has the native style. It selects the delayed start and the
		/// "finishLoading" page filter.
		/// </summary>
		private bool hasNative = false;

		/// <summary>
		/// Pending start timer. A non-null value means the wizard has not started yet, and
		/// ShowWizard relies on that.
		/// </summary>
		Timer timer = null;
		/// <summary>
		/// Tizen.NUI Timer intervals are in milliseconds, so the fallback start fires after 60
		/// seconds.
		/// </summary>
		private const uint TIMER_PERIOD = 60000;

		/// <summary>
		/// Both indexes stay -1 until StartWizard picks a first page.
		/// </summary>
		private int currentPageindex = -1;
		private int prevPageindex = -1;
		/// <summary>
		/// One-shot timer that delays hiding the previous page after a move onto a native page.
		/// </summary>
		private Timer waitDifferStylePageProc = null;

		public void Initialize()
		{
			FSLogger.Info("Initialize");

			// Fade callbacks are registered before any motion can run. They reopen navigation and
			// show or hide the pages.
			Singleton<WizardViewManager>.GetInstance().AddMotionEvent(OnFadeInAniFinished, OnFadeOutAniFinished);

			Singleton<WizardViewManager>.GetInstance().ShowEmptyBG();

			var libs = Singleton<WizardDataParser>.GetInstance().GetLibDataList();
			foreach (var lib in libs)
			{
				AllLibList.Add(lib.name, lib.style);
				FSLogger.Info("activity.name:" + lib.name + ", activity.style:" + lib.style);

				// After the first native library is found, later libraries are not checked again.
				if(false == hasNative)
				{
					if(lib.style == WIZARD_STYLE_NATIVE)
					{
						FSLogger.Info("has native page");
						hasNative = true;
					}
				}
			}

			var pages = Singleton<WizardDataParser>.GetInstance().GetPageDataList();
			foreach (var page in pages)
			{
				// Add throws if two pages share a page name.
				AllPageList.Add(page.page_name, page);
				if (!AllActivityList.ContainsKey(page.activity_name))
				{
					AllActivityList.Add(page.activity_name, page.style);
				}
			}

			FSLogger.Info($"AllLibList count {AllLibList.Count}");
			FSLogger.Info($"AllPageList count {AllPageList.Count}");

			foreach (var activity in AllActivityList)
			{
				FSLogger.Info("activity name: " + activity.Key);

				// Only dotnet activities are created here. If Create returns null, that activity's
				// pages are not registered.
				if (activity.Value == WIZARD_STYLE_DOTNET)
				{
					var wizardActivity = Singleton<WizardActivityManager>.GetInstance().Create(activity.Key, Singleton<WizardViewManager>.GetInstance().ContentLayer);
					if (wizardActivity != null)
					{
						Singleton<WizardPageManager>.GetInstance().Register(wizardActivity.ProdPageList);
						Singleton<WizardMobileConnectManager>.GetInstance().RegisterPageForMobile(wizardActivity.MobilePageList);
					}
				}
			}

			FSLogger.Info($"hasNative {hasNative}");

			if (hasNative)
			{
				var nativePageList = new Dictionary<string, IWizardProdPage>();
				var nativeMobilePageList = new Dictionary<string, IWizardMobilePage>();
				foreach (var page in AllPageList)
				{
					// The lookup always succeeds, because the loop above added the activity of
					// every page.
					if(AllActivityList[page.Value.activity_name] == WIZARD_STYLE_NATIVE)
					{
						// Two separate wrapper objects are built for each native page: one goes to
						// the page manager and one to the mobile connect manager.
						nativePageList.Add(page.Value.page_name, new WizardLegacyPage(page.Value.activity_name, page.Value.page_name, Singleton<WizardViewManager>.GetInstance().ContentLayer));
						nativeMobilePageList.Add(page.Value.page_name, new WizardLegacyPage(page.Value.activity_name, page.Value.page_name, Singleton<WizardViewManager>.GetInstance().ContentLayer));
					}
				}
				// Mobile-only entry. It has no record in AllPageList, so it never enters
				// ValidPageList.
				nativeMobilePageList.Add("mva-selection-page", new WizardLegacyPage("mva-selection-page", "mva-selection-page", Singleton<WizardViewManager>.GetInstance().ContentLayer));

				Singleton<WizardMobileConnectManager>.GetInstance().RegisterPageForMobile(nativeMobilePageList);
				// In both branches, the mobile connect manager is initialized only after its page
				// list is registered.
				Singleton<WizardMobileConnectManager>.GetInstance().Initialize();
				Singleton<WizardPageManager>.GetInstance().Register(nativePageList);

				FSLogger.Info($"Native page count {nativePageList.Count}");
			
				WizardMessageConnectionStub stub = WizardMessageConnectionStub.GetInstance();

				// Drops any earlier pending start, so a repeated Initialize cannot schedule two
				// starts.
				if (timer != null)
				{
					timer.Stop();
					timer.Dispose();
					timer = null;
				}

				timer = new Timer(TIMER_PERIOD);
				// The handler disposes and clears the timer before starting. Returning false stops
				// the NUI Timer, so it fires once and a later ShowWizard does nothing.
				timer.Tick += (object source, Timer.TickEventArgs e) =>
				{
					timer.Stop();
					timer.Dispose();
					timer = null;
					FSLogger.Info("timer callback");

					StartWizard();
					return false;
				};
				timer.Start();
			}
			else
			{
				// No native pages, so the wizard has nothing to wait for and starts immediately.
				Singleton<WizardMobileConnectManager>.GetInstance().Initialize();
				StartWizard();
			}
		}

		/// <summary>
		/// Starts the wizard early only while the start timer is still pending. Once the timer has
		/// fired or been cancelled, this call does nothing.
		/// </summary>
		public void ShowWizard()
		{
			if (timer != null)
			{
				timer.Stop();
				timer.Dispose();
				timer = null;
				StartWizard();
			}
		}

		/// <summary>
		/// Forwards only to dotnet activities. Native-style entries are logged and skipped, and
		/// Pause, Terminate and AppControlReceived below do the same.
		/// </summary>
		public void Resume()
		{
			foreach (var activity in AllActivityList)
			{
				FSLogger.Info("key: " + activity.Key + ", value: " + activity.Value);
				if (activity.Value == WIZARD_STYLE_DOTNET)
					Singleton<WizardActivityManager>.GetInstance().Resume(activity.Key);
			}
		}

		public void Pause()
		{
			foreach (var activity in AllActivityList)
			{
				FSLogger.Info("key: " + activity.Key + ", value: " + activity.Value);
				if (activity.Value == WIZARD_STYLE_DOTNET)
					Singleton<WizardActivityManager>.GetInstance().Pause(activity.Key);
			}
		}

		public void Terminate()
		{
			// The exit request goes out before the dotnet activities are destroyed. The mobile
			// connect manager is torn down last.
			Singleton<WizardInteractionManager>.GetInstance().RequestExit();

			foreach (var activity in AllActivityList)
			{
				FSLogger.Info("key: " + activity.Key + ", value: " + activity.Value);
				if (activity.Value == WIZARD_STYLE_DOTNET)
					Singleton<WizardActivityManager>.GetInstance().Destroy(activity.Key);
			}

			Singleton<WizardMobileConnectManager>.GetInstance().Destroy();
		}

		public void AppControlReceived(AppControlReceivedEventArgs e)
		{
			foreach (var activity in AllActivityList)
			{
				FSLogger.Info("key: " + activity.Key + ", value: " + activity.Value);
				if (activity.Value == WIZARD_STYLE_DOTNET)
					Singleton<WizardActivityManager>.GetInstance().AppControlReceived(activity.Key, e);
			}
		}

		/// <summary>
		/// Builds ValidPageList, styles and step numbers, then shows the first page whose Skip
		/// returns false. It is reached from Initialize, the start timer, or ShowWizard.
		/// </summary>
		private void StartWizard()
		{
			var total = Singleton<WizardDataParser>.GetInstance().GetPageDataList();
			FSLogger.Info($"GetPageDataList count {total.Count}");

			int stepCount = 0;
			int region = 0;
			int groupId = 0;
			var skipPagelist = false;

			List<string> skipPages = new List<string>();
			string tempString = "";
			// Loading is finished before the page list is filtered.
			Singleton<WizardLoadingManager>.GetInstance().FinishLoading();

			if (hasNative)
			{
				// When WizardContext.MemoryRegistered holds a "finishLoading" JSON array, only the
				// pages named in it are kept (the list is called skipPages). When the key is
				// absent, "[]" is parsed, skipPagelist stays false, and every page is considered.
				skipPagelist = Singleton<WizardContext>.GetInstance().MemoryRegistered.TryGetValue("finishLoading", out tempString);
				var jarray = Newtonsoft.Json.Linq.JArray.Parse(skipPagelist ? tempString : "[]");
				var stringArray = jarray.ToObject<string[]>();

				skipPages.AddRange(stringArray);
				FSLogger.Info($"Getpagelist : {skipPagelist}, list : {tempString}");
				FSLogger.Info($"array count : {jarray.Count}");
				foreach (var page in jarray.Children())
				{
					FSLogger.Info($"page name : " + page.Value<string>().ToString());
				}
			}

			foreach (PageData page in total)
			{
				FSLogger.Info($"contains3 : {skipPages.Contains(page.page_name)}");
				if (!skipPagelist || skipPages.Contains(page.page_name))
				{
					FSLogger.Info($"page name2 : " + page.page_name);
					// Only pages that the page manager's Activity check accepts get a style and a
					// step number.
					if (Singleton<WizardPageManager>.GetInstance().Activity(page.page_name))
					{
						FSLogger.Info($"pagename : " + page.page_name);
						ValidPageList.Add(page.page_name);
						ValidPageStyleList.Add(page.page_name, AllActivityList[page.activity_name]);
						// A step is counted when the group changes to a value other than -1.
						// Example: groups 0,0,1,1,-1,2 give steps 0,0,1,1,1,2 and a TotalStepCount
						// of 2; the -1 page keeps step 1 but resets groupId, so group 2 counts
						// again.
						if ((region = AllPageList[page.page_name].group) != groupId)
						{
							if (region != -1)
							{
								stepCount++;
							}
							groupId = region;
						}
						ValidPageStepNumberList.Add(page.page_name, stepCount);
					}
				}
			}

			Singleton<WizardContext>.GetInstance().TotalStepCount = stepCount;
			Singleton<WizardViewManager>.GetInstance().SetTotalStepCount(stepCount);

			if (hasNative)
			{
				// Builds the JSON array of valid names by hand, e.g. ["welcome","network"]. A
				// comma is added after every name except the last one.
				tempString = "[";
				foreach (string page in ValidPageList)
				{
					tempString += "\"" + page + "\"";
					if (page != ValidPageList[ValidPageList.Count - 1])
						tempString += ",";
				}
				tempString += "]";
				Singleton<WizardInteractionManager>.GetInstance().NofityFinishLoading(tempString);
			}

			// Navigation stays locked until a fade-in callback, or FinishMotion for a native first
			// page, reopens it.
			Singleton<WizardContext>.GetInstance().EnableToMove = false;

			currentPageindex = 0;
			for (; currentPageindex < ValidPageList.Count; currentPageindex++)
			{
				if (false == Singleton<WizardPageManager>.GetInstance().Skip(ValidPageList[currentPageindex]))
				{
					// The first page is its own "before" page, so SetCurrentInfo gets a valid
					// previous index and OnFadeOutAniFinished hides nothing.
					prevPageindex = currentPageindex;
					SetCurrentInfo(prevPageindex, currentPageindex);

					FSLogger.Info("currentPage : " + ValidPageList[currentPageindex] + ", currentStyle: " + ValidPageStyleList[ValidPageList[currentPageindex]]);

					// A dotnet first page is prepared and shown directly with InitContentView. A
					// native first page goes through the same sequence as a normal move.
					if(WIZARD_STYLE_DOTNET == ValidPageStyleList[ValidPageList[currentPageindex]])
					{
						Singleton<WizardContext>.GetInstance().FirstPageName = ValidPageList[currentPageindex];
						
						Singleton<WizardPageManager>.GetInstance().Prepare(ValidPageList[currentPageindex], PageMovingDirections.Next);
						Singleton<WizardViewManager>.GetInstance().InitContentView(Singleton<WizardPageManager>.GetInstance().GetPageLayout(ValidPageList[currentPageindex]));
						Singleton<WizardViewManager>.GetInstance().StartPageMotion(false);
					}
					else
					{
						NotifyForDifferStylePageMove(currentPageindex, PageMovingDirections.Next);
						PrepareMotion();
						SetCurrentInfo(prevPageindex, currentPageindex);
						ProcessPage(PageMovingDirections.Next);
						StartMotion();
						FinishMotion();
					}
					break;
				}
				FSLogger.Info("skipped.");
			}

			// If every page is skipped, no page is prepared or shown here.
			if (currentPageindex >= ValidPageList.Count)
			{
				FSLogger.Info("all pages are skipped.");
			}
			else
			{
				FSLogger.Info("current page name:" + ValidPageList[currentPageindex]);
			}

			Singleton<WizardViewManager>.GetInstance().UpdateLayout();

			PlayBackgroundMusic();
		}

		/// <summary>
		/// Returns false when BGM creation fails. StartWizard ignores the result.
		/// </summary>
		private bool PlayBackgroundMusic()
		{
			FSLogger.Info("BGMPath: " + WizardData.GetBGMPath());
			if (!Singleton<WizardBackgroundMusic>.GetInstance().Create(WizardData.GetBGMPath()))
			{
				FSLogger.Error("BGM Create Failed");
				return false;
			}

			FSLogger.Info("play BGM");
			return true;
		}

		public void GotoNextPage()
		{
			FSLogger.Info("GotoNextPage");

			if (!IsEnableToMove())
			{
				FSLogger.Error("Doing Page motion.");

				return;
			}

			Singleton<WizardContext>.GetInstance().EnableToMove = false;

			prevPageindex = currentPageindex;

			// When WizardContext names a different page than the index points to, the index is
			// re-read from that name. The search then starts at that page itself. Example: with
			// [a,b,c], index 0 and context page "b", the search begins at b rather than c.
			if (Singleton<WizardContext>.GetInstance().CurrentPageName != ValidPageList[currentPageindex])
			{
				FSLogger.Info("current page name: " + Singleton<WizardContext>.GetInstance().CurrentPageName);
				currentPageindex = ValidPageList.IndexOf(Singleton<WizardContext>.GetInstance().CurrentPageName);
			}
			else
			{
				currentPageindex++;
			}

			for (; currentPageindex < ValidPageList.Count; currentPageindex++)
			{
				FSLogger.Info($"currentinext: {currentPageindex}");
				if (false == Singleton<WizardPageManager>.GetInstance().Skip(ValidPageList[currentPageindex]))
				{
					FSLogger.Info("Skip false case done");
					// SetCurrentInfo must run before NotifyForDifferStylePageMove and
					// PrepareMotion, because both read the before and current styles from
					// WizardContext.
					SetCurrentInfo(prevPageindex, currentPageindex);
					NotifyForDifferStylePageMove(currentPageindex, PageMovingDirections.Next);
					PrepareMotion();
					ProcessPage(PageMovingDirections.Next);
					StartMotion();
					FinishMotion();
					break;
				}

				FSLogger.Info("skipped.");
			}

			// Running past the last page exits the app, and the move lock stays closed.
			if (currentPageindex >= ValidPageList.Count)
			{
				FSLogger.Error("Last page....ExitApp");
				ExitApp();
			}
			else
			{
				Singleton<WizardViewManager>.GetInstance().UpdateLayout();
			}
		}

		public void GotoPrevPage()
		{
			FSLogger.Info("GotoPrevPage");

			if (!IsEnableToMove())
			{
				FSLogger.Error("Doing Page motion.");

				return;
			}

			Singleton<WizardContext>.GetInstance().EnableToMove = false;

			prevPageindex = currentPageindex;

			if (Singleton<WizardContext>.GetInstance().CurrentPageName != ValidPageList[currentPageindex])
			{
				FSLogger.Info("current page name: " + Singleton<WizardContext>.GetInstance().CurrentPageName);
				currentPageindex = ValidPageList.IndexOf(Singleton<WizardContext>.GetInstance().CurrentPageName);
			}
			else
			{
				// Moves back one page. The loop below keeps stepping back past pages whose Skip
				// returns true.
				currentPageindex--;
			}

			for (; currentPageindex >= 0; currentPageindex--)
			{
				FSLogger.Info($"currentinext: {currentPageindex}");
				if (false == Singleton<WizardPageManager>.GetInstance().Skip(ValidPageList[currentPageindex]))
				{
					FSLogger.Info("Skip false case done");
					SetCurrentInfo(prevPageindex, currentPageindex);
					NotifyForDifferStylePageMove(currentPageindex, PageMovingDirections.Previous);
					PrepareMotion();
					ProcessPage(PageMovingDirections.Previous);
					StartMotion();
					FinishMotion();
					break;
				}

				FSLogger.Info("skipped.");
			}

			// Stepping before the first page exits the app, except for the PINCODE wizard type.
			// There the old index is restored and the lock reopened, so the user stays on the
			// current page.
			if (currentPageindex < 0 && Singleton<WizardContext>.GetInstance().WizardType != TYPE.PINCODE)
			{
				FSLogger.Error("frist page....ExitApp");
				ExitApp();
			}
			else if (currentPageindex < 0)
			{
				currentPageindex = prevPageindex;
				Singleton<WizardContext>.GetInstance().EnableToMove = true;
			}
			else
			{
				Singleton<WizardViewManager>.GetInstance().UpdateLayout();
			}
		}

		/// <summary>
		/// Unlike next and previous, a jump ignores Skip and shows the target page even if Skip
		/// would return true.
		/// </summary>
		public void GotoSpecificPage(string targetPageName)
		{
			FSLogger.Info("GotoSpecificPage : " + targetPageName);

			if (!IsEnableToMove())
			{
				FSLogger.Error("Doing Page motion.");

				return;
			}

			Singleton<WizardContext>.GetInstance().EnableToMove = false;

			prevPageindex = currentPageindex;

			// Only names in ValidPageList can be jumped to. Any other name is ignored after the
			// move lock is released again.
			int targetIndex = ValidPageList.IndexOf(targetPageName);

			FSLogger.Info($"prev index: {currentPageindex} targetIndex: {targetIndex}");

			// IndexOf returns -1 for a name that is not in the list.
			if (targetIndex < 0 || targetIndex >= ValidPageList.Count)
			{
				FSLogger.Error("invalid page...ignore");
				Singleton<WizardContext>.GetInstance().EnableToMove = true;
				return;
			}

			currentPageindex = targetIndex;
			FSLogger.Info($"currentinext: {currentPageindex}");

			SetCurrentInfo(prevPageindex, currentPageindex);
			NotifyForDifferStylePageMove(currentPageindex, PageMovingDirections.Jump);
			PrepareMotion();
			ProcessPage(PageMovingDirections.Jump);
			StartMotion();
			FinishMotion();
			Singleton<WizardViewManager>.GetInstance().UpdateLayout();
		}

		/// <summary>
		/// Only marks the mobile connection as dropped by the TV. The page indexes are not changed
		/// here.
		/// </summary>
		public void GotoStartPage()
		{
			FSLogger.Info("GotoStartPage");

			Singleton<WizardMobileConnectManager>.GetInstance().SetUnConnectedByTV();
		}

		/// <summary>
		/// Requests exit, lowers the window, then asks the service manager to run
		/// "terminate_wizard" with no data.
		/// </summary>
		public void ExitApp()
		{
			FSLogger.Info("ExitApp");

			Singleton<WizardInteractionManager>.GetInstance().RequestExit();

			WizardWindowUtil.Lower();
			Singleton<ServiceManager>.GetInstance().InvokeService("terminate_wizard", null);
		}

		public void RestructOrderedPage()
		{
			FSLogger.Info("RestructOrderedPage");
		}

		public void ControlObject(Components obj, ComponentControls control, string custom = "")
		{
			FSLogger.Info($"ControlObject...obj:{obj}, contro:{control}, custom:{custom}");
			Singleton<WizardViewManager>.GetInstance().ControlObject(obj, control, custom);
		}

		/// <summary>
		/// Only Stop has an effect: it destroys the background music. Other values are just logged.
		/// </summary>
		public void ControlBGM(BGMControls control)
		{
			FSLogger.Info($"ControlBGM : {control}");
			if (control == BGMControls.Stop)
			{
				Singleton<WizardBackgroundMusic>.GetInstance().Destroy();
			}
		}

		public void SendKPILog(string message)
		{
			FSLogger.Info("SendKPILog :" + message);
			// JsonConvert returns null for input such as "null"; that case is logged and dropped.
			var kpiData = JsonConvert.DeserializeObject<KpiData>(message);

			if (kpiData == null)
			{
				FSLogger.Error("kpiData is null");
				return;
			}

			Singleton<WizardLogManager>.GetInstance().SendKPILog(kpiData);
		}

		public void SendPageMessage(string from, string dest, string message, ServiceManager.ReplyCallback callback = null)
		{
			FSLogger.Info("SendPageMessage..from:" + from + ", dest:" + dest + ", message:" + message);
		}

		public void SendMessageToMobile(string message)
		{
			FSLogger.Info("SendMessageToMobile :" + message);
		}

		public void SetPauseExitStatus(PauseTerminationTypes status)
		{
			FSLogger.Info($"SetPauseExitStatus :{status}");
		}

		#region private functions

		/// <summary>
		/// Fires when a page finishes fading in. It reopens navigation and tells every page which
		/// page is now current.
		/// </summary>
		private void OnFadeInAniFinished(object sender, EventArgs e)
		{
			FSLogger.Info("OnFadeInEnd");

			Singleton<WizardContext>.GetInstance().EnableToMove = true;

			NotifyPageChangedAll();
		}

		/// <summary>
		/// When the first page is shown, prev equals current, so no page is hidden. Hide and Show
		/// both use the direction stored by ProcessPage.
		/// </summary>
		private void OnFadeOutAniFinished(object sender, EventArgs e)
		{
			FSLogger.Info("OnFadeOutEnd");

			if (prevPageindex != currentPageindex && prevPageindex >= 0 && prevPageindex < ValidPageList.Count)
			{
				Singleton<WizardPageManager>.GetInstance().Hide(ValidPageList[prevPageindex], Singleton<WizardContext>.GetInstance().LastDirection);
			}

			if (currentPageindex >= 0 && currentPageindex < ValidPageList.Count)
			{
				Singleton<WizardViewManager>.GetInstance().UpdateStepIndicator(Singleton<WizardContext>.GetInstance().BeforeStepNum, Singleton<WizardContext>.GetInstance().BeforePageName,
					Singleton<WizardContext>.GetInstance().CurrentStepNum, Singleton<WizardContext>.GetInstance().CurrentPageName);

				Singleton<WizardPageManager>.GetInstance().Show(ValidPageList[currentPageindex], Singleton<WizardContext>.GetInstance().LastDirection);
			}
		}

		/// <summary>
		/// An out-of-range index is reported as an empty page name.
		/// </summary>
		private void NotifyPageChangedAll()
		{
			FSLogger.Info("NotifyPageChangedAll");

			string currentPageName = "";
			string beforePageName = "";
			if (prevPageindex >= 0 && prevPageindex < ValidPageList.Count)
			{
				beforePageName = ValidPageList[prevPageindex];
			}
			if (currentPageindex >= 0 && currentPageindex < ValidPageList.Count)
			{
				currentPageName = ValidPageList[currentPageindex];
			}

			FSLogger.Info("current style = " + ValidPageStyleList[currentPageName]);

			Singleton<WizardPageManager>.GetInstance().PageChangedAll(currentPageName, beforePageName);
		}

		/// <summary>
		/// The parameters shadow the fields, and both must be valid indexes into ValidPageList.
		/// Name, style and step number are written for the current and before pages.
		/// </summary>
		private void SetCurrentInfo(int prevPageindex, int currentPageindex)
		{
			FSLogger.Info("SetCurrentInfo");

			Singleton<WizardContext>.GetInstance().CurrentPageName = ValidPageList[currentPageindex];
			Singleton<WizardContext>.GetInstance().BeforePageName = ValidPageList[prevPageindex];
			Singleton<WizardContext>.GetInstance().CurrentPageIndex = currentPageindex;
			Singleton<WizardContext>.GetInstance().CurrentPageStyle = ValidPageStyleList[ValidPageList[currentPageindex]];
			Singleton<WizardContext>.GetInstance().BeforePageStyle = ValidPageStyleList[ValidPageList[prevPageindex]];
			Singleton<WizardContext>.GetInstance().CurrentStepNum = ValidPageStepNumberList[ValidPageList[currentPageindex]];
			Singleton<WizardContext>.GetInstance().BeforeStepNum = ValidPageStepNumberList[ValidPageList[prevPageindex]];
		}

		/// <summary>
		/// The interaction manager is told the target name and direction only when the page being
		/// left is a dotnet page.
		/// </summary>
		private void NotifyForDifferStylePageMove(int currentPageindex, PageMovingDirections dir)
		{
			FSLogger.Info("NotifyForDifferStylePageMove CurrentPageStyle: " + Singleton<WizardContext>.GetInstance().CurrentPageStyle);
			FSLogger.Info("NotifyForDifferStylePageMove BeforePageStyle: " + Singleton<WizardContext>.GetInstance().BeforePageStyle);

			if (WIZARD_STYLE_DOTNET == Singleton<WizardContext>.GetInstance().BeforePageStyle)
			{
				FSLogger.Info($"Notify page change start for direction:{dir}, page name: {ValidPageList[currentPageindex]}");

				Singleton<WizardInteractionManager>.GetInstance().NotifyPageChange(ValidPageList[currentPageindex], dir);

				FSLogger.Info($"Notify page change done for WizardType:{Singleton<WizardContext>.GetInstance().WizardType}");
			}
			else
			{
				FSLogger.Info("From the not dotnet page, no need notify move event");
			}
		}

		/// <summary>
		/// Callbacks are re-initialized, then re-added only when the target is not native. Native
		/// targets get no fade callbacks, so FinishMotion reopens navigation for them instead.
		/// </summary>
		private void PrepareMotion()
		{
			Singleton<WizardViewManager>.GetInstance().InitMotionEvent(OnFadeInAniFinished, OnFadeOutAniFinished);

			FSLogger.Info("PrepareMotion CurrentPageStyle: " + Singleton<WizardContext>.GetInstance().CurrentPageStyle);
			FSLogger.Info("PrepareMotion BeforePageStyle: " + Singleton<WizardContext>.GetInstance().BeforePageStyle);

			if (WIZARD_STYLE_NATIVE == Singleton<WizardContext>.GetInstance().CurrentPageStyle)
			{
				FSLogger.Info("From the any page to native page, no register motion event");
			}
			else
			{
				Singleton<WizardViewManager>.GetInstance().AddMotionEvent(OnFadeInAniFinished, OnFadeOutAniFinished);
				FSLogger.Info("AddMotionEvent");
			}
		}

		private void StartMotion()
		{
			FSLogger.Info("StartMotion CurrentPageStyle: " + Singleton<WizardContext>.GetInstance().CurrentPageStyle);
			FSLogger.Info("StartMotion BeforePageStyle: " + Singleton<WizardContext>.GetInstance().BeforePageStyle);

			// A move from one native page to another only swaps the top content view, with no
			// animated page motion.
			if (WIZARD_STYLE_NATIVE == Singleton<WizardContext>.GetInstance().CurrentPageStyle &&
				WIZARD_STYLE_NATIVE == Singleton<WizardContext>.GetInstance().BeforePageStyle)
			{
				FSLogger.Info("From the native page to native page, no need page motion");

				Singleton<WizardViewManager>.GetInstance().SwitchTopContentView();
			}
			else
			{
				FSLogger.Info("StartPageMotion start");

				Singleton<WizardViewManager>.GetInstance().StartPageMotion(true);

				FSLogger.Info("StartPageMotion done");
			}
		}

		private void FinishMotion()
		{
			FSLogger.Info("FinishMotion CurrentPageStyle: " + Singleton<WizardContext>.GetInstance().CurrentPageStyle);
			FSLogger.Info("FinishMotion BeforePageStyle: " + Singleton<WizardContext>.GetInstance().BeforePageStyle);

			// For a native target, navigation reopens and pages are notified right away. The
			// previous page is hidden 2 seconds later by WaitDifferStyleFinishMotion.
			if (WIZARD_STYLE_NATIVE == Singleton<WizardContext>.GetInstance().CurrentPageStyle)
			{
				Singleton<WizardContext>.GetInstance().EnableToMove = true;

				NotifyPageChangedAll();

				FSLogger.Info("Need Wait time to hide motion for dotnet page hiding");

				FinishMotionStartTimer();
			}
			else
			{
				FSLogger.Info("From the any page to dotnot page, already processed with ani finished callback");
			}
		}

		private void ProcessPage(PageMovingDirections dir)
		{
			FSLogger.Info("ProcessPage CurrentPageName: " + Singleton<WizardContext>.GetInstance().CurrentPageName);
			FSLogger.Info("ProcessPage BeforePageName: " + Singleton<WizardContext>.GetInstance().BeforePageName);

			Singleton<WizardPageManager>.GetInstance().Prepare(Singleton<WizardContext>.GetInstance().CurrentPageName, dir);

			// The stored direction is later read by OnFadeOutAniFinished and
			// WaitDifferStyleFinishMotion when they hide the previous page.
			Singleton<WizardContext>.GetInstance().LastDirection = dir;

			Singleton<WizardViewManager>.GetInstance().ChangeContentView(Singleton<WizardPageManager>.GetInstance().GetPageLayout(Singleton<WizardContext>.GetInstance().BeforePageName), Singleton<WizardPageManager>.GetInstance().GetPageLayout(Singleton<WizardContext>.GetInstance().CurrentPageName));

			FSLogger.Info("currentView opacity init");
			var currentView = Singleton<WizardPageManager>.GetInstance().GetPageLayout(Singleton<WizardContext>.GetInstance().CurrentPageName);
			if (currentView != null)
			{
				// The new page layout starts fully transparent, so it stays invisible until the
				// page motion fades it in.
				currentView.Opacity = 0.0f;
			}
		}

		private void FinishMotionStartTimer()
		{
			FSLogger.Info("FinishMotionStartTimer");

			// The second lock flag blocks navigation until the 2-second timer fires, even though
			// EnableToMove was already set true.
			Singleton<WizardContext>.GetInstance().EnableToMoveForDifferStylePage = false;

			// Any earlier wait timer is stopped and detached from its handler, so only one delayed
			// hide is ever pending.
			if (waitDifferStylePageProc)
			{
				waitDifferStylePageProc.Stop();
				waitDifferStylePageProc.Tick -= WaitDifferStyleFinishMotion;
				waitDifferStylePageProc.Dispose();
				waitDifferStylePageProc = null;
			}

			waitDifferStylePageProc = new Timer(2000);
			waitDifferStylePageProc.Tick += WaitDifferStyleFinishMotion;
			waitDifferStylePageProc.Start();
			FSLogger.Info("waitDifferStylePageProc start");
		}

		/// <summary>
		/// Hides the page that was left, unless it is the current one, and reopens the second lock.
		/// Returning false makes the timer fire only once.
		/// </summary>
		private bool WaitDifferStyleFinishMotion(object o, EventArgs args)
		{
			FSLogger.Info("WaitDifferStyleFinishMotion");

			if (prevPageindex != currentPageindex && prevPageindex >= 0 && prevPageindex < ValidPageList.Count)
			{
				Singleton<WizardPageManager>.GetInstance().Hide(ValidPageList[prevPageindex], Singleton<WizardContext>.GetInstance().LastDirection);
			}

			Singleton<WizardContext>.GetInstance().EnableToMoveForDifferStylePage = true;

			return false;
		}

		/// <summary>
		/// A move is allowed only when both WizardContext flags are true.
		/// </summary>
		private bool IsEnableToMove()
		{
			FSLogger.Info($"EnableToMove {Singleton<WizardContext>.GetInstance().EnableToMove}");
			FSLogger.Info($"EnableToMoveForDifferStylePage {Singleton<WizardContext>.GetInstance().EnableToMoveForDifferStylePage}");

			return Singleton<WizardContext>.GetInstance().EnableToMove && Singleton<WizardContext>.GetInstance().EnableToMoveForDifferStylePage;
		}

		#endregion
	}
}
