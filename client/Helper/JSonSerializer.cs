/*
 * Turns a value of the type parameter into JSON text with Newtonsoft's default settings.
 */
using Newtonsoft.Json;

namespace NetOpenX.Rest.Client.Helper
{
    public static class JSonSerializer<T>
    {
        public static string Serialize(T value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
