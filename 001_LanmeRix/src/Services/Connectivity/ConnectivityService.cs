/*
 * Reports true only when Xamarin.Essentials sees full internet access, not local-only or
 * constrained access.
 */
using Xamarin.Essentials;

namespace LanmeRix.Services.Connectivity
{
    public class ConnectivityService : IConnectivityService
    {
        public bool HasInternetConnection()
        {
            return Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
    }
}
