/*
 * Treats a file as saved in two copies, one with the suffix ".1" and one with ".2". A copy counts
 * as complete only when it is non-empty and its last line contains the marker "EOFCOBA". Exists
 * returns true when at least one copy is complete. Remove deletes each copy on its own and logs
 * any failure instead of throwing it.
 */
using System;
using System.Linq;
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
	public class FSFile
	{
		public static bool Exists(string filename)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            bool is_file1_exist = File.Exists(filename + ".1");
            bool is_file2_exist = File.Exists(filename + ".2");

            // With neither copy on disk the answer is false, and no file is read.
            if (!is_file1_exist && !is_file2_exist)
				return false;

			bool is1OK = false;
			bool is2OK = false;

			string line = "";
			if (is_file1_exist)
			{
                FileInfo file = new FileInfo(filename + ".1");
                
                // Empty copies are skipped because Last() on a file with no lines would throw;
                // such a copy stays not complete.
                if (file.Length != 0)
                {                    
                  // Only the final line is checked, so a copy that does not end with the marker
                  // line counts as incomplete.
                  line = File.ReadLines(filename + ".1").Last();
                  if (line.Contains("EOFCOBA"))
                  {
                      is1OK = true;
                  }
                }
            }
			if (is_file2_exist)
			{
                FileInfo file = new FileInfo(filename + ".2");

                if (file.Length != 0)
                {
                    line = File.ReadLines(filename + ".2").Last();
                    if (line.Contains("EOFCOBA"))
                    {
                        is2OK = true;
                    }
                }
			}

            // Either copy is enough: for example, with ".1" missing and ".2" ending in the marker,
            // the result is true.
            if(is_file1_exist && is1OK)
            {
                return true;
            }

            if(is_file2_exist && is2OK)
            {
                return true;
            }

            return false;
		}

    public static void Remove(string filename)
    {
            FSPrivilegeUtil.PrivilegeChecker();
            // Each copy has its own try block, so a failure deleting ".1" does not stop ".2" from
            // being deleted.
            try
            {
                FileInfo fileInfo = new FileInfo(filename + ".1");
                if (fileInfo.Exists)
                    fileInfo.Delete();
            }
            catch (System.Exception e)
            {
                FSLogger.ErrorC("Message:%s1", e.Message);
            }

            try
            {
                FileInfo fileInfo = new FileInfo(filename + ".2");
                if (fileInfo.Exists)
                    fileInfo.Delete();
            }
            catch (System.Exception e)
            {
                FSLogger.ErrorC("Message:%s1", e.Message);
            }


    }
  }
}
