namespace NetOpenX.Rest.Core.BLL
{
    /// <summary>
    /// The request's query parameters: a SQL condition, the page and the expand level.
    /// </summary>
    public class RequestParamManager
    {
        public string Filter { get; set; }

        /// <summary>
        /// Rows of a page; null for all rows.
        /// </summary>
        public int? Limit { get; set; }

        public int Offset { get; set; }

        public bool IsExpandLevelFull { get; set; }

        /// <summary>
        /// ANDs a non-empty condition onto the filter.
        /// </summary>
        public void FilterAppendCondition(string condition)
        {
            if (string.IsNullOrEmpty(condition))
                return;
            Filter = string.IsNullOrEmpty(Filter) ? condition : "(" + Filter + ") AND (" + condition + ")";
        }

        public RequestParamManager Copy()
        {
            return (RequestParamManager)MemberwiseClone();
        }
    }
}
