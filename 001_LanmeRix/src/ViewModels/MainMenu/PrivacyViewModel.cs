/*
 * Exposes three bindable strings for the privacy page. The constructor fills Titular and Enlace
 * with fixed text, while Privacy stays null until something assigns it.
 */
namespace LanmeRix.ViewModels.MainMenu
{
    public class PrivacyViewModel : BaseViewModel
    {
        public string Privacy
        {
            get => _privacy;
            set => SetValue(ref _privacy, value);
        }
        public string Titular
        {
            get => _titular;
            set => SetValue(ref _titular, value);
        }

        public string Enlace
        {
            get => _enlace;
            set => SetValue(ref _enlace, value);
        }

        private string _privacy;
        private string _titular;
        private string _enlace;

        public PrivacyViewModel()
        {
            Titular = "Lic. Juan Pérez Gómez";
            Enlace = "Lic. María López Ruiz";
        }
    }
}
