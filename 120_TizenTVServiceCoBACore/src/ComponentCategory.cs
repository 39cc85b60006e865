namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// The kind a host registers a built-in component as (the virtual remote's first screen is INVISIBLE:
    /// it shows no tile of its own). The engine keeps no list by kind.
    /// </summary>
    public enum ComponentCategory
    {
        VISIBLE,
        INVISIBLE,
    }
}
