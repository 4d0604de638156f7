/*
 * Opens the default Realm at schema version 25; each call returns a new instance that the caller
 * must dispose.
 */
using Realms;

namespace LanmeRix.Database
{
    public static class DatabaseContainer
    {
        public static Realm GetDatabase()
        {
            var config = new RealmConfiguration
            {
                SchemaVersion = 25
            };

            return Realm.GetInstance(config);
        }
    }
}
