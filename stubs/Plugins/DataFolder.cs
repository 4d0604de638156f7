// Part of the stand-ins in stubs/ (see README): the folder where the Realm replacement, the
// settings replacement and the PDF stand-in keep what a phone would keep in the app's storage.
using System;
using System.IO;

namespace Plugins
{
    /// <summary>
    /// The app's data folder: the setting LANMERIX_DATA (environment variable), else a LanmeRix
    /// folder under the user's local application data.
    /// </summary>
    public static class DataFolder
    {
        /// <summary>
        /// Gets the data folder, creating it when it does not exist.
        /// </summary>
        public static string Path
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("LANMERIX_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LanmeRix");
                }

                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
