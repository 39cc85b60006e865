// Stand-in for NUI's state selector (Tizen.NUI.BaseComponents.Selector<T>): one value for all of a
// view's states (All) or a value per state (Normal, Focused, Pressed, Disabled, Selected).
namespace Tizen.NUI.BaseComponents
{
    public class Selector<T>
    {
        private bool hasAll;
        private T all;

        public Selector()
        {
        }

        public Selector(T value)
        {
            All = value;
        }

        public T All
        {
            get => all;
            set
            {
                all = value;
                hasAll = true;
            }
        }

        public T Normal { get; set; }

        public T Focused { get; set; }

        public T Pressed { get; set; }

        public T Disabled { get; set; }

        public T Selected { get; set; }

        public bool HasAll() => hasAll;

        /// <summary>
        /// The value for the view state: All when set, else the state's value, else Normal's.
        /// </summary>
        public T GetValue(View.States state)
        {
            if (hasAll)
            {
                return all;
            }
            T value = state switch
            {
                View.States.Focused => Focused,
                View.States.Pressed => Pressed,
                View.States.Disabled => Disabled,
                View.States.Selected => Selected,
                _ => Normal,
            };
            return value == null ? Normal : value;
        }

        public static implicit operator Selector<T>(T value) => new Selector<T>(value);
    }
}
