// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite (Microsoft.Data.Sqlite):
// the connection string the library builds; Initial Catalog names the SQLite file.
using System.Data.Common;

namespace System.Data.SqlClient
{
    /// <summary>Builds and reads the keys of a SQL Server connection string.</summary>
    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlConnectionStringBuilder()
        {
        }

        public SqlConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>Server name ("Data Source"); SQLite has no server, so it is only carried along.</summary>
        public string DataSource { get => getValue("Data Source"); set => this["Data Source"] = value; }

        /// <summary>Database name ("Initial Catalog"): the path of the SQLite file.</summary>
        public string InitialCatalog { get => getValue("Initial Catalog"); set => this["Initial Catalog"] = value; }

        /// <summary>Windows authentication ("Integrated Security"); carried along only.</summary>
        public bool IntegratedSecurity
        {
            get => string.Equals(getValue("Integrated Security"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
            set => this["Integrated Security"] = value;
        }

        /// <summary>Login name ("User ID"); carried along only.</summary>
        public string UserID { get => getValue("User ID"); set => this["User ID"] = value; }

        /// <summary>Login password ("Password"); carried along only.</summary>
        public string Password { get => getValue("Password"); set => this["Password"] = value; }

        private string getValue(string keyword)
        {
            return TryGetValue(keyword, out var value) ? Convert.ToString(value) : string.Empty;
        }
    }
}
