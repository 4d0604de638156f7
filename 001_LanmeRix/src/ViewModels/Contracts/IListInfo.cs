/*
 * Describes a tappable list: its title, loading and error messages, and an asynchronous item
 * source.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.Contracts
{
    public interface IListInfo<T> : ITappableItem
    {
        string GetTitle();
        string GetLoadingMessage();
        string GetErrorMessage();
        Task<IList<T>> GetItems();
    }
}
