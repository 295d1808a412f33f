using System;
using System.Linq;
using System.IO;

namespace LinkOtter.actionXaml
{
    public class PathValidator
    {

        /// <summary>
        /// Strings that are not absolute URIs return false. File URIs pass when the parent
        /// directory exists or a file exists at the path. Other absolute URIs only have to be free
        /// of invalid path characters.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            try
            {
                // Check for URIs first
                Uri uri = new Uri(path);
                if (uri.IsFile)
                {
                    // Convert to local path
                    string localPath = Path.GetFullPath(uri.LocalPath);
                    return Directory.Exists(Path.GetDirectoryName(localPath)) || File.Exists(localPath);
                }

                // If not a URI, check if it's a valid file path for the OS
            }
            catch (UriFormatException)
            {
                return false;
            }

            // Use OS-specific path validation
            return IsValidFilePathForOS(path);

        }

        private static bool IsValidFilePathForOS(string path)
        {
            char[] invalidChars = Path.GetInvalidPathChars();
            // An empty string fails this check.
            return !path.Any(c => invalidChars.Contains(c)) && !string.IsNullOrEmpty(path);
        }
    }
}
