using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The app keeps static state (Application.Current, the container, the settings), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanmeRix.Tests
{
    /// <summary>
    /// Gives the test run its own data folder before any test touches the database or the settings.
    /// </summary>
    internal static class TestData
    {
        [ModuleInitializer]
        internal static void UseTemporaryDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "lanmerix-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("LANMERIX_DATA", folder);
        }
    }
}
