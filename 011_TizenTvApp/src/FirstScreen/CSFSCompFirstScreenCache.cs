/*
 * Builds the ordered list of child class IDs for the first screen. Two fixed entries come first.
 * If the disclaimer is agreed by default, the categories come from CategoryListManager, or art and
 * media when that list is empty. Otherwise a fixed set is used, led by a work category on smart
 * monitors. A marker file on disk can add a game category before media, and the logo is always
 * added last.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.FirstScreen
{
    public class CSFSCompFirstScreenCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            var itemList = new List<string>();
            itemList.Add("s/privacy_app");
            itemList.Add("s/searchtab");

            if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                var menuCategoryList = Singleton<CategoryListManager>.GetInstance().GetCategories();
                // Null or empty covers a cache file that was absent or unreadable, so the two
                // default categories are used instead.
                if (menuCategoryList == null || menuCategoryList.Count == 0) // File removal check
                {
                    FSLogger.Debug("List has no item");
                    itemList.Add("d/art.category");
                    itemList.Add("d/media.category");
                }
                else
                {
                    //List In order
                    itemList.AddRange(menuCategoryList);
                }
            }
            else
            {
                if (FSSystemProperty.IsSmartMonitor)
                {
                    itemList.Add("d/work.category");
                }
                itemList.Add("d/art.category");
                itemList.Add("d/media.category");
            }

            itemList.Add("d/menu.category"); // test menu

            itemList.Add("s/systemdemo"); // systemdemo
            itemList.Add("d/mobilebff"); // mobilebff

            itemList.Add("s/home.account.nudge");

            //gameHome
            if (global::System.IO.File.Exists("/home/owner/share/gamehome_test"))
            {
                FSLogger.Error("GameHome Test Mode");
                // Server-provided categories may already contain game; this keeps it from
                // appearing twice.
                if (!itemList.Contains("d/game.category"))
                {
                    // Example: with art, media and menu in the list, game takes media's index and
                    // lands between art and media. With no media entry, mcIndex becomes Count and
                    // game is appended, still ahead of the logo added next.
                    var mcIndex = itemList.FindIndex(item => { return item == "d/media.category"; });
                    if (mcIndex < 0)
                    {
                        mcIndex = itemList.Count;
                    }
                    itemList.Insert(mcIndex, "d/game.category");
                }
            }

            itemList.Add("d/logo"); // Logo

            items = itemList.ToArray();

            return true;
        }
    }
}
