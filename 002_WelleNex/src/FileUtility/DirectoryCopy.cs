using System;
using System.IO;

namespace WelleNex.FileUtility
{
    public static class DirectoryCopy
    {
        /// <summary>
        /// Copies files and, if asked, subfolders recursively. Per-file and per-subfolder failures
        /// are logged and skipped, so a partial copy doesn't throw.
        /// </summary>
        public static void Copy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite = true)
        {
            // Get the subdirectories for the specified directory.
            var dir = new DirectoryInfo(sourceDirName);
            // Called before the Exists check, so a missing source throws here rather than the
            // DirectoryNotFoundException below.
            var dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                try
                {
                    var targetPath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(targetPath, overwrite);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.StackTrace);
                }
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (var subdir in dirs)
                {
                    try
                    {
                        var targetPath = Path.Combine(destDirName, subdir.Name);
                        Copy(subdir.FullName, targetPath, copySubDirs, overwrite);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.StackTrace);
                    }
                }
            }
        }
    }

}
