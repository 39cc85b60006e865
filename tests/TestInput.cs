using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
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

        // Returns once the running main loop has come to this call: a busy machine's loop can fall behind input
        // typed at a steady pace, so such input waits for it before its pause (the pause counts from the line before)
        // and after it (the timers due by then run before the line).
        internal static void LoopReached()
        {
            var reached = new ManualResetEventSlim();
            new TizenSynchronizationContext().Post(_ => reached.Set(), null);
            reached.Wait();
        }

        // Runs a built program (its apphost beside the tests) in a process of its own, whose windows, loaded plug-ins and
        // stand-in state are that process's, with these arguments, settings and input lines; returns what it printed.
        internal static string RunProgram(string program, string[] args, IDictionary<string, string> settings, params string[] lines)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, program)) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            Array.ForEach(args, start.ArgumentList.Add);
            foreach (KeyValuePair<string, string> setting in settings)
            {
                start.Environment[setting.Key] = setting.Value;
            }
            using (Process process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", lines) + "\n");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                Xunit.Assert.True(process.WaitForExit(60000));
                error.Wait();
                return output;
            }
        }

        /// <summary>
        /// A program run in the test's process ends: the handlers it gave these events of the owner's (static events when
        /// the target is null) leave with it, as they would with its process.
        /// </summary>
        internal static void DropHandlers(Type owner, object target, Assembly program, params string[] events)
        {
            foreach (string name in events)
            {
                FieldInfo field = owner.GetField(name, BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance));
                foreach (Delegate handler in ((Delegate)field.GetValue(target))?.GetInvocationList() ?? new Delegate[0])
                {
                    if (handler.Method.DeclaringType?.Assembly == program)
                        field.SetValue(target, Delegate.Remove((Delegate)field.GetValue(target), handler));
                }
            }
        }

        /// <summary>
        /// The handlers a program run in the test's process gave the window leave with it.
        /// </summary>
        internal static void Ended(Assembly program) => DropHandlers(typeof(Window), Window.Instance, program, "KeyEvent", "Resized", "FocusChanged");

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
