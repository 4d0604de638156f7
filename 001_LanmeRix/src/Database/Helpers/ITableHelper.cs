/*
 * Generic table contract: read all or the first N items, find by long ID, save, delete, overwrite
 * an item's fields and count.
 */
using System.Collections.Generic;
using Realms;

namespace LanmeRix.Database.Helpers
{
    public interface ITableHelper<T>
    {
        IList<T> GetItems(int numberOfItems);
        IList<T> GetItems();
        T GetItem(long id);
        void SaveItem(T item);
        void DeleteItem(T item);
        void DeleteAllItems();
        void UpdateItem(T oldItem, T newItem);
        int CountItems();
    }
}
