using System;
using System.Linq;

namespace NetOpenX.Rest.Core.Extention
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Whether the value's name is one of the names; false for null.
        /// </summary>
        public static bool Contains(this Enum value, params string[] names)
        {
            return value != null && names.Contains(value.ToString());
        }

        /// <summary>
        /// The number of a service enum's value, which is the number of the engine's value of the
        /// same meaning.
        /// </summary>
        public static int ToJEnum(this Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
