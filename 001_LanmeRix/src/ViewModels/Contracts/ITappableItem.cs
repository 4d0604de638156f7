/*
 * Handles a tapped item asynchronously, the item passed as object.
 */
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.Contracts
{
    public interface ITappableItem
    {
        Task OnItemTapped(object item);
    }
}
