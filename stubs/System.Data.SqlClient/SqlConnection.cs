// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite (Microsoft.Data.Sqlite):
// a connection to the SQLite file that the connection string's Initial Catalog names.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>Connection to a "database": the SQLite file named by Initial Catalog.</summary>
    public sealed class SqlConnection : DbConnection
    {
        private string connectionString;

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>The SQLite connection that does the work.</summary>
        internal SqliteConnection Inner { get; private set; }

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value;
                var file = new SqlConnectionStringBuilder(value).InitialCatalog;
                Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
            }
        }

        public override string Database => new SqlConnectionStringBuilder(connectionString).InitialCatalog;

        public override string DataSource => new SqlConnectionStringBuilder(connectionString).DataSource;

        public override string ServerVersion => Inner.ServerVersion;

        public override ConnectionState State => Inner.State;

        public override void Open() => Inner.Open();

        public override void Close() => Inner.Close();

        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SqlTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand() => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
