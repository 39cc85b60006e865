/*
 * Searches a view tree depth-first for a view with the given ID and logs the match. It stops at
 * the first hit.
 */
namespace Tizen.TV.FLUX.Component.Extension {

    using Tizen.NUI.BaseComponents;

    /// <summary>
    /// debug code find nuid 
    /// </summary>
    internal class SceneTreeTraverse 
    {
        internal static bool TraverseToFindID(View view, uint ID) 
        {

            if (view == null)
            {
                return false;
            }

            
            if (view.ID == ID)
            {
                FluxExLogger.DebugP("[%d1] Find %d2, %s1", (long)ID, (long)view.ID, view.GetType()?.Name);
                return true;
            }
            
            // Null children are skipped, and the loop returns as soon as any subtree reports a
            // match.
            for (uint i = 0; i < view.ChildCount; i++) 
            {
                var item = view.GetChildAt(i);
                if (item != null) 
                {
                    var find = TraverseToFindID(item, ID);
                    if (find) 
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }    
}
