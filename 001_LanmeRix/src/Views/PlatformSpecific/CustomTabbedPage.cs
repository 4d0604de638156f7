/*
 * A TabbedPage holding a bindable back-button override flag, default false, and a settable action.
 * It only stores these and never invokes the action.
 */
using System;
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class CustomTabbedPage : TabbedPage
    {
        public static readonly BindableProperty EnableBackButtonOverrideProperty = BindableProperty.Create(nameof(EnableBackButtonOverride), typeof(bool), typeof(Appointments.AllAppointmentsView), false, BindingMode.TwoWay, null);

        public bool EnableBackButtonOverride
        {
            get { return (bool)GetValue(EnableBackButtonOverrideProperty); }
            set { SetValue(EnableBackButtonOverrideProperty, value); }
        }

        public Action CustomBackButtonAction { get; set; }
    }
}
