/*
 * Keeps one shared, lazily created store of CustomButton objects keyed by string, so they can be
 * saved, looked up and later destroyed together. Save adds or replaces an entry, Get returns one
 * or null, and Clear destroys the stored buttons before emptying the store. Each method only logs
 * an error and returns while the cache flag is off.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.Tv.App.CoBA.VRView.NUI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
	internal class CacheButtons
	{
		static CacheButtons instance = null;
		public static CacheButtons Instance
		{ 
			get{
				{
					if (instance == null)
					{
						// Created on first read; every later read returns this same object.
						instance = new CacheButtons();
					}
					return instance;
				}
			}
		}

		bool IsCacheOn { get; set;} = true;

		public object CurrentFocus { get; set;} = null;

		Dictionary<string, CustomButton> CacheContentDictionary = new Dictionary<string, CustomButton>();

		public CacheButtons() { }

		public void Save(string key, CustomButton content)
		{
			if (!IsCacheOn) {
				CommLogger.Error ("Cache is not on!");
				return;
			}
			// A null key is turned away here because Dictionary throws on a null key.
			if (key == null) {
				CommLogger.Error ("Key is null!");
				return;
			}

			if (!CacheContentDictionary.ContainsKey(key)) {
				CacheContentDictionary.Add(key, content);
				CommLogger.Error($"[CACHE]: Add Cache content , {key}:{CacheContentDictionary.Count}.");
			} else {
				// Replacing an entry drops the old button without destroying it.
				CacheContentDictionary [key] = content;
				CommLogger.Error($"[CACHE]: Mod Cache content , {key}:{CacheContentDictionary.Count}.");
			}
		}

		public CustomButton Get(string key)
		{
			if (!IsCacheOn) {
				CommLogger.Error ("Cache is not on!");
				return null;
			}

			if (CacheContentDictionary.ContainsKey(key)){
				return CacheContentDictionary[key];
			}
			return null;
		}

		public void Clear()
		{
			if (!IsCacheOn) {
				CommLogger.Error ("Cache is not on!");
				return;
			}
			if (CacheContentDictionary.Count > 0) {
				foreach (var key in CacheContentDictionary.Keys) {
					var content = CacheContentDictionary [key];
					if (content != null) {
						// The ref is to a local copy, so the dictionary entry is untouched until
						// the Clear below.
						DestroyUtility.DestroyView(ref content);
					}
				}
				// Logged before clearing, so this reports how many entries are being removed.
				CommLogger.Error($"[CACHE]: Clear : {CacheContentDictionary.Count}");
				CacheContentDictionary.Clear();
			}
		}
	}
}
