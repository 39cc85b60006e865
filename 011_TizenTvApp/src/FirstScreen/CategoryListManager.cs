/*
 * Keeps the ordered category list for the first screen and stores it with a home recommendation
 * flag in a small text file. The constructor loads the file, subscribes to the access token
 * setting and starts a 15-second timer. The timer, or a new nonempty token, calls ServerCheck,
 * which runs the request on a background task. OnComplete compares the result with the held flag
 * and list. On any difference it replaces the list, rewrites the file and posts OnCategoryChanged
 * to each live listener. Readers get copies through GetCategories.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using static Tizen.TV.Service.CoBA.Core.MakeYourSmarthub;

/**
 * @ingroup CoreFramework
 * @addtogroup PermanentFirstScreen
 * Component Specification
 *
 *
 * \subsection PageStructureSpec Component configuration
 *
 * \subsection Render Rendering Policy
 *
 * \subsection Operation User Operation
 * \image html ManagementCategoryOperation.png
 *
 * \subsection Other Other options / requests
 *
 * \subpage CSFA_CATEGORY_LIST_SPEC  "Category List configuration"
 * \subpage CoBA_Categories "MyCategory Category List on Home"
 * @{
 */
namespace Tizen.Tv.App.FirstScreen
{
    internal class CategoryListManager : Singleton<CategoryListManager>, ITimer, IConfigStrListener, ISmartHubListener
    {
        //FILE HEADER : 1st line = HomeRec status, 2nd Line = item list size rest = item name.

        internal static readonly string CATEGORY_DB_PATH = DB.PATH_DATA + ".categoryCache";
        /// <summary>
        /// OnComplete replaces this list with a new object instead of editing it, so copies already
        /// handed out stay unchanged.
        /// </summary>
        private List<string> itemList = null;
        /// <summary>
        /// Weak references let a listener be collected without unregistering, and collected entries
        /// are skipped during notification.
        /// </summary>
        private List<global::System.WeakReference<ICategoryChanged>> listListener = new List<global::System.WeakReference<ICategoryChanged>>();

        private static readonly uint TIMER_DELAY = 15 * 1000; //15 seconds for delay

        internal enum ItemType
        {
            Section = 0,
            Tile
        }

        private CSTimer timer = null;
        private MakeNextHome makeNH = new MakeNextHome();

        /// <summary>
        /// Reset to empty when the setting becomes null or empty, so the next nonempty token always
        /// starts a check.
        /// </summary>
        private string atoken = ""; //Server Check would done if atoken is changed

        /// <summary>
        /// Written as the first line of the cache file, and stays "false" until a file or a server
        /// result supplies a value.
        /// </summary>
        public string HomeRec { get; private set; } = "false";

        public CategoryListManager() : base()
        {
            itemList = new List<string>();
            LoadFile();

            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.Atoken, this);
            timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
            timer.SetHandler(this);
            timer.Start();
        }

        public interface ICategoryChanged
        {
            void OnCategoryChanged();
        }

        public void RegisterCategoryChangedListener(ICategoryChanged listener)
        {
            lock (listListener)
            {
                listListener.Add(new global::System.WeakReference<ICategoryChanged>(listener));
            }
        }

        public void UnregisterCategoryListChangedListener(ICategoryChanged listener)
        {
            lock (listListener)
            {
                // Removal runs only when the listener is present. One pass then drops its entries,
                // and a second drops entries whose target has been collected.
                if (listListener.Exists(item => { return item.TryGetTarget(out var ret) && ret == listener; })) //unregisterLister forward
                {
                    listListener.RemoveAll(item => { return item.TryGetTarget(out var ret) && ret == listener; });
                    listListener.RemoveAll(item => { return !item.TryGetTarget(out var ret) || ret == null; });
                }
            }
        }

