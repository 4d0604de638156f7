/*
 * Request that holds only an integer municipality code.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class VioletPointParams : BaseParams
    {
        public int Municipio { get; set; }
    }
}
