using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A component's theme colours by the name of the colour property they colour (TextColor,
    /// OverlayColor, ...): each holds a colour chip for every state or a colour preset that gives a
    /// chip per state (see ThemeColorValue). Add takes one from markup.
    /// </summary>
    public class ThemeColor
    {
        private readonly Component owner;
        private readonly Dictionary<string, ThemeColorValue> values = new Dictionary<string, ThemeColorValue>();

        public ThemeColor(Component owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The theme colour of the property; made on first use.
        /// </summary>
        public ThemeColorValue this[string propertyName]
        {
            get
            {
                if (!values.TryGetValue(propertyName, out ThemeColorValue value))
                {
                    values[propertyName] = value = new ThemeColorValue(owner, propertyName);
                }
                return value;
            }
        }

        /// <summary>
        /// Gives every theme colour again (after the component made new parts to colour).
        /// </summary>
        internal void UpdateState()
        {
            foreach (ThemeColorValue value in values.Values)
            {
                value.Apply();
            }
        }

        /// <summary>
        /// Gives the property the colour chip named (a shiny chip is taken as its plain colour: no
        /// effect is drawn here).
        /// </summary>
        public void Add(KeyValueOfThemeColor item)
        {
            if (item?.PropertyName == null)
            {
                return;
            }
            this[item.PropertyName].ColorChip = item.ColorValue;
        }
    }
}
