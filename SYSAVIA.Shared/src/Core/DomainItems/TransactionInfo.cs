/*
 * Keeps an open connection and its transaction together so they can be passed on as one, and only
 * the constructors set them.
 */
using System.Data.Common;
using System.Data.SqlClient;

namespace SYSAVIA.Shared.Core.DomainItems
{
    public class TransactionInfo
    {
        public DbConnection Connection { get; private set; }

        public DbTransaction Transaction { get; private set; }

        /// <summary>
        /// Stores the same pair as the other overload but accepts only SqlClient types.
        /// </summary>
        public TransactionInfo(SqlConnection conn, SqlTransaction trans)
        {
            Connection = conn;
            Transaction = trans;
        }

        public TransactionInfo(DbConnection conn, DbTransaction trans)
        {
            Connection = conn;
            Transaction = trans;
        }
    }
}
