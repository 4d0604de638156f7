/*
 * Supplies one fixed, read-only DrasanixKey value; it has no setter, so callers cannot change it.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class BaseParams
    {
        public string DrasanixKey { get { return "YOUR_API_KEY"; } }
    }
}
