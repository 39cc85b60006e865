using System;
using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Switches named features of a component on and off: each key registered with what turns it
    /// on and off and its first state (run at once); Enable and Disable run the key's action when
    /// its state changes.
    /// </summary>
    public class Enabler<TKey>
    {
        private readonly Dictionary<TKey, (Action Enable, Action Disable, bool Enabled)> keys = new Dictionary<TKey, (Action, Action, bool)>();

        internal void RegisterKey(TKey key, Action enable, Action disable, bool enabled)
        {
            keys[key] = (enable, disable, enabled);
            (enabled ? enable : disable)?.Invoke();
        }

        public void Enable(TKey key) => Set(key, true);

        public void Disable(TKey key) => Set(key, false);

        internal void Clear() => keys.Clear();

        private void Set(TKey key, bool enabled)
        {
            if (!keys.TryGetValue(key, out var entry))
            {
                throw new ArgumentException("unknown key: " + key, nameof(key));
            }
            if (entry.Enabled == enabled)
            {
                return;
            }
            keys[key] = (entry.Enable, entry.Disable, enabled);
            (enabled ? entry.Enable : entry.Disable)?.Invoke();
        }
    }
}
