/*
 * Single check for whether an internet connection is currently available.
 */
namespace LanmeRix.Services.Connectivity
{
    public interface IConnectivityService
    {
        bool HasInternetConnection();
    }
}
