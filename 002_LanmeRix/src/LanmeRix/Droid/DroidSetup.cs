/*
 * Registers the Android implementations of the shared service interfaces in the Grace container,
 * on top of whatever the base setup registers. Each mapping uses the singleton lifestyle, so every
 * resolve of an interface such as IBadgeService returns the same instance for the life of the
 * container. The setup is passed to the App constructor when the main activity loads the
 * application.
 */
using Grace.DependencyInjection;
using LanmeRix.Droid.Services.AppInfo;
using LanmeRix.Droid.Services.Badge;
using LanmeRix.Droid.Services.Brightness;
using LanmeRix.Droid.Services.Calendar;
using LanmeRix.Droid.Services.Loading;
using LanmeRix.Droid.Services.Message;
using LanmeRix.Droid.Services.Network.Firebase;
using LanmeRix.Droid.Services.Orientation;
using LanmeRix.Droid.Services.Widget;
using LanmeRix.Droid.StepCounter;
using LanmeRix.Services.AppInfo;
using LanmeRix.Services.Badge;
using LanmeRix.Services.Brightness;
using LanmeRix.Services.Calendar;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Message;
using LanmeRix.Services.Network.Firebase;
using LanmeRix.Services.Orientation;
using LanmeRix.Services.StepCounter;
using LanmeRix.Services.Widget;

namespace LanmeRix.Droid
{
    public class DroidSetup : AppSetup
    {
        protected override void RegisterDepenencies(DependencyInjectionContainer container)
        {
            // The base registrations run first, and the Android-specific exports below are added
            // after them on the same container.
            base.RegisterDepenencies(container);

            // The widget interface is served by the credential widget implementation, so any code
            // resolving IWidgetService gets that one class.
            container.Configure(c => c.Export<CredentialWidgetService>().As<IWidgetService>().Lifestyle.Singleton());
            container.Configure(c => c.Export<LoadingService>().As<ILoadingService>().Lifestyle.Singleton());
            container.Configure(c => c.Export<MessageService>().As<IMessageService>().Lifestyle.Singleton());
            container.Configure(c => c.Export<OrientationService>().As<IOrientationService>().Lifestyle.Singleton());
            container.Configure(c => c.Export<StepCounterHelper>().As<IStepCounterHelper>().Lifestyle.Singleton());
            container.Configure(c => c.Export<NotificationTopics>().As<INotificationTopics>().Lifestyle.Singleton());
            container.Configure(c => c.Export<BrightnessService>().As<IBrightnessService>().Lifestyle.Singleton());
            container.Configure(c => c.Export<CalendarService>().As<ICalendarService>().Lifestyle.Singleton());
            container.Configure(c => c.Export<AppInfo>().As<IAppInfo>().Lifestyle.Singleton());
            container.Configure(c => c.Export<BadgeService>().As<IBadgeService>().Lifestyle.Singleton());
        }
    }
}
