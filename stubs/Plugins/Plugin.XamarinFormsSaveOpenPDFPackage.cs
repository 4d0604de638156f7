// Device stand-in for Plugin.XamarinFormsSaveOpenPDFPackage, which no registry here serves:
// SaveAndView writes the file into the data folder and prints its path, as the viewer would open it.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugins;

namespace Plugin.XamarinFormsSaveOpenPDFPackage
{
    /// <summary>
    /// Where the saved file is opened.
    /// </summary>
    public enum PDFOpenContext
    {
        /// <summary>Inside the app.</summary>
        InApp
    }

    /// <summary>
    /// Saves a PDF and opens it.
    /// </summary>
    public class CrossXamarinFormsSaveOpenPDFPackage
    {
        /// <summary>
        /// Gets the shared instance.
        /// </summary>
        public static CrossXamarinFormsSaveOpenPDFPackage Current { get; } = new CrossXamarinFormsSaveOpenPDFPackage();

        /// <summary>
        /// Saves <paramref name="stream"/> as <paramref name="fileName"/> and opens it; returns the file's path.
        /// </summary>
        public async Task<string> SaveAndView(string fileName, string contentType, MemoryStream stream, PDFOpenContext context)
        {
            var path = Path.Combine(DataFolder.Path, fileName);
            await File.WriteAllBytesAsync(path, stream.ToArray());
            Console.WriteLine($"[pdf] {contentType} {path}");
            return path;
        }
    }
}
