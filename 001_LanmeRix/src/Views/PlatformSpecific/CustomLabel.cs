/*
 * A Label with a bindable integer Lines, default 1, which nothing in this class reads.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class CustomLabel : Label
    {
        public static readonly BindableProperty LinesProperty = BindableProperty.Create(nameof(Lines), typeof(int), typeof(CustomLabel), 1, BindingMode.TwoWay, null, null);

        public int Lines
        {
            get { return (int)GetValue(LinesProperty); }
            set { SetValue(LinesProperty, value); }
        }
    }
}
