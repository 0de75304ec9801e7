using System.Collections.Generic;
using NetOpenX50;

namespace NetOpenX.Rest.Model.NetOpenX
{
    public static class StringListExtentions
    {
        /// <summary>
        /// Adds the list's strings to the engine's string list.
        /// </summary>
        public static void ToCom(this List<string> source, ref NetStrList target)
        {
            foreach (string item in source)
                target.Add(item);
        }
    }
}
