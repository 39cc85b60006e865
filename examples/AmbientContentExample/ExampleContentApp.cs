// README's example content app: one subclass of each content-app base that runs here (FLUX, NUI); each
// shows a label and prints its lifecycle calls. "base=nui" starts the NUI one, else the FLUX one.
using System;
using System.Linq;
using Tizen.Applications;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.Ambient;

namespace Example
{
    /// <summary>
    /// Each lifecycle override here calls its base method first and prints afterwards, so the base
    /// has done its part before the line appears; only OnTerminate prints first and calls the base
    /// last.
    /// </summary>
    public class FluxExample : FLUXContentAppBase
    {
        protected override void OnCreate()
        {
            base.OnCreate();
            Console.WriteLine("content app: OnCreate");
            // The label goes onto the default window after base.OnCreate has run, and no code here
            // removes it, so it stays until the app ends.
            Tizen.NUI.Window.Instance.Add(new TextLabel("FLUX content") { Name = "Content" });
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            base.OnAppControlReceived(e);
            Console.WriteLine("content app: OnAppControlReceived");
        }

        protected override void OnResume()
        {
            base.OnResume();
            Console.WriteLine("content app: OnResume");
        }

        protected override void OnPause()
        {
            base.OnPause();
            Console.WriteLine("content app: OnPause");
        }

        protected override void OnTerminate()
        {
            Console.WriteLine("content app: OnTerminate");
            base.OnTerminate();
        }
    }

    /// <summary>
    /// The same as FluxExample line for line except for the base class and the label text, so both
    /// apps print the same lifecycle lines.
    /// </summary>
    public class NuiExample : NUIContentAppBase
    {
        protected override void OnCreate()
        {
            base.OnCreate();
            Console.WriteLine("content app: OnCreate");
            Tizen.NUI.Window.Instance.Add(new TextLabel("NUI content") { Name = "Content" });
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            base.OnAppControlReceived(e);
            Console.WriteLine("content app: OnAppControlReceived");
        }

        protected override void OnResume()
        {
            base.OnResume();
            Console.WriteLine("content app: OnResume");
        }

        protected override void OnPause()
        {
            base.OnPause();
            Console.WriteLine("content app: OnPause");
        }

        protected override void OnTerminate()
        {
            Console.WriteLine("content app: OnTerminate");
            base.OnTerminate();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // Contains compares whole arguments exactly, so only an argument equal to base=nui
            // picks the NUI app; "base=NUI", "--base=nui" or no arguments at all start the FLUX
            // one.
            if (args.Contains("base=nui"))
            {
                new NuiExample().Run(args);
            }
            else
            {
                new FluxExample().Run(args);
            }
        }
    }
}
