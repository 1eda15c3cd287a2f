/*
 * Passes the object and settings straight to Newtonsoft's JsonConvert.SerializeObject, returning
 * the JSON.
 */
using Newtonsoft.Json;

namespace General
{
    public static class JsonHelper
    {
        public static string SerializeObject(object value, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, settings);
        }
    }
}
