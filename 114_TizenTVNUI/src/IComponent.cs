namespace Tizen.TV.NUI
{
    /// <summary>
    /// A component library's entry: Initialize runs once before its controls are used (it
    /// registers their styles and presets), CleanUp when the application ends.
    /// </summary>
    internal interface IComponent
    {
        void Initialize();

        void CleanUp();
    }
}
