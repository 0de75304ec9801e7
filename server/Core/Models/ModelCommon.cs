namespace NetOpenX.Rest.Core.Models
{
    /// <summary>
    /// Helpers for the models' nullable values.
    /// </summary>
    public static class ModelCommon
    {
        /// <summary>
        /// The flag's value; false when it is not set.
        /// </summary>
        public static bool GetValue(bool? value)
        {
            return value ?? false;
        }
    }
}
