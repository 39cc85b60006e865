// Stand-in for the Tizen platform's application registry (the package manager's database behind
// ApplicationInfo, ApplicationManager and the app's directories): lists the apps this build makes,
// from applications.json beside the assemblies (or the file TV_APPLICATIONS names), read on each
// look-up. Each app's folders lie under the build output: its optional "root" (the folder holding
// its res/, shared/res/ ..., relative to the running program's output folder, or absolute), else
// apps/<id>/. Its optional "privileges" list the privileges its package is signed with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Tizen.Applications
{
    public static class ApplicationRegistry
    {
        public class Entry
        {
            public string Id;
            public string Label;
            public string Exec;
            public string Type;
            public string Package;
            public string Version;
            public string Root;
            public List<string> Privileges = new List<string>();
            public Dictionary<string, string> Metadata = new Dictionary<string, string>();
        }

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("TV_APPLICATIONS");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "applications.json") : path;
            }
        }

        public static List<Entry> Load()
        {
            var entries = new List<Entry>();
            if (!File.Exists(FilePath))
            {
                return entries;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (JsonElement app in doc.RootElement.EnumerateArray())
                {
                    var entry = new Entry
                    {
                        Id = Text(app, "id"),
                        Label = Text(app, "label"),
                        Exec = Text(app, "exec"),
                        Type = Text(app, "type"),
                        Package = Text(app, "package"),
                        Version = Text(app, "version"),
                        Root = Text(app, "root"),
                    };
                    if (app.TryGetProperty("privileges", out JsonElement privileges))
                    {
                        foreach (JsonElement item in privileges.EnumerateArray())
                        {
                            entry.Privileges.Add(item.GetString());
                        }
                    }
                    if (app.TryGetProperty("metadata", out JsonElement metadata))
                    {
                        foreach (JsonProperty item in metadata.EnumerateObject())
                        {
                            entry.Metadata[item.Name] = item.Value.ValueKind == JsonValueKind.String ? item.Value.GetString() : item.Value.GetRawText();
                        }
                    }
                    entries.Add(entry);
                }
            }
            return entries;
        }

        private static string Text(JsonElement element, string name)
        {
            return element.TryGetProperty(name, out JsonElement value) ? value.GetString() : null;
        }

        /// <summary>
        /// The app with this id, or null.
        /// </summary>
        public static Entry Find(string applicationId)
        {
            return Load().Find(e => e.Id == applicationId);
        }

        /// <summary>
        /// The id of the running program: its registry entry (matched by assembly name), else the
        /// assembly name.
        /// </summary>
        public static string CurrentApplicationId
        {
            get
            {
                string exec = Assembly.GetEntryAssembly()?.GetName().Name;
                return Load().Find(e => e.Exec == exec)?.Id ?? exec;
            }
        }

        /// <summary>
        /// The root folder of an app's data under the build output (ends with '/'): the "root" of
        /// the app (or of the package) of this id when it has one.
        /// </summary>
        public static string AppRoot(string applicationId)
        {
            var entry = Load().Find(e => e.Id == applicationId && !string.IsNullOrEmpty(e.Root))
                ?? Load().Find(e => e.Package == applicationId && !string.IsNullOrEmpty(e.Root));
            if (entry != null)
            {
                return Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, entry.Root)).TrimEnd('/') + "/";
            }
            return Path.Combine(AppContext.BaseDirectory, "apps", applicationId ?? "unknown") + "/";
        }
    }
}
