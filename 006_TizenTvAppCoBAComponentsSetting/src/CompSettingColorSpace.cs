/*
 * Shows a quick-setting item that steps the picture color space through Auto, Native and, when a
 * config flag allows, Custom, and writes each choice through Avoc. The constructor builds the mode
 * list and one element per mode. Run creates a debounce timer and subscribes to picture-mode
 * changes from Avoc and the TV service, and to enable-state changes. Picture-mode notifications go
 * to UpdateCurrentElement, which rebuilds the elements at once and lets OnTimer run one more
 * rebuild if further notifications arrive while the timer is running. While useCache is set,
 * building, subscribing and selection handling are put off until UpdateByOnShow clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System.Avoc;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed partial class CompSettingColorSpace : CompSettingAcceleratorBase, IEnableListener, ITvsSignalListener, ITimer
	{
		public static readonly string CLASS_ID = "s/setting.layer.colorspace";
		/// <summary>
		/// Delay passed to the library timer in Run; any notifications that arrive within it are
		/// merged into one trailing rebuild.
		/// </summary>
		private static readonly uint TIMER_UPDATE_DELAY = 800;

		/// <summary>
		/// ToggleColorSpaceMode casts these values straight to LibavocEnum.AvocColorSpaceTypee, so
		/// their numbers must match that enum, for example Custom = 4.
		/// </summary>
		private enum ColorSpaceMode
		{
			INVALID = -1,
			Auto = 0,
			Native = 1,
			Custom = 4,
		}

		private const int INVALID_INDEX = -1;
		/// <summary>
		/// Position in colorSpaceData of the shown mode; ToggleColorSpaceMode advances from it.
		/// </summary>
		private int currentIndex = 0;
		private Dictionary<ColorSpaceMode, ResourceColorSpace.UIType> colorSpaceUiTypeData = new Dictionary<ColorSpaceMode, ResourceColorSpace.UIType>();
		/// <summary>
		/// Maps element index to mode, with keys 0 to Count-1, so Elements[i] shows mode
		/// colorSpaceData[i]; GenerateElements rebuilds it.
		/// </summary>
		private Dictionary<int, ColorSpaceMode> colorSpaceData = new Dictionary<int, ColorSpaceMode>();
		private CSTimer updateTimer = null;
		/// <summary>
		/// Set from the first immediate rebuild until OnTimer clears it; updateRequested records a
		/// notification that arrived in that window.
		/// </summary>
		private bool timerInProgress = false;
		private bool updateRequested = false;

		public CompSettingColorSpace(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
		{
			InitializeColorSpaceUiData();

			// With the cache in use, elements are built later, when UpdateByOnShow calls
			// UpdateCurrentElement.
			if (!useCache)
			{
				GenerateElements();
				SetCurrentElement();
			}
		}

		/// <override_method />
		public override void Run(int syncCount = 0)
		{
			base.Run(syncCount);

			try
			{
				updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
				updateTimer.SetHandler(this);
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("Can't create timer %s1", e.Message);
			}

			if (!useCache)
			{
				RegisterUpdateHandler();
			}
		}

		private void InitializeColorSpaceUiData()
		{
			colorSpaceUiTypeData.Add(ColorSpaceMode.Auto, ResourceColorSpace.UIType.AUTO);
			colorSpaceUiTypeData.Add(ColorSpaceMode.Native, ResourceColorSpace.UIType.NATIVE);

			bool colorSpaceSupport;
			// With the flag set there are three elements (Auto, Native, Custom); without it there
			// are two.
			FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.BOOL_SUPPORT_CUSTOM_COLOR_SPACE, out colorSpaceSupport);

			FSLogger.DebugC("colorSpaceSupport: %s1",  colorSpaceSupport ? "T" : "F");

			if (colorSpaceSupport)
			{
				colorSpaceUiTypeData.Add(ColorSpaceMode.Custom, ResourceColorSpace.UIType.CUSTOM);
			}
		}

		private void SetCurrentElement()
		{
			try
			{
				currentIndex = GetCurrentColorSpaceIndex();
				FSLogger.DebugC("currentIndex: %d1, Elements.Length: %d2", currentIndex, Elements.Length);

				// When the mode is not in the list, the thrown exception is only logged and
				// CurrentElement keeps its old element.
				if (INVALID_INDEX == currentIndex)
				{
					throw new Exception("currentIndex is invalid");
				}

				CurrentElement = Elements[currentIndex];
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		private int GetCurrentColorSpaceIndex()
		{
			var currentColorSpaceMode = CurrentColorSpace();
			// For example, with entries {0: Auto, 1: Native, 2: Custom} and CurrentColorSpace()
			// returning Custom, index 2 is returned. A default pair would carry key 0 and Auto, so
			// the ContainsValue test is what rejects an unlisted mode.
			var currentColorSpaceIndex = colorSpaceData.Where(p => p.Value == currentColorSpaceMode).FirstOrDefault();

			if (ColorSpaceMode.INVALID == currentColorSpaceIndex.Value || !colorSpaceData.ContainsValue(currentColorSpaceMode))
			{
				FSLogger.DebugC("Fail to find data");
				return INVALID_INDEX;
			}

			FSLogger.DebugC("index: %d1", currentColorSpaceIndex.Key);
			return currentColorSpaceIndex.Key;
		}

		/// <override_method />
		public override void UpdateByOnShow()
		{
			FSLogger.DebugC("UpdateByOnShow");

			if (useCache)
			{
				// Subscribes without the immediate UpdateEnable call.
				RegisterUpdateHandler(false);
			}

			UpdateCurrentElement();
			// From here on, OnSelected and OnExit no longer skip their work.
			useCache = false;
			base.UpdateByOnShow();
		}

		private void GenerateElements()
		{
			currentIndex = 0;
			colorSpaceData.Clear();
			int i = 0;
			foreach (var item in colorSpaceUiTypeData)
			{
				colorSpaceData.Add(i++, item.Key);
			}

			Elements = new Element[colorSpaceData.Count];
			for (int index = 0; index < colorSpaceData.Count; ++index)
			{
				FSLogger.DebugC("Index: %d1, Mode: %s1, UIType: %s2", index, colorSpaceData[index].GetEnumName(), colorSpaceUiTypeData[colorSpaceData[index]].GetEnumName());
				Elements[index] = new ColorSpaceElement(this, colorSpaceUiTypeData[colorSpaceData[index]], settingEnable);
			}
		}

		/// <override_method />
		public override void OnExit()
		{
			FSLogger.DebugC("CompSettingColorSpace OnExit");
			base.OnExit();

			if (!useCache)
			{
				UnregisterUpdateHandler();
			}
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompSettingColorSpace(parent, instanceId);
		}

		/// <override_method />
		public override string VoiceSelectCommandSid()
		{
			return "SID_COLOR_SPACE";
		}

		/// <override_method />
		public override void OnSelected(Element element)
		{
			base.OnSelected(element);

			if (ColorSpaceCommon.ShowDisableInfomation())
			{
				return;
			}

			if (useCache)
			{
				return;
			}

			// The new mode is written first. The index is then derived again from
			// CurrentColorSpace so that the highlighted element follows the value that was read
			// back.
			ToggleColorSpaceMode();
			SetCurrentElement();
			UpdateItem();
			KPIManager.SendSelect(this);
		}

		/// <override_method />
		public override string AcceleratorInfo()
		{
			return "CS_" + CurrentColorSpace().ToString();
		}

		private void RegisterUpdateHandler(bool force = true)
		{
			// Both picture-mode sources lead to UpdateCurrentElement. Each += must be matched by
			// the -= in UnregisterUpdateHandler, or the handler runs more than once.
			Avocd.PictureModeChanged += OnAvocPictureModeChanged;
			Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.PICTURE_MODE_INFO_CHANGED, this);
			Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.COLOR_SPACE, this);

			if (force)
			{
				UpdateEnable();
			}
		}

		public void OnTvsSignalReceived(SignalType signal)
		{
			FSLogger.DebugC("OnTvsSignalReceived signal: %s1", signal.GetEnumName());
			if (SignalType.PICTURE_MODE_INFO_CHANGED != signal)
			{
				return;
			}

			UpdateCurrentElement();
		}

		private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
		{
			FSLogger.DebugC("CompSettingColorSpace OnAvocPictureModeChanged");
			UpdateCurrentElement();
		}

		private void UpdateCurrentElement()
		{
			FSLogger.DebugC("CompSettingColorSpace UpdateCurrentElement");
			// While quick settings are hidden, nothing is rebuilt and the timer is not touched.
			if (true != CompSettingCommon.QuickSettingShowState())
			{
				return;
			}

			FSLogger.DebugC("timerInProgress:%s1", timerInProgress ? "T" : "F");
			// Example: a notification at time 0 rebuilds at once and starts the timer. A second
			// one arrives before the timer fires, so it is flagged and the timer is restarted.
			// OnTimer then does a single rebuild after the delay.
			if (timerInProgress)
			{
				updateRequested = true;
				updateTimer.Stop(true);
				updateTimer.Start();
			}
			else
			{
				updateTimer.Start();
				timerInProgress = true;
				UpdateAsync();
			}
		}

		private void UpdateAsync()
		{
			GenerateElements();
			SetCurrentElement();
			UpdateEnable();
		}

		private void UnregisterUpdateHandler()
		{
			Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.COLOR_SPACE, this);
			Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
			Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.PICTURE_MODE_INFO_CHANGED, this);
		}

		private void ToggleColorSpaceMode()
		{
			FSLogger.DebugC("Previous Index: %d1, colorSpaceData.Count(): %d2", currentIndex, colorSpaceData.Count());
			// Wraps around the list: with Count 3, index 2 becomes 0; with Count 2, index 1
			// becomes 0.
			currentIndex = (currentIndex + 1) % colorSpaceData.Count();
			FSLogger.DebugC("Set Index: %d1, Set Mode: %s1", currentIndex, colorSpaceData[currentIndex].GetEnumName());

			using (new CheckDeadlock("ToggleColorSpaceMode AvocSetColorSpaceMode"))
			{
				try
				{
					var ret = Avocd.AvocSetColorSpace((LibavocEnum.AvocColorSpaceTypee)colorSpaceData[currentIndex], LibavocEnum.AvocSaveTypee.AVOC_SAVE_TYPE_CUR);
					if (ret != LibavocEnum.AvocErrore.AvocExitSuccess)
					{
						FSLogger.ErrorC("AvocSetColorSpace is failed");
					}
				}
				catch (Exception e)
				{
					FSLogger.Exception(e);
				}
			}
		}

		/// <override_method />
		public override void UpdateEnable()
		{
			Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.COLOR_SPACE);
			bool cachedValue;
			// Recomputes the enable state, then applies the cached flag for COLOR_SPACE.
			Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.COLOR_SPACE, out cachedValue);
			SetEnableStatus(cachedValue);
		}

		public void OnChange(string key, bool changedValue)
		{
			FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
			// Enable changes pushed by the checker are applied directly, without recomputing them.
			SetEnableStatus(changedValue);
		}

		public bool OnTimer()
		{
			FSLogger.DebugC("OnTimer");
			if (updateRequested)
			{
				// The deferred rebuild runs while holding the base class's autoLock.
				lock (autoLock)
				{
					UpdateAsync();
				}
				updateRequested = false;
			}
			timerInProgress = false;
			return false;
		}
	}
}
