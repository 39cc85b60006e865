using System;
using System.Collections.Generic;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A component's visual state: its current state's name (Normal, Selected or Disabled, then
    /// Focused, Checked and Pressed as they hold, e.g. "NormalFocused"), the property values each
    /// state gives (Basic for every state, then the state's own, which win), and the actions run
    /// when a state is entered (StateAll for every state).
    /// </summary>
    public class ComponentState
    {
        private readonly Dictionary<string, Dictionary<string, object>> properties = new Dictionary<string, Dictionary<string, object>>();
        private readonly Dictionary<string, List<Action<string, string>>> actions = new Dictionary<string, List<Action<string, string>>>();

        /// <summary>
        /// Raised (with the state left and the state entered) after a state's values are applied.
        /// </summary>
        public event Action<string, string> PostStateAction;

        internal void RaisePostStateAction(string from, string to) => PostStateAction?.Invoke(from, to);

        /// <summary>
        /// The name of the state the component is in.
        /// </summary>
        public string CurrentState { get; private set; } = StateUtility.Normal;

        /// <summary>
        /// The values one state gives (a preset sets them: ComponentState[state].SetPropertyValue).
        /// </summary>
        public StatePropertyTable this[string stateName] => new StatePropertyTable(this, stateName);

        public void ChangeStatePropertyValue(string stateName, string propertyName, object value) => ChangeStatePropertyValueInternal(stateName, propertyName, value);

        /// <summary>
        /// Takes the values every state of the other gives (a preset's, when its component is made).
        /// </summary>
        internal void CopyFrom(ComponentState other)
        {
            foreach (KeyValuePair<string, Dictionary<string, object>> state in other.properties)
            {
                foreach (KeyValuePair<string, object> pair in state.Value)
                {
                    ChangeStatePropertyValueInternal(state.Key, pair.Key, pair.Value);
                }
            }
        }

        internal bool HasValues => properties.Count > 0;

        /// <summary>
        /// Sets the value a state gives a property (by the property's name).
        /// </summary>
        internal void ChangeStatePropertyValueInternal(string stateName, string propertyName, object value)
        {
            if (stateName == null || propertyName == null)
            {
                return;
            }
            if (!properties.TryGetValue(stateName, out Dictionary<string, object> values))
            {
                properties[stateName] = values = new Dictionary<string, object>();
            }
            values[propertyName] = value;
        }

        /// <summary>
        /// The values of the current state: those of Basic and StateAll, overridden by the state's own.
        /// </summary>
        internal StateProperty GetCurrentStateProperty() => GetStateProperty(CurrentState);

        /// <summary>
        /// The values of the given state: those of Basic and StateAll, overridden by the state's own.
        /// </summary>
        internal StateProperty GetStateProperty(string stateName)
        {
            StateProperty result = new StateProperty();
            foreach (string name in new[] { StateUtility.Basic, StateUtility.StateAll, stateName })
            {
                if (name != null && properties.TryGetValue(name, out Dictionary<string, object> values))
                {
                    foreach (KeyValuePair<string, object> pair in values)
                    {
                        result.animatable.Remove(pair.Key);
                        result.unanimatable.Remove(pair.Key);
                        (IsAnimatable(pair.Value) ? result.animatable : result.unanimatable)[pair.Key] = pair.Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the action (with the state left and the state entered) each time the state is
        /// entered; StateAll runs it on every change.
        /// </summary>
        internal void AddStateAction(string stateName, Action<string, string> action)
        {
            if (stateName == null || action == null)
            {
                return;
            }
            if (!actions.TryGetValue(stateName, out List<Action<string, string>> list))
            {
                actions[stateName] = list = new List<Action<string, string>>();
            }
            list.Add(action);
        }

        /// <summary>
        /// Enters the state; false when the component is in it already (nothing runs then).
        /// </summary>
        internal bool ChangeState(string stateName)
        {
            if (stateName == null || stateName == CurrentState)
            {
                return false;
            }
            string from = CurrentState;
            CurrentState = stateName;
            foreach (string name in new[] { stateName, StateUtility.StateAll })
            {
                if (actions.TryGetValue(name, out List<Action<string, string>> list))
                {
                    foreach (Action<string, string> action in list.ToArray())
                    {
                        action(from, stateName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the state flag (e.g. Pressed) to the current state or takes it out: "NormalFocused"
        /// with Pressed on becomes "NormalFocusedPressed"; taking the last flag out leaves Normal.
        /// </summary>
        internal bool UpdateState(string flag, bool on)
        {
            string state = CurrentState.Replace(flag, "");
            if (state.Length == 0)
            {
                state = StateUtility.Normal;
            }
            return ChangeState(on ? state + flag : state);
        }

        /// <summary>
        /// The state machine of the component (this table itself).
        /// </summary>
        internal ComponentState stateController => this;

        /// <summary>
        /// Whether the current state is a checked one.
        /// </summary>
        internal bool IsCheckedState => CurrentState.Contains(StateUtility.Checked);

        private static bool IsAnimatable(object value) =>
            value is float || value is int || value is double || value is Color || value is Vector2 || value is Vector3 || value is Vector4 || value is Position || value is Size;
    }
}
