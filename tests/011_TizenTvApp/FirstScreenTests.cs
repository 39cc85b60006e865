using System.Collections.Generic;
using Xunit;

namespace Tests.P011
{
    /// <summary>
    /// Runs the built FirstScreen program (018's engine with the presentation ImplNUI loaded from its package through
    /// the registry) in a process of its own.
    /// </summary>
    public class FirstScreenTests
    {
        [Fact]
        public void Home_ShowsTheSidebarWithItsCategoryTiles_AndEndsOnQuit()
        {
            string output = TestInput.RunProgram("Tizen.Tv.App.FirstScreen", new string[0], new Dictionary<string, string>
            {
                ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/contextaware.service_enable=1;com.quavilor/featureconf/product.manufacturer=Quavilor",
            }, "hold Shift_L 20000", "screen", "quit");

            // The sidebar page takes the folded bar's width and the window's height, so its list loads the category tiles.
            Assert.Contains("Layout name=\"sidebarPageLayout\" pos=(0,0) size=(96,1080)", output);
            Assert.Contains("CategoryTileView name=\"ItemView0-0\" pos=(0,0) size=(288,96)", output);
            Assert.Contains("CategoryTileView name=\"ItemView1-0\"", output);
        }
    }
}
