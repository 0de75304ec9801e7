using System.Collections.Generic;

namespace NetOpenX.Rest.Core.Models
{
    /// <summary>
    /// What a controller hands a business class: the session ("auth"), the record id ("id"), the
    /// body ("data"), the "dto" parameter, the "query" and whether to work in a transaction
    /// ("useTrans").
    /// </summary>
    public class TaskParams
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        /// <summary>
        /// Null for a key that was never added.
        /// </summary>
        public dynamic Get(string key)
        {
            object value;
            return items.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Sets the key, overwriting what it held.
        /// </summary>
        public void Add(string key, object value)
        {
            items[key] = value;
        }

        public TaskParams Clone()
        {
            TaskParams copy = new TaskParams();
            foreach (KeyValuePair<string, object> item in items)
                copy.items[item.Key] = item.Value;
            return copy;
        }
    }
}
