/*
 * Loads catalogs, the publications matching given parameters, and one publication's archive, each
 * asynchronously with its own parameter type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IPublicationsService
	{
		Task<IList<Catalog>> GetCatalogs(CatalogParams parameters);
		Task<IList<PublicationNR>> GetPublications(PublicationParams parameters);
		Task<Archive> GetPublicationArchive(ArchiveParams parameters);

    }
}
