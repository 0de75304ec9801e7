using System;
using System.Data;
using System.Data.Common;

namespace NetOpenX.Rest.Core.DB
{
    /// <summary>
    /// A connection to the company database through the session's ADO.NET provider.
    /// </summary>
    public class Conn : IDisposable
    {
        private readonly DbProviderFactory factory;
        private readonly DbConnection connection;

        public Conn(string providerName, string connectionString)
        {
            factory = DbProviderFactories.GetFactory(providerName);
            connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
        }

        /// <summary>
        /// Runs the statements (separated by ';') and returns one table for each.
        /// </summary>
        public DataSet ReadDataAsDS(string sql)
        {
            DataSet ds = new DataSet();
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                adapter.SelectCommand = command;
                adapter.Fill(ds);
            }
            return ds;
        }

        public DataTable ReadDataAsDT(string sql)
        {
            return ReadDataAsDS(sql).Tables[0];
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
