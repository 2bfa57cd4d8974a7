// Stand-in for the Akavache package (not served here): the user-account blob cache with the one
// call the app makes, GetOrFetchObject. Entries live in memory, keyed, with an absolute expiry.
// Like the real cache, which stores serialised bytes, a hit hands back a fresh copy of what was
// stored, so a caller that changes its result never changes the cache.
using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public static class BlobCache
    {
        public static InMemoryBlobCache UserAccount { get; } = new InMemoryBlobCache();
    }

    public class InMemoryBlobCache
    {
        readonly ConcurrentDictionary<string, Tuple<string, DateTimeOffset?>> entries = new ConcurrentDictionary<string, Tuple<string, DateTimeOffset?>>();
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None };

        /// <summary>
        /// Returns the stored object while it has not expired; otherwise runs fetchFunc when
        /// subscribed, stores its result until absoluteExpiration and returns it. A failed fetch
        /// stores nothing and reaches the subscriber as an error.
        /// </summary>
        public IObservable<T> GetOrFetchObject<T>(string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null)
        {
            return Observable.FromAsync(async () =>
            {
                if (entries.TryGetValue(key, out var entry) && (entry.Item2 == null || entry.Item2 > DateTimeOffset.Now))
                {
                    return JsonConvert.DeserializeObject<T>(entry.Item1, settings);
                }
                var value = await fetchFunc();
                entries[key] = Tuple.Create(JsonConvert.SerializeObject(value, settings), absoluteExpiration);
                return value;
            });
        }

        /// <summary>
        /// Drops every entry, as the real cache's InvalidateAll does.
        /// </summary>
        public void InvalidateAll()
        {
            entries.Clear();
        }
    }
}

namespace Akavache.Sqlite3
{
    /// <summary>
    /// Stand-in for the SQLite-backed cache type that the app's LinkerPreserve names.
    /// </summary>
    public class SQLitePersistentBlobCache
    {
    }
}
