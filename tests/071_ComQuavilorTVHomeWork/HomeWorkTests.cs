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

        // The service's folders are the platform's (made at install): the run makes them first, empty (the
        // engine's caches in data/ name the package paths of an earlier build). After waitMs, input (if any)
        // writes its lines; then the service quits. Its output lines go to output, if given.
        internal static void RunService(string dll, string db, int waitMs = 8000, Dictionary<string, string> env = null,
            Action<StreamWriter> input = null, System.Collections.Concurrent.ConcurrentQueue<string> output = null)
        {
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(db), "../.."));
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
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
                process.OutputDataReceived += (s, e) => output?.Enqueue(e.Data);
                process.ErrorDataReceived += (s, e) => output?.Enqueue(e.Data);
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // The tree is written on the main loop: quit once it has run a while.
                System.Threading.Thread.Sleep(waitMs);
                input?.Invoke(process.StandardInput);
                process.StandardInput.WriteLine("quit");
                Assert.True(process.WaitForExit(30000), "the service did not end");
            }
        }

        internal static List<(string id, string json, long parent, long uid)> Entities(string db)
        {
            var rows = new List<(string, string, long, long)>();
            using (var connection = new SqliteConnection("Data Source=" + db + ";Mode=ReadOnly;Pooling=False"))
            {
                connection.Open();
                using (var command = new SqliteCommand("SELECT componentID, UIJson, parentUID, UID FROM TableEntity ORDER BY UID", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add((reader.GetString(0), reader.IsDBNull(1) ? null : reader.GetString(1), reader.GetInt64(2), reader.GetInt64(3)));
                    }
                }
            }
            return rows;
        }

        // The rows once they pass the check, or as they stand after timeoutMs (the service writes them on its loop).
        internal static List<(string id, string json, long parent, long uid)> WaitForRows(string db,
            Func<List<(string id, string json, long parent, long uid)>, bool> check, int timeoutMs = 40000)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var rows = new List<(string id, string json, long parent, long uid)>();
                try
                {
                    rows = Entities(db);
                }
                catch (SqliteException)
                {
                    // Not written yet, or busy being written.
                }
                if (check(rows) || watch.ElapsedMilliseconds > timeoutMs)
                {
                    return rows;
                }
                System.Threading.Thread.Sleep(500);
            }
        }

        [Fact]
        public void StartWritesTheFirstScreenItsCategoryAndItsLayerRows()
        {
            RunService("Com.Quavilor.TV.Home.Work.dll", Db, 3000, null, _ => WaitForRows(Db, rows => rows.Exists(row => row.id == "s/app.layer")));

            var rows = Entities(Db);
            Assert.Equal("s/firstscreen", rows[0].id);
            Assert.Contains("Business Process (Work)", rows[0].json);
            var category = Assert.Single(rows, row => row.id == "d/work.category");
            Assert.Contains(rows, row => row.id == "s/system.layer" && row.parent == category.uid);
            Assert.Contains(rows, row => row.id == "s/app.layer" && row.parent == category.uid);
        }
    }
}
