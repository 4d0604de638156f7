using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Runtime;
using LanmeRix.Droid;
using LanmeRix.Server;
using Xamarin.Forms;
using Xunit;

// The app keeps static state (Application.Current, the container, the phone), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanmeRix.Tests
{
    /// <summary>
    /// Gives the run its own data folder and backend replacement before any test touches them, and
    /// launches the app as stubs/AndroidHost does.
    /// </summary>
    internal static class TestData
    {
        private static ApiServer _server;
        private static string _hostAndPort;

        [ModuleInitializer]
        internal static void UseTemporaryDataAndServer()
        {
            UseNewDataFolder();
            _server = ApiServer.Start();
            _hostAndPort = new Uri(_server.Url).Authority;
            Environment.SetEnvironmentVariable("LANMERIX_SERVER_URL", _server.Url);
        }

        /// <summary>
        /// Launches the app on a fresh seed of the backend replacement, with the phone's data kept
        /// or, by default, new; returns the page on screen.
        /// </summary>
        internal static Page Launch(bool keepData = false)
        {
            if (!keepData)
            {
                UseNewDataFolder();
            }

            _server.Stop();
            _server = ApiServer.Start(_hostAndPort);
            Ui.ClearPrinted();
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            new Instrumentation().CallActivityOnCreate(new MainActivity(), null);

            // The test goes on as the main thread does: its awaited steps resume there, in turn
            // with the app's own work.
            SynchronizationContext mainThread = null;
            Device.BeginInvokeOnMainThread(() => mainThread = SynchronizationContext.Current);
            SynchronizationContext.SetSynchronizationContext(mainThread);
            return Forms.CurrentPage;
        }

        private static void UseNewDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "lanmerix-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("LANMERIX_DATA", folder);
        }
    }
}
