/*
 * Runs when the Firebase instance ID token is refreshed. It logs the new token and stores it in
 * the session service, first building the app container when none exists yet.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;
using LanmeRix.Services.Session;

namespace LanmeRix.Droid.Services.Firebase
{
    [Service(Exported = false, Enabled = true)]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed Token:" + refreshedToken);
            SaveFirebaseTokenInSession(refreshedToken);
        }

        private void SaveFirebaseTokenInSession(string token)
        {
            // When the container has not been created yet, it is built here so that
            // ISessionService can be located.
            if (AppContainer.Container == null)
            {
                AppContainer.Container = new DroidSetup().CreateContainer();
            }
            var service = AppContainer.Container.Locate<ISessionService>();
            service.SetFirebaseToken(token);
        }
    }
}
