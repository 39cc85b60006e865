namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The values one state of a ComponentState gives its component's properties.
    /// </summary>
    public class StatePropertyTable
    {
        private readonly ComponentState owner;
        private readonly string stateName;

        internal StatePropertyTable(ComponentState owner, string stateName)
        {
            this.owner = owner;
            this.stateName = stateName;
        }

        public void SetPropertyValue(string propertyName, object value) => owner.ChangeStatePropertyValueInternal(stateName, propertyName, value);

        /// <summary>
        /// Runs the action (with the state left and the state entered) each time the state is entered.
        /// </summary>
        public void AddStateAction(System.Action<string, string> action) => owner.AddStateAction(stateName, action);

        /// <summary>
        /// The values the state gives (its animatable and unanimatable property values).
        /// </summary>
        public static implicit operator StateProperty(StatePropertyTable table) => table?.owner.GetStateProperty(table.stateName);
    }
}
