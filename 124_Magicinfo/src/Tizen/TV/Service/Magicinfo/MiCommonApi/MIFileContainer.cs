/*
 * Wraps a native file container from LoadExtentParser and turns its named file lists into
 * MISchFile wrappers. The native container is freed only in the finalizer, once the garbage
 * collector finds this object unreachable.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    public class MIFileContainer
    {
        public System.IntPtr FileContainer_Unmanaged_Ptr;

        public MIFileContainer()
        {
        }

        ~MIFileContainer()
        {
            Interop.MICommonApis.mi_common_delete_file_container_object_memory(FileContainer_Unmanaged_Ptr);
        }

        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            FileContainer_Unmanaged_Ptr = ptr;
        }
        /// <summary>
        /// One native call gives the count and sizes the array, and a second call fills it with
        /// pointers. Each pointer is wrapped in an MISchFile and appended to the caller's list,
        /// which must not be null. Entries already in the list are kept, and a count of 0 adds
        /// nothing.
        /// </summary>
        public void GetFileList(string name, ref List<MISchFile> filelist)
        {
            int schfiles_size = Interop.MICommonApis.mi_common_get_schfiles_size(FileContainer_Unmanaged_Ptr, name);
            System.IntPtr[] schfiles_ptr = new System.IntPtr[schfiles_size];
            Interop.MICommonApis.mi_common_get_schfiles(FileContainer_Unmanaged_Ptr, name, schfiles_ptr);
            for (int i = 0; i < schfiles_size; ++i)
            {
                Log.Info(MICommonDef.LogTag, "IntPtr : " + schfiles_ptr[i].ToString());
                MISchFile file = new MISchFile();
                file.SetUnManagedPtr(schfiles_ptr[i]);
                filelist.Add(file);
            }
        }
    }
}
