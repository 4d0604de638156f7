/*
 * Reads the running app's version name from the package manager, using the current activity as
 * context for the package lookup.
 */
using LanmeRix.Services.AppInfo;
using Plugin.CurrentActivity;

namespace LanmeRix.Droid.Services.AppInfo
{
    public class AppInfo : IAppInfo
    {
        public string GetAppVersion()
        {
            var context = CrossCurrentActivity.Current.Activity;
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }
    }
}
