/*
 * Contract for view models that load their items asynchronously.
 */
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.Contracts
{
    public interface ILoadableItems
    {
        Task LoadItems();
    }
}
