// Stand-in for the platform's widget service (the viewer side that asks a widget application for
// instances of its widgets): a widget application registers its widget classes with their widget ids
// (Register); then main-loop input lines drive the instances, as a viewer would:
// "widget create <widget id> [W H] [content info]" makes an instance (id "<widget id>/<n>") in a window
// of its own and calls its OnCreate; "widget resize <instance> W H", "widget pause <instance>",
// "widget resume <instance>", "widget remove <instance>" (OnTerminate, permanent). "screen" prints
// each instance's window after the application's (PrintTree).
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.Applications;

namespace Tizen.NUI
{
    public static class WidgetService
    {
        private class Instance
        {
            public Widget Widget;
            public Window Window;
        }

        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        private static readonly Dictionary<string, Instance> s_instances = new Dictionary<string, Instance>();
        private static int s_next;

        /// <summary>The live instances' ids.</summary>
        public static IEnumerable<string> InstanceIds => new List<string>(s_instances.Keys);

        public static void Register(IEnumerable<KeyValuePair<Type, string>> widgetTypes)
        {
            s_types.Clear();
            s_instances.Clear();
            s_next = 0;
            foreach (KeyValuePair<Type, string> pair in widgetTypes)
            {
                s_types[pair.Value] = pair.Key;
            }
            MainLoop.AddCommand("widget", Command);
        }

        private static void Command(string[] words)
        {
            string verb = words.Length > 0 ? words[0] : "";
            string id = words.Length > 1 ? words[1] : "";
            if (verb == "create")
            {
                if (!s_types.TryGetValue(id, out Type type))
                {
                    Console.Error.WriteLine("widget: no widget '{0}'", id);
                    return;
                }
                var instance = new Instance { Widget = (Widget)Activator.CreateInstance(type), Window = new Window() };
                string instanceId = id + "/" + (++s_next);
                instance.Window.Title = instanceId;
                if (words.Length > 3)
                {
                    instance.Window.WindowSize = new Size2D(int.Parse(words[2]), int.Parse(words[3]));
                }
                s_instances[instanceId] = instance;
                instance.Widget.Create(words.Length > 4 ? string.Join(" ", words[4..]) : "", instance.Window);
                Console.WriteLine("widget created " + instanceId);
                return;
            }
            if (!s_instances.TryGetValue(id, out Instance found))
            {
                Console.Error.WriteLine("widget: no instance '{0}'", id);
                return;
            }
            switch (verb)
            {
                case "resize":
                    found.Window.WindowSize = new Size2D(int.Parse(words[2]), int.Parse(words[3]));
                    found.Widget.Resize(found.Window);
                    break;
                case "pause":
                    found.Widget.Pause();
                    break;
                case "resume":
                    found.Widget.Resume();
                    break;
                case "remove":
                    s_instances.Remove(id);
                    found.Widget.Terminate(Widget.TerminationType.Permanent);
                    found.Window.Hide();
                    Window.AllWindows.Remove(found.Window);
                    break;
                default:
                    Console.Error.WriteLine("widget: '{0}' is no request", verb);
                    return;
            }
            Console.WriteLine("widget " + verb + " " + id);
        }

        /// <summary>Prints each live instance's window and its shown views.</summary>
        internal static void PrintTree(TextWriter output)
        {
            foreach (Instance instance in s_instances.Values)
            {
                instance.Window.PrintTree(output);
            }
        }
    }
}
