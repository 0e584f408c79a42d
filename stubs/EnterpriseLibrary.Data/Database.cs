// Stand-in for Enterprise Library's data block (Microsoft.Practices.EnterpriseLibrary.Data), which no package
// registry here serves. It holds only the members that BLOGDAL.DataAccess calls. Each call opens its own
// connection and hands the work to MySqlConnector, since MariaDB stands in for SQL Server on this machine.
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        protected Database(string connectionString, DbProviderFactory factory)
        {
            this.connectionString = connectionString;
            this.factory = factory;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            DbCommand command = factory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName;
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input).Value = value;
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, ParameterDirection.Output).Size = size;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (Open(command))
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                DataSet dataSet = new DataSet();
                adapter.SelectCommand = command;
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (Open(command))
                return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Names are used exactly as given. Enterprise Library's SqlDatabase adds a leading "@" to
        /// a name that lacks one, both here and in GetParameterValue.
        /// </summary>
        private DbParameter AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            command.Parameters.Add(parameter);
            return parameter;
        }

        private DbConnection Open(DbCommand command)
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            command.Connection = connection;
            return connection;
        }
    }
}
