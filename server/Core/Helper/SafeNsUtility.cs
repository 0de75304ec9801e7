using System;

namespace NetOpenX.Rest.Core.Helper
{
    /// <summary>
    /// Conversions of the companion service's JSON values.
    /// </summary>
    public static class SafeNsUtility
    {
        /// <summary>
        /// A date sent as a whole OLE automation day number; 0 means no date.
        /// </summary>
        public static DateTime? GetDateTimeFromJsonAODate(int aoDate)
        {
            if (aoDate == 0)
                return null;
            return DateTime.FromOADate(aoDate);
        }

        /// <summary>
        /// The enum value of the number.
        /// </summary>
        public static T? SetEnumValue<T>(int value) where T : struct
        {
            return (T)Enum.ToObject(typeof(T), value);
        }
    }
}
