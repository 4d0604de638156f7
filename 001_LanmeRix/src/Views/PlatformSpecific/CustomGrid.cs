/*
 * A Grid with a bindable BorderColor, default Silver, that recolors two nested frames it expects
 * as its first child.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class CustomGrid : Grid
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomGrid), Color.Silver, BindingMode.TwoWay, null, OnBorderColorChanged);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        /// <summary>
        /// Needs Children[0] to be a Frame whose Content is also a Frame. The outer frame takes the
        /// new color as both border and fill. The inner frame takes it only as border.
        /// </summary>
        private static void OnBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var customGrid = bindable as CustomGrid;
            if (customGrid == null) return;

            Frame outerFrame = (customGrid.Children[0] as Frame);
            outerFrame.BorderColor = (Color)newValue;
            outerFrame.BackgroundColor = (Color)newValue;


            var innerFrame = (outerFrame.Content as Frame);
            innerFrame.BorderColor = (Color)newValue;
        }

    }
}
