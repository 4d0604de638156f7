using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    /// <summary>
    /// The default Silver is not pushed to the frames, because the callback runs only on a change.
    /// </summary>
    public class CustomGrid : Grid
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomGrid), Color.Silver, BindingMode.TwoWay, null, OnTextColorChanged);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var page = bindable as CustomGrid;
            if (page == null) return;

            // Expects the first child to be a Frame whose Content is another Frame. The outer one
            // takes the colour as both border and fill.
            Frame innerFrame = (page.Children[0] as Frame);
            innerFrame.BorderColor = (Color)newValue;
            innerFrame.BackgroundColor = (Color)newValue;


            var grid = (innerFrame.Content as Frame);
            grid.BorderColor = (Color)newValue;
        }

    }
}
