using System;

namespace NetOpenX.Rest.Core.Models.Attributes
{
    /// <summary>
    /// The table a model is read from and its key fields (comma separated).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JXCLassAttribute : Attribute
    {
        public JXCLassAttribute(string tableName, string keyFields)
        {
            TableName = tableName;
            KeyFields = keyFields;
        }

        public string TableName { get; private set; }

        public string KeyFields { get; private set; }
    }
}
