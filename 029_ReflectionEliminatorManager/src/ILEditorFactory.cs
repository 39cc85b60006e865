/*
 * Maps a loader type to the IL editor that knows the layout of that loader's invoke method.
 */
namespace ReflectionEliminatorManager
{
    public class ILEditorFactory
    {
        /// <summary>
        /// Loader, None and any undefined value fall through to DefaultILEditor; each call returns
        /// a new editor instance.
        /// </summary>
        public static IILEditor CreateILEditor(LoaderType loaderType)
        {
            if (loaderType == LoaderType.ComponentLoader)
            {
                /* CoBA Component Loader */
                return new CoBAComponentILEditor();
            }
            else if (loaderType == LoaderType.ViewPluginLoader)
            {
                /* View Plugin Loader */
                return new ViewPluginILEditor();
            }
            else if (loaderType == LoaderType.BPILoader)
            {
                /* BPI Loader */
                return new BpiILEditor();
            }
            else
                /* Default Loader */
                return new DefaultILEditor();
        }
    }
}
