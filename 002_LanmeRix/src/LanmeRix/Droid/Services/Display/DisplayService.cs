/*
 * Reports screen size and density from the application's display metrics. The values are captured
 * once in the constructor. Inch values divide pixels by dots per inch on each axis, and the
 * diagonal follows from Pythagoras.
 */
using Android.App;
using Android.Util;
using LanmeRix.Services.Display;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(LanmeRix.Droid.Services.Display.DisplayService))]

namespace LanmeRix.Droid.Services.Display
{
    public class DisplayService: IDisplay
    {
        public static DisplayMetrics Metrics
        {
            get { return Application.Context.Resources.DisplayMetrics; }
        }

        public DisplayService()
        {
            // A snapshot: a later rotation or resize does not change these properties on an
            // existing instance.
            DisplayMetrics mtrx = Metrics;
            Height = mtrx.HeightPixels;
            Width = mtrx.WidthPixels;
            Xdpi = mtrx.Xdpi;
            Ydpi = mtrx.Ydpi;
        }

        public int Height { get; }

        public int Width { get; }

        public double Xdpi { get; }

        public double Ydpi { get; }

        /// <summary>
        /// Example: 1080×2340 px at 420 dpi gives 2.57 by 5.57 inches, a diagonal of about 6.14
        /// inches.
        /// </summary>
        public double DiagonalInInches => Math.Sqrt((WidthInInches * WidthInInches) + (HeightInInches * HeightInInches));
        public double WidthInInches => Width / Xdpi;
        public double HeightInInches => Height / Ydpi;
    }
}
