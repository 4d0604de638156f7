/*
 * Reports the installed app's version string through an injectable interface.
 */
namespace LanmeRix.Services.AppInfo
{
    public interface IAppInfo
    {
        string GetAppVersion();
    }
}
