/*
 * Static file helpers: delete only when the file exists, move with every exception swallowed, and
 * copy that overwrites an existing target.
 */
using System.IO;

namespace ReflectionEliminatorService
{
    class FileUtils
    {
        public static void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        public static void TryMoveFile(string originalFilePath, string targetFilePath)
        {
            try
            {
                // Any failure, such as a missing source or an existing target, is ignored, and the
                // caller cannot tell whether the move happened.
                File.Move(originalFilePath, targetFilePath);
            }
            catch
            {
                
            }
        }

        public static void CopyFile(string originalFilePath, string targetFilePath)
        {
            File.Copy(originalFilePath, targetFilePath, true);
        }
    }
}
