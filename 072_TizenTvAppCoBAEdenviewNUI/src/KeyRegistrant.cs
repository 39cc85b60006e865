/*
 * Grabs remote-control keys for one window and releases them again through a single shared
 * instance. Start must run first: it stores the window that every later grab and ungrab uses,
 * reads the extra key list from configuration, and then grabs the fixed common keys and the
 * configured keys, all in exclusive mode. UnregisterKey releases both lists plus the exit key. The
 * home and exit keys are grabbed separately on request, and grabHomeKey records whether the home
 * key is held so that repeated checks don't grab or release it twice.
 */
using  System.Collections.Generic;
using  System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Tizen.NUI;
using Tizen.TV.FLUX;

using Tizen.TV.System;
using Tizen.TV.Application;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class KeyRegistrant
    {
        private static KeyRegistrant instance = null;

        private class RegisterKeyList
        {
            public List<string> key_list { get; set; }
        }

        /// <summary>
        /// These keys are grabbed on every start regardless of configuration.
        /// </summary>
        private readonly List<KeyValuePair<string,TVKeyGrabModes>> commonKeys = new List<KeyValuePair<string,TVKeyGrabModes>>() {                        
            new KeyValuePair<string,TVKeyGrabModes>("Up", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("Left", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("Right", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("Down", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("Return", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("XF86Back", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("XF86Display", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("XF86AndroidMenu", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("XF86ListHome", TVKeyGrabModes.EXCLUSIVE),
            new KeyValuePair<string,TVKeyGrabModes>("XF86ListEnd", TVKeyGrabModes.EXCLUSIVE),
        };        

        /// <summary>
        /// Filled from the configured key list and empty otherwise, so with no configuration only
        /// commonKeys are grabbed.
        /// </summary>
        private List<KeyValuePair<string,TVKeyGrabModes>> supportKeys = new List<KeyValuePair<string,TVKeyGrabModes>>();

        private RegisterKeyList regKeyList = null;

        /// <summary>
        /// Keys in this list are excluded by IsRegisteredKey. It stays null until configuration is
        /// found and is only ever set to an empty list.
        /// </summary>
        private List<string> sharedKeyList = null;

        private Window window = null;

        private bool grabHomeKey = false;

        internal static KeyRegistrant GetInstance()
        {
            if (instance == null) {
                instance = new KeyRegistrant();
            }
            return instance;
        }


        public void Start(Window window)
        {
            this.window = window;
            GeneratorKeyList();
            RegisterKey();
        }

        internal void GeneratorKeyList()
        {
            // The configuration value is expected as JSON such as {"key_list": ["A", "B"]}, which
            // adds A and B to supportKeys in exclusive mode. A null value leaves every field
            // untouched, and malformed JSON makes JObject.Parse throw out of Start before any key
            // is grabbed.
            string listStr = (string)Singleton<Vdb>.GetInstance().DataCustomKey("register_keylist");
            FSLogger.Debug(listStr);
            if(listStr != null){
                JObject jsonData = JObject.Parse(listStr);
                regKeyList = ((JToken)jsonData).ToObject<RegisterKeyList>();
                sharedKeyList = new List<string>(){};

                // Entries are appended without clearing, so calling this again adds the same keys
                // a second time; a missing key_list adds nothing.
                foreach (string key in regKeyList?.key_list ?? new List<string>()) {
                    supportKeys.Add(new KeyValuePair<string,TVKeyGrabModes>(key, TVKeyGrabModes.EXCLUSIVE));
                }
            }
        }

        internal bool IsRegisteredKey(string key){
            if(regKeyList?.key_list != null){
                // The config may parse with no key_list, leaving regKeyList non-null while its
                // list is null, so the list itself is checked as well.
                foreach (string registeredKey in regKeyList.key_list) {
                    // A key counts as registered only if it is in key_list and not in
                    // sharedKeyList; for example, with key_list ["A"] and an empty shared list,
                    // "A" returns true and "B" returns false.
                    if (key == registeredKey && (sharedKeyList == null || !sharedKeyList.Contains(registeredKey))) {
                        return true;
                    }
                }
            }
            return false;
        }
        
        internal void RegisterKey(){
            TVWindow.GrabKeyList(window, commonKeys.ToList());
            TVWindow.GrabKeyList(window, supportKeys.ToList());
        }

        internal void UnregisterKey(){
            TVWindow.UnGrabKeyList(window, commonKeys.ToList());
            TVWindow.UnGrabKeyList(window, supportKeys.ToList());

            UnregisterExitKey();
            UnregisterMultiViewKey();
        }

        internal void TryRegisterHomeKey(){
            using (var scope = new CheckTime("For Home Key Grab"))
            {
                string mainAppId = AppOperation.GetCurrentApp("http://tizen.org/appcontrol/operation/main");
                FSLogger.Debug("mainAppId = " + mainAppId);
                // The home key is held only while no main app is reported or the main app is one
                // particular app id; when another app becomes main, a held grab is released.
                if (string.IsNullOrEmpty(mainAppId) || mainAppId == "com.quavilor.tv.csfs") {
                    if(!grabHomeKey){
                        TVWindow.GrabKey(window, "XF86Home", TVKeyGrabModes.EXCLUSIVE);
                        FSLogger.Info($"Done - grab XF86Home");

                        grabHomeKey = true;
                    }
                }
                else if(grabHomeKey){
                    TVWindow.UnGrabKey(window, "XF86Home", TVKeyGrabModes.EXCLUSIVE);
                    FSLogger.Info($"Done - ungrab XF86Home");

                    grabHomeKey = false;
                }
                
            }
        }

        internal void RegisterExitKey()
        {
            TVWindow.GrabKey(window, "XF86Exit", TVKeyGrabModes.EXCLUSIVE);
            FSLogger.Info($"Done - grab XF86Exit");
        }

        internal void UnregisterExitKey()
        {
            TVWindow.UnGrabKey(window, "XF86Exit", TVKeyGrabModes.EXCLUSIVE);
            FSLogger.Info($"Done - ungrab XF86Exit");
        }

        internal void RegisterMultiViewKey()
        { 
        }

        internal void UnregisterMultiViewKey()
        { 
        }
    }
}
