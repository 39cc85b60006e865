/*
 * Subgroup is a CommonGroup plus a ParentId set only within the assembly, and its constructor logs
 * at debug level.
 */
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class Subgroup : CommonGroup
    {
        internal Subgroup() : base()
        {
            Log.Debug(SmartThingsClientError.LogTag, "Sub Group Constructor ");
        }
        ~Subgroup()
        {
        }

        public string ParentId { get; internal set; }
    }
}
