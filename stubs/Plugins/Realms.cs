// Working replacement of the Realm database (package Realms), which no registry here serves.
// Objects of each type are kept in insertion order and saved, after every write, to a JSON file
// per type in the data folder, so they survive a restart. [Ignored] and get-only properties are
// not stored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Plugins;

namespace Realms
{
    /// <summary>
    /// Base of every stored object.
    /// </summary>
    public class RealmObject
    {
    }

    /// <summary>
    /// Marks the property that <see cref="Realm.Find{T}(long)"/> looks objects up by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property that is not stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoredAttribute : Attribute
    {
    }

    /// <summary>
    /// Keeps members from the linker; it has no effect here.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets whether every member is kept.
        /// </summary>
        public bool AllMembers { get; set; }
    }

    /// <summary>
    /// Describes the database to open.
    /// </summary>
    public class RealmConfiguration
    {
        /// <summary>
        /// Gets or sets the schema version.
        /// </summary>
        public ulong SchemaVersion { get; set; }
    }

    /// <summary>
    /// A database: the stored objects of every type, in the data folder.
    /// </summary>
    public class Realm
    {
        private static readonly Dictionary<string, Realm> Instances = new Dictionary<string, Realm>();

        private readonly string _folder;
        private readonly Dictionary<Type, IList> _tables = new Dictionary<Type, IList>();

        private Realm(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Opens the database of the current data folder; every call for one folder shares its objects.
        /// </summary>
        public static Realm GetInstance(RealmConfiguration config)
        {
            var folder = Path.Combine(DataFolder.Path, "realm");
            lock (Instances)
            {
                if (!Instances.TryGetValue(folder, out var realm))
                {
                    realm = new Realm(folder);
                    Instances[folder] = realm;
                }

                return realm;
            }
        }

        /// <summary>
        /// Runs the changes in <paramref name="action"/> and saves every type afterwards.
        /// </summary>
        public void Write(Action action)
        {
            lock (_tables)
            {
                action();
                Directory.CreateDirectory(_folder);
                foreach (var table in _tables)
                {
                    var rows = new JArray(table.Value.Cast<object>().Select(item => ToJson(table.Key, item)));
                    File.WriteAllText(FileOf(table.Key), rows.ToString());
                }
            }
        }

        /// <summary>
        /// Adds an object; an object with the primary key of a stored one is refused.
        /// </summary>
        public void Add<T>(T item) where T : RealmObject
        {
            lock (_tables)
            {
                var table = Table<T>();
                var key = KeyOf(typeof(T));
                if (key != null && table.Any(row => Equals(key.GetValue(row), key.GetValue(item))))
                {
                    throw new InvalidOperationException($"A {typeof(T).Name} with {key.Name} {key.GetValue(item)} is already stored.");
                }

                table.Add(item);
            }
        }

        /// <summary>
        /// Removes a stored object.
        /// </summary>
        public void Remove<T>(T item) where T : RealmObject
        {
            lock (_tables)
            {
                Table(item.GetType()).Remove(item);
            }
        }

        /// <summary>
        /// Gets the stored objects of a type, in the order they were added.
        /// </summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (_tables)
            {
                return Table<T>().ToList().AsQueryable();
            }
        }

        /// <summary>
        /// Gets the stored object whose primary key is <paramref name="primaryKey"/>, or null.
        /// </summary>
        public T Find<T>(long primaryKey) where T : RealmObject
        {
            var key = KeyOf(typeof(T));
            return All<T>().AsEnumerable().FirstOrDefault(row => Convert.ToInt64(key.GetValue(row)) == primaryKey);
        }

        private List<T> Table<T>() => (List<T>)Table(typeof(T));

        private IList Table(Type type)
        {
            if (!_tables.TryGetValue(type, out var table))
            {
                table = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
                if (File.Exists(FileOf(type)))
                {
                    foreach (JObject row in JArray.Parse(File.ReadAllText(FileOf(type))))
                    {
                        table.Add(FromJson(type, row));
                    }
                }

                _tables[type] = table;
            }

            return table;
        }

        private string FileOf(Type type) => Path.Combine(_folder, type.FullName + ".json");

        private static PropertyInfo KeyOf(Type type) => type.GetProperties().FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));

        private static IEnumerable<PropertyInfo> StoredProperties(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.SetMethod?.IsPublic == true && !p.IsDefined(typeof(IgnoredAttribute)) && p.GetIndexParameters().Length == 0);

        private static JObject ToJson(Type type, object item)
        {
            var row = new JObject();
            foreach (var property in StoredProperties(type))
            {
                var value = property.GetValue(item);
                row[property.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }

            return row;
        }

        private static object FromJson(Type type, JObject row)
        {
            var item = Activator.CreateInstance(type);
            foreach (var property in StoredProperties(type))
            {
                if (row.TryGetValue(property.Name, out var value))
                {
                    property.SetValue(item, value.ToObject(property.PropertyType));
                }
            }

            return item;
        }
    }
}
