/*
 * Starts the app on Android. It checks for Google Play services, initializes Forms, Essentials and
 * the icon fonts, and asks for runtime permissions. It starts the step counter service if activity
 * recognition is already granted, then loads App with DroidSetup and applies the light or dark
 * resource set that matches the system night mode. It also shows a dialog for appointment
 * notifications, whether they arrive through the launching intent or through OnNewIntent, and it
 * completes a pending image pick with a 220x220 JPEG encoded as base64. MainApplication keeps
 * CrossCurrentActivity on the latest activity, BootReceiver restarts the step counter after a
 * reboot or app update, and StepServiceBinder hands the service instance to clients that bind to
 * it.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using LanmeRix.Constants;
using LanmeRix.Droid.Services;
using LanmeRix.Droid.StepCounter;
using Plugin.CurrentActivity;
using Plugin.Iconize;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LanmeRix.Themes;
using LanmeRix.Views.PublicationsMenu;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using Platform = Xamarin.Essentials.Platform;

namespace LanmeRix.Droid
{
    /// <summary>
    /// SingleTop means that a new intent, such as a notification tap, reaches OnNewIntent while
    /// this activity is on top, instead of creating a second instance. The ScreenSize and
    /// Orientation config changes keep rotation from recreating the activity, so OnCreate is not
    /// run again when ImageZoomView unlocks the orientation.
    /// </summary>
    [Activity(Label = "Mi DRASANIX", Icon = "@mipmap/ic_launcher", Theme = "@style/MyTheme.Splash", MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        //Attributes  
        const int RequestPermissionsId = 0;
        /// <summary>
        /// The whole array goes to every RequestPermissions call. The system prompts only for
        /// dangerous permissions that are not yet granted, and install-time permissions such as
        /// Internet need no prompt.
        /// </summary>
        private readonly string[] PermissionsAPP =
        {
            Manifest.Permission.ForegroundService,
            Manifest.Permission.AccessCoarseLocation,
            Manifest.Permission.AccessFineLocation,
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.WriteExternalStorage,
            Manifest.Permission.Internet,
            Manifest.Permission.ActivityRecognition,
            Manifest.Permission.WriteCalendar,
            Manifest.Permission.ScheduleExactAlarm,
            Manifest.Permission.PostNotifications
        };

        // Define Global Variable   
        public static readonly int PickImageId = 1000;

        /// <summary>
        /// OnActivityResult calls SetResult on this whenever a result with PickImageId comes back.
        /// It must therefore hold a task that has not yet completed by the time the picker returns.
        /// </summary>
        public TaskCompletionSource<string> PickImageTaskCompletionSource { set; get; }

        protected override void OnCreate(Bundle bundle)
        {
            // The culture applies only to the current thread, which is the UI thread here.
            // Formatting done on that thread uses Mexican Spanish conventions for dates and
            // numbers.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-MX");

            // These two layouts must be assigned before base.OnCreate so that Forms inflates them.
            // They are also handed to Iconize.Init further down.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            // FOR LAUNCH SCREEN, MAKE SURE YOU CALLED SetTheme BEFORE base.OnCreate(bundle)
            SetTheme((Resource.Style.MainTheme));
            // SetTheme has already replaced the splash theme from the Activity attribute, as
            // base.OnCreate requires.
            base.OnCreate(bundle);

            // GOOGLE PLAY SERVICES CHECKING  
            IsPlayServicesAvailable();

            // FASTRENDERING EXPERIMENTAL FOR ANDROID  
            Xamarin.Forms.Forms.SetFlags("FastRenderers_Experimental");

            // FORMS INIT
            Xamarin.Forms.Forms.Init(this, bundle);

            // ESSENTIALS INIT
            Xamarin.Essentials.Platform.Init(this, bundle);

            // Permissions are requested here only on API 28 and higher; on older levels nothing is
            // asked at this point.
            TryToGetPermissions();

            //ICONIZE INIT
            Iconize
                .With(new Plugin.Iconize.Fonts.FontAwesomeSolidModule())
                .With(new Plugin.Iconize.Fonts.FontAwesomeRegularModule());

            // This comes after both font modules are registered, and it uses the same toolbar and
            // tab layouts set at the top of OnCreate.
            Iconize.Init(ToolbarResource, TabLayoutResource);


            // Only a grant that already exists at launch starts the service here. A grant given in
            // the request above arrives later and is not seen by this check.
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ActivityRecognition) == Permission.Granted)
                StartStepCounter();


            // LOAD APPLICATION  
            LoadApplication(new App(new DroidSetup()));

            // SetAppTheme runs after LoadApplication because SetTheme writes to
            // Application.Current.Resources, which needs the App instance.
            SetAppTheme();

            // ImageZoomView sends these messages. Unspecified lets the system follow the device
            // rotation, and preventLandScape locks the activity back to portrait.
            MessagingCenter.Subscribe<Views.PublicationsMenu.ImageZoomView>(this, "allowLandScapePortrait", (sender) =>
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
            });

            MessagingCenter.Subscribe<Views.PublicationsMenu.ImageZoomView>(this, "preventLandScape", (sender) =>
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            });


            // CURRENT ACTIVITY PLUGIN INIT
            CrossCurrentActivity.Current.Init(this, bundle);

            // This handles the extras of the intent that launched the activity, for example when
            // it was started from a notification tap.
            CheckForNotifications(Intent);
        }

        private void SetAppTheme()
        {
            // Masking with NightMask keeps only the night-mode bits. NightUndefined matches
            // neither case, so the resources are then left unchanged.
            UiMode currentNightMode = Resources.Configuration.UiMode & UiMode.NightMask;
            switch (currentNightMode)
            {
                case UiMode.NightYes:
                    SetTheme(App.Themes.Dark);
                    break;
                case UiMode.NightNo:
                    SetTheme(App.Themes.Light);
                    break;
            }
        }

        /// <summary>
        /// Replacing Resources swaps the whole Forms resource dictionary, and App.AppTheme records
        /// the choice for the shared code.
        /// </summary>
        private void SetTheme(App.Themes mode)
        {
            switch (mode)
            {
                case App.Themes.Dark:
                    Application.Current.Resources = new DarkTheme();
                    App.AppTheme = App.Themes.Dark;
                    break;

                case App.Themes.Light:
                    Application.Current.Resources = new LightTheme();
                    App.AppTheme = App.Themes.Light;
                    break;
            }
        }

        /// <summary>
        /// Because of SingleTop, notifications tapped while the activity is on top arrive here
        /// rather than in OnCreate.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            CheckForNotifications(intent);
        }

        /// <summary>
        /// Any running instance is stopped first, so the service always starts fresh. From API 26
        /// (O), StartForegroundService is used, which requires the service to call StartForeground
        /// soon after it starts.
        /// </summary>
        private void StartStepCounter()
        {
            if (StepCounterUtils.IsKitKatWithStepCounter(PackageManager) || StepCounterUtils.IsOtherStepCounter(PackageManager))
            {
                Intent intent = new Intent(this, typeof(StepCounterService));
                StopService(intent);

                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                    StartForegroundService(intent);
                else
                    StartService(intent);
            }
        }

        /// <summary>
        /// Bundle.GetInt returns 0 for a missing key, so an intent without the id extra is compared
        /// as id 0.
        /// </summary>
        void CheckForNotifications(Intent intent)
        {
            #region Check for notifications   
            if (intent == null)
                return;

            Bundle bundle = intent.Extras;
            if (bundle == null)
                return;

            int id = bundle.GetInt(NotificationConstants.EXTRA_ID);
            string title = bundle.GetString(NotificationConstants.EXTRA_TITLE);
            string body = bundle.GetString(NotificationConstants.EXTRA_BODY);

            if (id == NotificationConstants.ID_AFFILIATE_APPOINTMENT)
            {
                ShowAlertDialog(title, body);
            }

            #endregion  
        }

        /// <summary>
        /// The dialog cannot be cancelled from outside, so only OK closes it. The empty handler
        /// just lets the button dismiss it.
        /// </summary>
        void ShowAlertDialog(string title, string body)
        {
            #region Alert Dialog  
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(title);
            alert.SetMessage(body);
            alert.SetCancelable(false);
            alert.SetPositiveButton("OK", (senderAlert, args) => { });
            alert.Show();

            #endregion  
        }

        // Override OnActivityResult to enable pick image activity result   
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);

            // Results with any other request code are handled only by the base call.
            if (requestCode == PickImageId)
            {
                // A cancelled pick, or a result with no intent, completes the task with null.
                if (resultCode == Result.Ok && intent != null)
                {
                    Android.Net.Uri uri = intent.Data;
                    using Stream stream = ContentResolver.OpenInputStream(uri);
                    // DecodeStream returns null for unreadable data, which completes the pick
                    // with no image, as a cancelled one.
                    using (Bitmap bitmap = BitmapFactory.DecodeStream(stream))
                    {
                        if (bitmap == null)
                        {
                            PickImageTaskCompletionSource.SetResult(null);
                            return;
                        }
                        // The image is always scaled to 220x220 whatever its shape, and filtering
                        // is off, so non-square images are distorted. For example, a 1000x500
                        // image shrinks about 4.5 times horizontally and about 2.3 times
                        // vertically.
                        int newWidth = 220;
                        int newHeight = 220;
                        using (Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(bitmap, newWidth, newHeight, false))
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // The JPEG quality is 80 on the 0–100 scale. Base64 then grows the
                                // data by 4/3, so 15,000 JPEG bytes become a 20,000-character
                                // string.
                                resizedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 80, ms); // Ajusta la calidad según tus necesidades
                                string base64 = Convert.ToBase64String(ms.ToArray());
                                PickImageTaskCompletionSource.SetResult(base64);
                            }
                        }
                    }
                }
                else
                    PickImageTaskCompletionSource.SetResult(null);
            }
        }

        // Check for Google play services   
        public bool IsPlayServicesAvailable()
        {
            // The result is a ConnectionResult code, and Success means the services are usable.
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);

            if (resultCode != ConnectionResult.Success)
            {
                if (!GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Finish();
                return false;
            }
            return true;
        }

        private void TryToGetPermissions()
        {
            // API 28 is Android 9 (Pie).
            if ((int)Build.VERSION.SdkInt >= 28)
            {
                GetPermissions();
            }
        }

        private void GetPermissions()
        {

            // The rationale dialogs are shown only on API 30 and higher; the request at the end
            // runs on every level this is called for, whatever the dialogs do.
            if ((int)Build.VERSION.SdkInt >= 30)
            {
                // ShouldShowRequestPermissionRationale returns true only after the user has denied
                // the permission once without choosing not to be asked again.
                CheckSelfPermission(Manifest.Permission.ActivityRecognition);
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.ActivityRecognition))
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Permiso necesario");
                    alert.SetMessage("La aplicacion requiere este permiso para el contador de pasos (Actividad Física)");
                    alert.SetPositiveButton("Permiso Solicitado", (senderAlert, args) =>
                    {
                        RequestPermissions(PermissionsAPP, RequestPermissionsId);
                    });

                    alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                    {
                        Toast.MakeText(this, "Cancelado", ToastLength.Short).Show();
                    });

                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
                // Tiramisu is API 33, the level where PostNotifications became a runtime
                // permission.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
                {
                    CheckSelfPermission(Manifest.Permission.PostNotifications);
                    if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.PostNotifications))
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("Permiso necesario");
                        alert.SetMessage("La aplicacion requiere este permiso para recibir notificaciones, puedes habilitar las notificaciones despues desde las configuraciones ");
                        alert.SetPositiveButton("Permiso Solicitado", (senderAlert, args) =>
                        {
                            RequestPermissions(PermissionsAPP, RequestPermissionsId);
                        });

                        alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                        {
                            Toast.MakeText(this, "Cancelado", ToastLength.Short).Show();
                        });

                        Dialog dialog = alert.Create();
                        dialog.Show();

                    }
                }
            }
            // This request is made right away, even while a rationale dialog above is still open.
            // Choosing the dialog's positive button requests the same set again.
            RequestPermissions(PermissionsAPP, RequestPermissionsId);
        }


    }

    /// <summary>
    /// Xamarin.Android uses the IntPtr/JniHandleOwnership constructor to create the managed object
    /// for the Application that Android instantiates.
    /// </summary>
    [Android.App.Application]
    public class MainApplication : Android.App.Application, Android.App.Application.IActivityLifecycleCallbacks
    {
        public MainApplication(System.IntPtr handle, Android.Runtime.JniHandleOwnership transer) : base(handle, transer) { }

        public override void OnCreate()
        {
            base.OnCreate();

            // The application registers itself, so the callbacks below run for every activity in
            // the process.
            RegisterActivityLifecycleCallbacks(this);
        }

        /// <summary>
        /// Android calls OnTerminate only in emulated process environments, never on production
        /// devices.
        /// </summary>
        public override void OnTerminate()
        {
            base.OnTerminate();

            UnregisterActivityLifecycleCallbacks(this);
        }

        /// <summary>
        /// The current activity is updated on create, start and resume, so CrossCurrentActivity
        /// keeps pointing at the latest activity. Pause, stop and destroy leave it unchanged.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        { }

        public void OnActivityPaused(Activity activity)
        { }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        { }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        { }

        /// <summary>
        /// NotificationChannel exists only from API 26. Calling this again with an existing channel
        /// id does not reset the importance the channel already has.
        /// </summary>
        public static void CreateNotificationChannel(Context context, string channelId, string channelName)
        {
            // Low importance posts notifications without sound. Private visibility hides their
            // content on a secure lock screen.
            NotificationChannel channel = new NotificationChannel(channelId, channelName, NotificationImportance.Low);

            // Configura otros parámetros del canal de notificación según tus necesidades

            channel.LockscreenVisibility = NotificationVisibility.Private;

            NotificationManager notificationManager = context.GetSystemService(NotificationService) as NotificationManager;
            notificationManager.CreateNotificationChannel(channel);
        }
    }

    /// <summary>
    /// Exported lets system broadcasts reach the receiver. DirectBootAware together with
    /// LockedBootCompleted lets it run after a reboot before the user unlocks, and
    /// MyPackageReplaced fires after the app is updated.
    /// </summary>
    [BroadcastReceiver(Exported = true, DirectBootAware = true)]
    [IntentFilter(new[] { Intent.ActionBootCompleted, Intent.ActionLockedBootCompleted, Intent.ActionMyPackageReplaced })]
    public class BootReceiver : BroadcastReceiver
    {
        const string permission = Android.Manifest.Permission.ActivityRecognition;

        public override void OnReceive(Context context, Intent intent)
        {
            if (StepCounterUtils.IsKitKatWithStepCounter(context.PackageManager) || StepCounterUtils.IsOtherStepCounter(context.PackageManager))
            {
                // Without a granted activity recognition permission, nothing is started.
                if (Android.App.Application.Context.CheckSelfPermission(permission) == Permission.Granted)
                {
                    Intent serviceIntent = new Intent(context, typeof(StepCounterService));

                    // Same as the API 26 check in MainActivity.
                    if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                        context.StartForegroundService(serviceIntent);
                    else
                        context.StartService(serviceIntent);
                }
            }
        }

    }

    /// <summary>
    /// The binder wraps the running service, so a client in the same process that binds to it can
    /// reach the instance through StepService.
    /// </summary>
    public class StepServiceBinder : Binder
    {
        public StepServiceBinder(StepCounterService service)
        {
            StepService = service;
        }

        public StepCounterService StepService { get; }
    }
}
