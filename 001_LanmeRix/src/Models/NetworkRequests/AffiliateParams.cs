namespace LanmeRix.Models.NetworkRequests
{
    /// <summary>
    /// Every request inherits DrasanixKey from BaseParams.
    /// </summary>
    public class AffiliateParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
    }
}
