/*
 * Builds LoanSimulatorView's content by reading its XAML at runtime, then stores the named
 * elements that XAML declares in the page's fields so other code can reach the picker, slider,
 * frames and labels.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Loans
{
    public partial class LoanSimulatorView : global::Xamarin.Forms.ContentPage
    {
        void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(LoanSimulatorView));
            // This must come after LoadFromXaml, because FindByName searches the name scope that
            // loading creates.
            Note = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Note");
            Information = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "Information");
            jobPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "jobPicker");
            RequestedMoneyFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "RequestedMoneyFrame");
            RequestedMoneyLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "RequestedMoneyLabel");
            RequestedMoneySlider = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Slider>(this, "RequestedMoneySlider");
            Loan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "Loan");
        }
    }
}
