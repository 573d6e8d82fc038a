/*
 * Bundles the server name, database name, user id and password needed to open a database
 * connection. The constructor sets all four, and each stays writable afterwards.
 */
namespace SYSAVIA.Shared.Core.DataAccess
{
    /// <summary>
    /// Kapselt alle benötigten Informationen, um eine Verbindung aufzubauen
    /// </summary>
    public class ConnectionParameter
    {
        public string DatabaseName { get; set; }

        public string Password { get; set; }

        public string ServerName { get; set; }

        public string UserId { get; set; }

        public ConnectionParameter(string serverName, string databaseName, string userId, string password)
        {
            ServerName = serverName;
            DatabaseName = databaseName;
            UserId = userId;
            Password = password;
        }
    }
}
