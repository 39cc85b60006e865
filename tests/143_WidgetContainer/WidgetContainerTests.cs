using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests.P143
{
    /// <summary>
    /// Runs the built WidgetContainer program on the host stand-in with a registry that lists README's example widget
    /// package (built into packages/org.example.widget) under the container's widget metadata.
    /// </summary>
    public class WidgetContainerTests : IDisposable
    {
        private readonly string registry = Path.Combine(Path.GetTempPath(), "p143-" + Guid.NewGuid().ToString("N") + ".json");

        public void Dispose()
        {
            File.Delete(registry);
        }

        // The built program in a process of its own (its widget windows and load contexts are the process's).
        private string Run(string widgetEntry, params string[] lines)
        {
            File.WriteAllText(registry, "[{\"id\":\"com.quavilor.tv.widget.container\",\"exec\":\"WidgetContainer\"}" + widgetEntry + "]");
            return TestInput.RunProgram("WidgetContainer", new string[0], new Dictionary<string, string> { ["TV_APPLICATIONS"] = registry }, lines);
        }

        [Fact]
        public void ExampleWidget_IsCreatedResizedShownPausedResumedAndRemoved()
        {
            string output = Run(",{\"id\":\"org.example.widget\",\"exec\":\"bin/WidgetExample.dll\",\"root\":\"../../../../packages/org.example.widget\"," +
                "\"metadata\":{\"http://tizen.org/metadata/widget/aliasid\":\"com.quavilor.tv.widget.container\"}}",
                "widget create org.example.widget 400 300 hello", "screen", "widget resize org.example.widget/1 800 200", "widget pause org.example.widget/1", "screen",
                "widget resume org.example.widget/1", "screen", "widget remove org.example.widget/1", "screen");

            // Each screen prints the widget's window after the application's; after the remove it is gone.
            int at = 0;
            foreach (string shown in new[] { "Window title=\"org.example.widget/1\" size=(400,300)", "TextLabel name=\"ExampleWidget\" text=\"created hello\" pos=(0,0) size=(400,300)",
                "text=\"paused\" pos=(0,0) size=(800,200)", "text=\"resumed\"", "widget remove org.example.widget/1" })
            {
                at = output.IndexOf(shown, at);
                Assert.True(at >= 0, shown);
            }
            Assert.DoesNotContain("ExampleWidget", output.Substring(at));
        }

        [Fact]
        public void NoWidgetListed_ExitsWithoutRunning()
        {
            string output = Run("", "screen");

            Assert.DoesNotContain("Window", output);
        }
    }
}
