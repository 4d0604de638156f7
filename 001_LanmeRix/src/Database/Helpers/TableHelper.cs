/*
 * Generic Realm table access that takes the shared database once at construction and runs every
 * change inside a write transaction; reads return in-memory lists in reverse of Realm's result
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeRix.Enums;
using Realms;

namespace LanmeRix.Database.Helpers
{
    public class TableHelper<T> : ITableHelper<T> where T : RealmObject
    {
        protected readonly Realm Realm;

        public TableHelper()
        {
            Realm = DatabaseContainer.GetDatabase();
        }

        public void SaveItem(T item)
        {
            Realm.Write(() => { Realm.Add(item); });
        }

        public IList<T> GetItems(int numberOfItems)
        {
            // AsEnumerable moves Reverse and Take into LINQ to Objects over the full result; with
            // 10 items and numberOfItems 3 this returns the last three, last first.
            return Realm.All<T>().AsEnumerable().Reverse().Take(numberOfItems).ToList();
        }

        public IList<T> GetItems()
        {
            return Realm.All<T>().AsEnumerable().Reverse().ToList();
        }

        public void DeleteItem(T item)
        {
            Realm.Write(() => { Realm.Remove(item); });
        }

        public void DeleteAllItems()
        {
            // The list is built before the write starts, so removal runs over a fixed copy rather
            // than a live result.
            IList<T> items = GetItems();

            Realm.Write(() =>
            {
                foreach (T item in items)
                {
                    Realm.Remove(item);
                }
            });
        }

        public T GetItem(long id)
        {
            return Realm.Find<T>(id);
        }
        
        public int CountItems()
        {
            return Realm.All<T>().AsQueryable().Count();
        }

        public void UpdateItem(T oldItem, T newItem)
        {
            // Copies each writable public property of newItem onto oldItem, found by reflecting on
            // oldItem's runtime type, so oldItem stays the stored object.
            Realm.Write(() =>
            {
                var properties = oldItem.GetType().GetProperties();
                foreach (var property in properties)
                {
                    if (property.CanWrite)
                    {
                        object value = property.GetValue(newItem);
                        property.SetValue(oldItem, value);
                    }
                }
            });
        }
    }
}
