// Plain stand-in for the Android system's part in starting the app: it creates MainApplication
// and calls OnCreate, then creates MainActivity and calls OnCreate as a launcher tap does. The
// Android stand-in prints the page on screen and every later page change, alert, toast and
// notification; the host keeps the app running until its standard input closes.
using System;
using Android.App;
using Android.Runtime;
using LanmeRix.Droid;

namespace LanmeRix.AndroidHost
{
    /// <summary>
    /// Starts the app as a launcher tap on the phone does.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Launches the app and waits for standard input to close.
        /// </summary>
        public static void Main()
        {
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            new Instrumentation().CallActivityOnCreate(new MainActivity(), null);

            while (Console.In.ReadLine() != null)
            {
            }
        }
    }
}
