/*
 * Request carrying the affiliate number, age and sex text for a services query.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class ServicesParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public int Edad { get; set; }
        public string Sexo { get; set; }
    }
}
