using System;
using System.Linq;
using System.Reflection;
using NetOpenX.Rest.Core.Models.Attributes;

namespace NetOpenX.Rest.Core.BLL
{
    /// <summary>
    /// Builds the SQL of a list from a model's JXCLassAttribute and the request's filter and page.
    /// </summary>
    public class QueryManager
    {
        public QueryManager()
        {
            qpm = new RequestParamManager();
        }

        public RequestParamManager qpm { get; set; }

        /// <summary>
        /// The page's SELECT built last.
        /// </summary>
        public string LastQuery { get; private set; }

        /// <summary>
        /// The COUNT of all rows that meet the filter, built with LastQuery.
        /// </summary>
        public string LastCountQuery { get; private set; }

        public QueryManager Copy()
        {
            return new QueryManager { qpm = qpm.Copy() };
        }

        public void Reset()
        {
            qpm.Filter = null;
            qpm.Limit = null;
            qpm.Offset = 0;
        }

        /// <summary>
        /// The page of the table (the model's own when tableName is empty), ordered by the model's
        /// key fields. allColumns selects every column of the table; otherwise the columns named by
        /// the model's plain properties.
        /// </summary>
        public string GenerateSelectQuery(Type modelType, string tableName, bool allColumns = false)
        {
            string table = TableOf(modelType, tableName);
            string columns = allColumns ? "*" : string.Join(",", modelType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => IsPlain(p.PropertyType)).Select(p => p.Name));
            LastCountQuery = "SELECT COUNT(*) FROM " + table + Where();
            LastQuery = Page("SELECT " + columns + ", ROW_NUMBER() OVER (ORDER BY " + OrderOf(modelType) + ") AS ROW_NO FROM " + table + Where());
            return LastQuery;
        }

        /// <summary>
        /// The page of the distinct values of a column.
        /// </summary>
        public string GenerateDistinctSelectQuery(Type modelType, string column, string tableName)
        {
            string distinct = "(SELECT DISTINCT " + column + " FROM " + TableOf(modelType, tableName) + Where() + ") D";
            LastCountQuery = "SELECT COUNT(*) FROM " + distinct;
            LastQuery = Page("SELECT " + column + ", ROW_NUMBER() OVER (ORDER BY " + column + ") AS ROW_NO FROM " + distinct);
            return LastQuery;
        }

        /// <summary>
        /// Every row of the table that meets the filter.
        /// </summary>
        public string GenerateSimpleQuery(Type modelType, string tableName)
        {
            return "SELECT * FROM " + TableOf(modelType, tableName) + Where();
        }

        private string Where()
        {
            return string.IsNullOrEmpty(qpm.Filter) ? "" : " WHERE " + qpm.Filter;
        }

        private string Page(string numberedQuery)
        {
            string sql = "SELECT * FROM (" + numberedQuery + ") P WHERE ROW_NO > " + qpm.Offset;
            if (qpm.Limit.HasValue)
                sql += " AND ROW_NO <= " + (qpm.Offset + qpm.Limit.Value);
            return sql + " ORDER BY ROW_NO";
        }

        private static string TableOf(Type modelType, string tableName)
        {
            return string.IsNullOrEmpty(tableName) ? modelType.GetCustomAttribute<JXCLassAttribute>().TableName : tableName;
        }

        private static string OrderOf(Type modelType)
        {
            JXCLassAttribute attribute = modelType.GetCustomAttribute<JXCLassAttribute>();
            return attribute != null && !string.IsNullOrEmpty(attribute.KeyFields) ? attribute.KeyFields : "(SELECT NULL)";
        }

        private static bool IsPlain(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }
    }
}
