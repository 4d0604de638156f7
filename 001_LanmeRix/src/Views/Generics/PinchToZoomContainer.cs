/*
 * Zooms the held view with a pinch. When a pinch starts, the view's scale is recorded and its
 * anchor moves to the pinch point. Each update then grows the scale, kept between 1 and 4.
 */
using System;
using Xamarin.Forms;

namespace LanmeRix.Views.Generics
{
    /// <summary>
    /// Holds a view that the user can zoom with two fingers, from 1x up to 4x, around the pinch.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        private double _currentScale = 1;
        private double _startScale = 1;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    _startScale = Content.Scale;
                    Content.AnchorX = e.ScaleOrigin.X;
                    Content.AnchorY = e.ScaleOrigin.Y;
                    break;
                case GestureStatus.Running:
                    // Each update adds its change times the starting scale, for example 2 + (1.1 -
                    // 1) × 2 = 2.2; a result below 1 is raised to 1.
                    _currentScale = Math.Min(4, Math.Max(1, _currentScale + (e.Scale - 1) * _startScale));
                    Content.Scale = _currentScale;
                    break;
            }
        }
    }
}