        private void LoadFile()
        {
            // Clearing first means a missing file or a failed read leaves an empty list, which the
            // first screen cache treats as the default case. A failure partway keeps the lines
            // read so far.
            itemList.Clear();

            try
            {
                if (!FSFile.Exists(CATEGORY_DB_PATH))
                {
                    return;
                }
                using (FSStreamReader fr = new FSStreamReader(CATEGORY_DB_PATH))
                {
                    HomeRec = fr.ReadLine();
                    // Puts the loaded flag into Vdb under the same key that OnComplete later reads
                    // back.
                    Vdb.GetInstance().SetCustomKey("homeRecommendation", HomeRec);
                    // Example file lines: "true", "2", "d/art.category", "d/media.category". These
                    // give HomeRec "true" and two items. A non-numeric count throws and is only
                    // logged.
                    var length = int.Parse(fr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                    for (int i = 0; i < length; i++)
                    {
                        itemList.Add(fr.ReadLine());
                    }
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.Debug("Exception : " + e);
            }
        }

        /// <summary>
        /// Rewrites the whole file in the layout LoadFile reads: the flag, the count, then one name
        /// per line. Failures are only logged, so the in-memory list can be newer than the file.
        /// </summary>
        internal void SaveItems(List<string> list)
        {
            try
            {
                //File Exists. have to overwrite it
                using (FSStreamWriter sw = new FSStreamWriter(CATEGORY_DB_PATH))
                {
                    sw.WriteLine(HomeRec.ToString());
                    var size = list.Count;
                    sw.WriteLine(size.ToString());
                    FSLogger.Debug(size.ToString());
                    foreach (var item in list)
                    {
                        sw.WriteLine(item);
                        FSLogger.Debug(item);
                    }
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.Debug("Exception :" + e);
            }
        }

        internal List<string> GetCategories()
        {
            // Callers get a snapshot that later changes never alter.
            return new List<string>(itemList); //Return new List for thread safe
        }

        public bool OnTimer()
        {
            ServerCheck();
            return false;
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            using (new CheckTime("Atoken changed"))
            {
                // A token event stops the pending timer, so the timer no longer starts its own
                // check.
                timer?.Stop(true);

                if (string.IsNullOrEmpty(changedValue))
                {
                    //if changeValue is  nullorwhitespace, no need to check server
                    atoken = "";
                    return;
                }

                // Example: the tokens "a" then "a" start one check, while "a", "", "a" start two,
                // because the empty value resets atoken.
                if (changedValue != atoken)
                {
                    atoken = changedValue;
                    ServerCheck();
                }
            }
        }

        private void ServerCheck()
        {
            // The request is given this object as its listener, which is how OnComplete receives
            // the result.
            FSParallelThread.Task((object o) =>
            {
                //Do in back ground Thread
                ((MakeYourSmarthub)makeNH).RequestMakeYourSmartHub(this);
                return null;
            });
        }

        /// <summary>
        /// Runs whatever the value of success is, and compares the fetched cache either way.
        /// </summary>
        public void OnComplete(bool success)
        {
            var newCategoryCache = makeNH.GetCategoryCache();
            foreach (var item in newCategoryCache)
            {
                FSLogger.Error(item);
            }

            var isSame = true;

            FSLogger.Error(Vdb.GetInstance().DataCustomKey("homeRecommendation")?.ToString());

            var newHomeRec = Vdb.GetInstance().DataCustomKey("homeRecommendation")?.ToString();
            // A different flag, or any change in category names or their order, counts as a
            // change, since SequenceEqual compares element by element.
            if (this.HomeRec != newHomeRec || !itemList.SequenceEqual(newCategoryCache))
            {
                this.HomeRec = newHomeRec;
                isSame = false;
            }

            if (!isSame)
            {
                // The new list is installed and saved to the file before any listener is told.
                itemList = newCategoryCache;
                SaveItems(itemList);
                //do Noti Change
                lock (listListener)
                {
                    foreach (var each in listListener)
                    {
                        each.TryGetTarget(out var listener);
                        if (listener != null)
                        {
                            // Each listener call is sent through FSEventManager instead of being
                            // made directly from this callback.
                            FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object o) =>
                            {
                                listener.OnCategoryChanged();
                            });
                        }
                    }
                }
            }
            else
            {
                FSLogger.Debug("SAME");
            }
        }
    }
}
/**
 * @}
 */
