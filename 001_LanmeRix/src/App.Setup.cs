/*
 * Builds the app's dependency-injection container with Grace and exposes it through a static
 * holder. CreateContainer makes an empty container and hands it to the virtual
 * RegisterDepenencies, which adds one Configure block per export, so a subclass can override that
 * method to change registrations before the container is returned. Most services are registered as
 * singletons, and the platform plugins are exported as whatever instances their Current properties
 * hold when the block runs. The table helpers get no lifestyle at all. The App constructor stores
 * the result in AppContainer.Container, and later code resolves services from there with Locate.
 */
namespace LanmeRix
{
    using LanmeRix.Database.Helpers;
    using LanmeRix.Database.Tables;
    using LanmeRix.Models.Lists;
    using LanmeRix.Models.NetworkResponses;
    using LanmeRix.Services.Browser;
    using LanmeRix.Services.Connectivity;
    using LanmeRix.Services.Disabilities;
    using LanmeRix.Services.Dialer;
    using LanmeRix.Services.Email;
    using LanmeRix.Services.Map;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Network;
    using LanmeRix.Services.Network.Api;
    using LanmeRix.Services.Opinions;
    using LanmeRix.Services.Session;
    using Grace.DependencyInjection;
    using Plugin.Geolocator;
    using Plugin.Settings;
    using Plugin.Settings.Abstractions;
    using Database.Tables;

    /// <summary>
    /// App setup.
    /// </summary>
    public class AppSetup
    {
        /// <summary>
        /// Creates the container.
        /// </summary>
        /// <returns>The container.</returns>
        public DependencyInjectionContainer CreateContainer()
        {
            // Each call starts a fresh, empty container, so calling CreateContainer twice yields
            // two separate containers whose singleton services are created separately.
            var container = new DependencyInjectionContainer();

            // Registration happens before the container is returned; because the method is
            // virtual, an override decides what gets exported.
            this.RegisterDepenencies(container);

            return container;
        }

        /// <summary>
        /// Registers the depenencies.
        /// </summary>
        /// <param name="container">Container.</param>
        protected virtual void RegisterDepenencies(DependencyInjectionContainer container)
        {
            container.Configure(c =>
            {
                c.Export<NavigationService>().As<INavigationService>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                // One NetworkService export is listed under every network-facing interface, and
                // each chained Lifestyle.Singleton call configures that same export, so resolving
                // any of these interfaces goes through a single singleton registration rather than
                // one per interface.
                c.Export<NetworkService>()
                      .As<ILoginService>()
                      .As<IAppointmentsService>()
                      .As<IPublicationsService>()
                      .As<IFirebaseTokenService>()
                      .As<IClinicsService>()
                      .As<IRegisterService>()
                      .As<ILoanService>()
                      .As<IContactService>()
                      .As<IPrescriptionService>()
                      .As<IIpService>()
                      .Lifestyle.Singleton()
                      .As<IAttentionService>().Lifestyle.Singleton()
                      .As<IOpinionsService>().Lifestyle.Singleton()
                      .As<IDisabilitiesService>().Lifestyle.Singleton()
                      .As<IVioletPointService>().Lifestyle.Singleton()
                      .As<ILaboratoriesService>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                // ExportInstance captures the object CrossSettings.Current returns when this block
                // runs, so every ISettings request gets that same object.
                c.ExportInstance(CrossSettings.Current).As<ISettings>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<SessionService>().As<ISessionService>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<ConnectivityService>().As<IConnectivityService>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                // Like the settings export, the geolocator is the plugin's current instance, taken
                // at configuration time.
                c.ExportInstance(CrossGeolocator.Current).As<Plugin.Geolocator.Abstractions.IGeolocator>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<Map>().As<IMap>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<ClinicsItems>().As<IListItems<Clinic>>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<ClinicsItems>().As<IListItems<Clinic>>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                // The main menu's navigation groups come from MainMenuMasterItems, one shared
                // instance held for the container's lifetime.
                c.Export<MainMenuMasterItems>().As<IListItems<NavigationGroup>>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<EmailService>().As<IEmailService>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<BrowserService>().As<IBrowserService>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                c.Export<DialerService>().As<IDialer>().Lifestyle.Singleton();
            });

            container.Configure(c =>
            {
                // The table helpers are exported without a lifestyle, so Grace's default transient
                // lifestyle applies and each Locate creates a new helper, unlike the singleton
                // services above.
                c.Export<TableHelper<StepEntry>>().As<ITableHelper<StepEntry>>();
            });

            container.Configure(c =>
            {
                c.Export<TableHelper<Pressure>>().As<ITableHelper<Pressure>>();
            });

            container.Configure(c =>
            {
                c.Export<TableHelper<BodyMassIndex>>().As<ITableHelper<BodyMassIndex>>();
            });

            container.Configure(c =>
            {
                c.Export<TableHelper<Clinic>>().As<ITableHelper<Clinic>>();
            });

            container.Configure(c =>
            {
                c.Export<TableHelper<PublicationDB>>().As<ITableHelper<PublicationDB>>();
            });

            container.Configure(c =>
            {
                c.Export<TableHelper<Notification>>().As<ITableHelper<Notification>>();
            });
        }
    }

    /// <summary>
    /// App container.
    /// </summary>
    public static class AppContainer
    {
        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        public static DependencyInjectionContainer Container { get; set; }
    }
}
