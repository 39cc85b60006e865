using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Tests.P071
{
    /// <summary>
    /// Starts the Work service as its own process (the engine runs once per process), from the build beside the
    /// tests, with the registry beside it listing the view-DB presentation package; then reads its sqlite.db.
    /// </summary>
    public class HomeWorkTests
    {
        private const string Db = "/home/owner/apps_rw/com.quavilor.tv.home.work/shared/trusted/sqlite.db";

        // The service's folders are the platform's (made at install): the run makes them first.
        internal static void RunService(string dll, string db, int waitMs = 8000, Dictionary<string, string> env = null)
        {
            File.Delete(db);
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            info.ArgumentList.Add("exec");
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
            info.Environment.Remove("TV_APPLICATIONS");
            foreach (var item in env ?? new Dictionary<string, string>())
            {
                info.Environment[item.Key] = item.Value;
            }
            using (Process process = Process.Start(info))
            {
                process.OutputDataReceived += (s, e) => { };
                process.ErrorDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // The tree is written on the main loop: quit once it has run a while.
                System.Threading.Thread.Sleep(waitMs);
                process.StandardInput.WriteLine("quit");
                Assert.True(process.WaitForExit(30000), "the service did not end");
            }
        }

        internal static List<(string id, string json)> Entities(string db)
        {
            var rows = new List<(string, string)>();
            using (var connection = new SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                using (var command = new SqliteCommand("SELECT componentID, UIJson FROM TableEntity ORDER BY UID", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add((reader.GetString(0), reader.IsDBNull(1) ? null : reader.GetString(1)));
                    }
                }
            }
            return rows;
        }

        [Fact]
        public void StartWritesTheFirstScreenAndItsCategoryRows()
        {
            RunService("Com.Quavilor.TV.Home.Work.dll", Db);

            var rows = Entities(Db);
            Assert.Equal("s/firstscreen", rows[0].id);
            Assert.Contains("Business Process (Work)", rows[0].json);
            Assert.Contains(rows, row => row.id == "d/work.category");
        }
    }
}
