/*
 * Wraps Newtonsoft.Json's JsonConvert with its default settings, one generic class per type, to
 * turn a T into JSON text and back.
 */
using Newtonsoft.Json;

namespace NetOpenX.Rest.Utils.Json
{
    public static class JSonSerializer<T>
    {
        public static string Serialize(T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeSerialize(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
