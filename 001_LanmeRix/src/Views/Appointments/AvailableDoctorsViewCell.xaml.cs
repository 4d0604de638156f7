/*
 * Code-behind for the doctor row cell. Its layout is declared in XAML, compiled at build time and
 * loaded by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanmeRix.ViewModels;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Views.Appointments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoctorViewCell : ViewCell
    {
        public DoctorViewCell()
        {
            InitializeComponent();
            
        }


    }
}
