// Part of the Enterprise Library stand-in (see Database.cs): SQL Server's database, here served by MariaDB.
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        /// <summary>
        /// Uses MySqlConnector rather than SqlClient.
        /// </summary>
        public SqlDatabase(string connectionString)
            : base(connectionString, MySqlConnectorFactory.Instance)
        {
        }
    }
}
