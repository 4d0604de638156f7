/*
 * Request body that selects a catalog by its integer IdCatalogo.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class CatalogParams : BaseParams
    {
        public int IdCatalogo { get; set; }
    }
}
