/*
 * Starts the Xamarin.Forms application: the constructor builds and stores the container, registers
 * icon fonts, opens the database, applies the light theme and chooses the first page from the
 * session state. The lifecycle handlers adjust screen brightness through a platform
 * DependencyService, raising it while the electronic credential page is on top. LookupColor reads
 * colors from the current resource dictionary.
 */
namespace LanmeRix
{
    using LanmeRix.Database;
    using LanmeRix.Services.Brightness;
    using LanmeRix.Services.Session;
    using LanmeRix.Themes;
    using LanmeRix.Views.Authentication;
    using LanmeRix.Views.Credential;
    using LanmeRix.Views.MainMenu;
    using Plugin.Iconize;
    using Plugin.Iconize.Fonts;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Application.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Themes.
        /// </summary>
        public enum Themes
        {
            Light,
            Dark
        }

        /// <summary>
        /// Gets or sets the app theme.
        /// </summary>
        /// <value>The app theme.</value>
        public static Themes AppTheme { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App(AppSetup appSetup)
        {
            InitializeComponent();

            // The container must be stored before the Locate call further down, which reads it
            // back from AppContainer.Container.
            AppContainer.Container = appSetup.CreateContainer();

            Iconize.With(new FontAwesomeRegularModule());
            Iconize.With(new FontAwesomeSolidModule());
            Iconize.With(new FontAwesomeBrandsModule());

            DatabaseContainer.GetDatabase();

            // This assignment replaces the Resources dictionary as a whole with a LightTheme
            // instance, which is where LookupColor searches.
            Application.Current.Resources = new LightTheme();

            var sessionService = AppContainer.Container.Locate<ISessionService>();

            if (sessionService.IsLoggedIn())
            {
                MainPage = new MainMenuMaster();
            }
            else
            {
                // Logged-out users start on LoginView inside a NavigationPage, so that page has a
                // navigation stack to push onto.
                MainPage = new NavigationPage(new LoginView());
            }

        }

        /// <summary>
        /// Raises the resume event.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            var page = Application.Current.MainPage;
            var brightnessService = DependencyService.Get<IBrightnessService>();

            // Any null along the chain makes the type pattern fail, so a non-master page or an
            // empty detail stack falls through to the else branch.
            if (page is MasterDetailPage masterPage && masterPage?.Detail?.Navigation?.NavigationStack?.LastOrDefault() is ElectronicCredentialView)
            {
                brightnessService.SetMaxBrightness();
            }
            else
            {
                brightnessService.SaveCurrentBrightness();
            }
        }

        /// <summary>
        /// Raises the sleep event.
        /// </summary>
        protected override void OnSleep()
        {
            var brightnessService = DependencyService.Get<IBrightnessService>();
            brightnessService.SetDefaultBrightness();
            base.OnSleep();
        }

        /// <summary>
        /// Lookups the color.
        /// </summary>
        /// <returns>The color.</returns>
        /// <param name="key">Key.</param>
        public static Color LookupColor(string key)
        {
            try
            {
                Application.Current.Resources.TryGetValue(key, out var result);
                // When the key is missing, result stays null and unboxing it to the Color struct
                // throws, as does a value of another type; the catch turns both into Color.White.
                return (Color)result;
            }
            catch
            {
                return Color.White;
            }
        } 
    }
}
