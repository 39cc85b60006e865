using System.Collections.Generic;

namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// A helper window (wind) of the app, one per type: it keeps its title, alpha, the window it
    /// stays below and whether it is shown.
    /// </summary>
    public class Wind
    {
        private static readonly Dictionary<WindType, Wind> winds = new Dictionary<WindType, Wind>();

        private Wind(WindType type)
        {
            Type = type;
        }

        public WindType Type { get; }

        public string Title { get; private set; } = "";

        public bool Alpha { get; private set; } = true;

        public bool IgnoreRotTransform { get; private set; }

        public int ParentBelow { get; private set; } = -1;

        public bool Shown { get; private set; }

        /// <summary>
        /// The wind of the given type, made on first use.
        /// </summary>
        public static Wind Instance(WindType type)
        {
            lock (winds)
            {
                if (!winds.TryGetValue(type, out Wind wind))
                {
                    wind = new Wind(type);
                    winds[type] = wind;
                }
                return wind;
            }
        }

        public void SetIgnoreRotTransform(bool ignore) => IgnoreRotTransform = ignore;

        public void SetWindTitle(string title) => Title = title;

        public void SetWindAlpha(bool alpha) => Alpha = alpha;

        /// <summary>
        /// Keeps the wind directly below the window with the given id.
        /// </summary>
        public void SetWindParentBelow(int windowId) => ParentBelow = windowId;

        public void ShowWind() => Shown = true;

        public void HideWind() => Shown = false;
    }
}
