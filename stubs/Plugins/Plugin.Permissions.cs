// Device stand-in for Plugin.Permissions, which no registry here serves: every permission is
// granted, as on a device where the user has allowed it.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.Permissions.Abstractions
{
    /// <summary>
    /// A permission the app asks for.
    /// </summary>
    public enum Permission
    {
        /// <summary>Location while the app is in use.</summary>
        LocationWhenInUse
    }

    /// <summary>
    /// Whether a permission is held.
    /// </summary>
    public enum PermissionStatus
    {
        /// <summary>Refused.</summary>
        Denied,

        /// <summary>Held.</summary>
        Granted
    }
}

namespace Plugin.Permissions
{
    using Plugin.Permissions.Abstractions;

    /// <summary>
    /// The device's permissions.
    /// </summary>
    public class CrossPermissions
    {
        /// <summary>
        /// Gets the permissions of the device.
        /// </summary>
        public static CrossPermissions Current { get; } = new CrossPermissions();

        /// <summary>
        /// Gets whether <paramref name="permission"/> is held.
        /// </summary>
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(PermissionStatus.Granted);

        /// <summary>
        /// Gets whether the user should be told why the permission is needed.
        /// </summary>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) => Task.FromResult(false);

        /// <summary>
        /// Asks the user for the permissions.
        /// </summary>
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
            Task.FromResult(permissions.ToDictionary(permission => permission, permission => PermissionStatus.Granted));
    }
}
