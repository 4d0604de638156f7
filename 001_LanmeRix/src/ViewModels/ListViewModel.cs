/*
 * Holds list screen state over an IListInfo<T> source. LoadItems fetches items from that source
 * unless some are already held, sets IsLoading around the fetch and sets IsListEmpty after it.
 * Title and the empty-list message are read from the source each time they are accessed, and
 * tapped items are forwarded to it unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.Contracts;

namespace LanmeRix.ViewModels
{
    public class ListViewModel<T> : BaseViewModel, ILoadableItems, ITappableItem
    {
        private readonly IListInfo<T> _listInfo;
        private IList<T> _items;
        private bool _isLoading;
        private bool _isListEmpty;
        private bool _alwaysQueryItems;

        public IList<T> Items
        {
            get => _items;
            set => SetValue(ref _items, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetValue(ref _isLoading, value);
        }

        public bool IsListEmpty
        {
            get => _isListEmpty;
            set => SetValue(ref _isListEmpty, value);
        }

        public bool AlwaysQueryItems
        {
            get => _alwaysQueryItems;
            set => SetValue(ref _alwaysQueryItems, value);
        }

        public string Title => _listInfo.GetTitle();

        public string EmptyListError => _listInfo.GetErrorMessage();

        public ListViewModel(IListInfo<T> listInfo)
        {
            _listInfo = listInfo;
            AlwaysQueryItems = false;
        }

        public async Task LoadItems()
        {
            // CountItems runs first and may set Items to null if it holds an error response, which
            // makes the count 0 and forces a new fetch. Otherwise a non-empty list is kept unless
            // AlwaysQueryItems is set.
            if (CountItems() > 0 && !AlwaysQueryItems)
            {
                return;
            }

            IsLoading = true;
            Items = await _listInfo.GetItems();
            // A fetched list whose first item is an error response counts as empty, so IsListEmpty
            // becomes true and Items ends up null.
            IsListEmpty = CountItems() == 0;
            IsLoading = false;
        }

        public async Task OnItemTapped(object item)
        {
            await _listInfo.OnItemTapped(item);
        }

        private int CountItems()
        {
            if (this.Items == null)
            {
                return 0;
            }

            if (this.Items.Count == 0)
            {
                return 0;
            }

            // Only the first item is inspected. If it is a network response with Error set, the
            // whole list is dropped as a side effect of counting.
            if (Items.FirstOrDefault() is BaseNetworkResponse baseResponse && baseResponse.Error)
            {
                Items = null;
                return 0;
            }

            return this.Items.Count;
        }
    }
}
