/*
 * Wraps the application-wide ASP.NET runtime cache in static helpers keyed by string. All methods
 * share one static cache instance, so a key stored during one request can be read during any
 * other.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace BraleBex.Core.Common
{
    public class CacheHelper
    {
        private static Cache _cache = HttpRuntime.Cache;

        public static void AddObject(string key, object value)
        {
            // Any entry already under the key is removed before the insert, so AddObject replaces
            // the earlier value.
            if (_cache.Get(key) != null)
            {
                _cache.Remove(key);
            }
            _cache.Insert(key, value);
        }

        public static void RemoveObject(string key)
        {
            _cache.Remove(key);
        }

        public static object GetObject(string key)
        {
            return _cache.Get(key);
        }

        public static void ClearAll()
        {
            System.Collections.IDictionaryEnumerator i = _cache.GetEnumerator();
            while (i.MoveNext())
            {
                _cache.Remove(i.Key.ToString());
            }
        }
    }
}
