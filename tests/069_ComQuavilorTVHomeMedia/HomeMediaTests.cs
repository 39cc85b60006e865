using Tests.P071;
using Xunit;

namespace Tests.P069
{
    /// <summary>
    /// Starts the Media service as its own process (as the Work service's test does) and reads its sqlite.db.
    /// </summary>
    public class HomeMediaTests
    {
        private const string Db = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/sqlite.db";

        [Fact]
        public void StartWritesTheMediaFirstScreenAndItsCategoryRows()
        {
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", Db);

            var rows = HomeWorkTests.Entities(Db);
            Assert.Equal("s/firstscreen", rows[0].id);
            Assert.Contains("Media Home Business", rows[0].json);
            Assert.Contains(rows, row => row.id == "d/media.category");
        }
    }
}
