/*
 * Loads the wizard's JSON config from the path in WizardContext.JsonUri into one ParsedData and
 * hands its parts to callers. The app section is an array whose first element becomes AppData and
 * is copied into WizardContext. The lib and pages sections become the LibData and PageData lists.
 * Initialize must run after WizardTypeStr is set, or there is no path to read.
 */
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.Wizard.Core {
    internal class ParsedData
    {
        public AppData appData = new AppData();
        public List<LibData> activityList = new List<LibData>();
        public List<PageData> pageInfoList = new List<PageData>();
    }

    /// <summary>
    /// Field names are the JSON keys. A key missing from an entry leaves the initializer value in
    /// place, so for example style stays "native".
    /// </summary>
    internal class AppData
    {
        public string bgm_path = "";
        public bool step_visible = true;
        public bool arrow_visible = true;
    }

    internal class LibData
    {
        public string name = "";
        public string style = "native";
    }

    internal class PageData
    {
        public string page_name = "";
        public string activity_name = "";
        public int group = 0;
        public int step_number = 0;
        public string style = "native";
    }

    internal sealed class WizardDataParser : Singleton<WizardDataParser>
    {
        // Section Name
        private const string SECTION_APP = "app";
        private const string SECTION_LIB = "lib";
        private const string SECTION_PAGES = "pages";

        private ParsedData wizardParsedData = new ParsedData();
        private object fileLock = new object();

        internal void Initialize()
        {
            LoadWizardJsonFile();
        }

        /// <summary>
        /// The getters hand out the live objects. A later load replaces them, and it clears the old
        /// page list first, so a page list reference held from before is emptied.
        /// </summary>
        internal AppData GetAppData()
        {
            return wizardParsedData.appData;
        }

        internal List<LibData> GetLibDataList()
        {
            return wizardParsedData.activityList;
        }

        internal List<PageData> GetPageDataList()
        {
            return wizardParsedData.pageInfoList;
        }

        /// <summary>
        /// Any failure is logged and swallowed. A null JsonUri or missing file fails at the read, a
        /// missing section fails at ToString, and an empty app array fails at [0]. Steps before the
        /// failure keep their effect, so an empty app array leaves appData, lib and pages as they
        /// were.
        /// </summary>
        private void LoadWizardJsonFile()
        {
            FSLogger.Info("LoadWizardJsonFile");
            string jsonData = null;
            
            try {
                // The lock covers only the file read, not the parse or the updates that follow.
                lock(fileLock){
                    using (CheckTime jsonCheck = new CheckTime("LoadWizardJsonFile")){
                        jsonData = File.ReadAllText(WizardContext.GetInstance().JsonUri);
                    }
                }

                // An empty file skips parsing and leaves all data as it was.
                if (jsonData?.Length > 0) {
                    FSLogger.Info("Cache Data : " + jsonData);

                    JObject jobj = JObject.Parse(jsonData);

                    if (JsonConvert.DeserializeObject<List<AppData>>(jobj[SECTION_APP].ToString()) != null)
                    {
                        wizardParsedData.appData = JsonConvert.DeserializeObject<List<AppData>>(jobj[SECTION_APP].ToString())[0];
                    }

                    FSLogger.Info("AppInfo bgm path : " + wizardParsedData.appData.bgm_path);
                    FSLogger.Info(string.Format("AppInfo step visible : {0}",wizardParsedData.appData.step_visible));
                    FSLogger.Info(string.Format("AppInfo arrow visible : {0}",wizardParsedData.appData.arrow_visible));

                    WizardContext.GetInstance().BGMPath = wizardParsedData.appData.bgm_path;
                    WizardContext.GetInstance().StepVisible = wizardParsedData.appData.step_visible;
                    WizardContext.GetInstance().ArrowVisible = wizardParsedData.appData.arrow_visible;

                    JToken libList = jobj[SECTION_LIB];
                    wizardParsedData.activityList = JsonConvert.DeserializeObject<List<LibData>>(jobj[SECTION_LIB].ToString());
                    
                    wizardParsedData.pageInfoList.Clear();
                    wizardParsedData.pageInfoList = JsonConvert.DeserializeObject<List<PageData>>(jobj[SECTION_PAGES].ToString());
                }
            } catch(global::System.Exception e) {
                FSLogger.Exception(e);
            }
        }

        private void PrintItemList(Dictionary<string, string> list, [CallerMemberName] string memberName = "")
        {
            FSLogger.Info("Caller : " + memberName);
            foreach (KeyValuePair<string, string> item in list)
            {
                FSLogger.Info("  [" + item.Key + "] [" + item.Value + "]");
            }
        }
    }
}
