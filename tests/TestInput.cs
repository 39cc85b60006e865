using System.Diagnostics;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tests
{
    /// <summary>
    /// What the tests give a program as the TV would: a key pressed and released on the window,
    /// time for its main loop, and the platform's common frame folders the presets load (one png per frame).
    /// </summary>
    internal static class TestInput
    {
        internal static void Press(string key)
        {
            Window.Instance.FeedKey(new Key(key, Key.StateType.Down));
            Window.Instance.FeedKey(new Key(key, Key.StateType.Up));
        }

        // Runs the main loop (timers, animations) for the given time, as the program's loop does between keys.
        internal static void Frames(int ms)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < ms)
            {
                MainLoop.RunPending();
                Thread.Sleep(2);
            }
        }

        internal static string CommonFrames(string name, int count)
        {
            string folder = ResourceUtility.GetCommonResourcePath(name);
            Directory.CreateDirectory(folder);
            for (int i = 0; i < count; i++)
            {
                File.WriteAllBytes(Path.Combine(folder, $"{name}_{i:D2}.png"), new byte[0]);
            }
            return folder;
        }
    }
}
