/*
 * Runs SQL Server commands from text and named parameters, opening a new SqlConnection from the
 * stored ConnectionParameter on each call unless the caller supplies a connection or transaction.
 * The simpler ExecuteNonQuery overloads all lead to the one that builds the SqlCommand.
 * DoInTransaction gives an action a shared open connection and transaction. ExecuteReader returns
 * a reader that owns its connection, so the caller must dispose the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SYSAVIA.Shared.Core.DataAccess
{
    public class DataAccessManager
    {
        private readonly ConnectionParameter connectionParameter;

        public DataAccessManager(ConnectionParameter connectionParameter)
        {
            this.connectionParameter = connectionParameter;
        }

        /// <summary>
        /// The transaction is committed only when the action returns normally. Any exception rolls
        /// it back and is rethrown. Work inside the action must use the connection and transaction
        /// passed in, because a call that opens its own connection runs outside this transaction.
        /// </summary>
        public void DoInTransaction(Action<IDbConnection, IDbTransaction> action)
        {
            using (var conn = getConnection())
            {
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    try
                    {
                        action(conn, trans);
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        public int ExecuteNonQuery(IDbTransaction transaction, string commandText, params CommandParameter[] parameters)
        {
            // Runs on the transaction's own connection, which must still be open.
            return ExecuteNonQuery(transaction.Connection, transaction, commandText, parameters);
        }

        public int ExecuteNonQuery(IDbConnection conn, string commandText, params CommandParameter[] parameters)
        {
            // No transaction is set. The connection must already be open, and it is not closed
            // here.
            return ExecuteNonQuery(conn, null, commandText, parameters);
        }

        /// <summary>
        /// Returns the affected row count reported by SqlCommand.ExecuteNonQuery. Each
        /// CommandParameter becomes a SqlParameter with the same name and value, and a null array
        /// adds none.
        /// </summary>
        public int ExecuteNonQuery(IDbConnection conn, IDbTransaction transaction, string commandText, params CommandParameter[] parameters)
        {
            using (IDbCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.CommandText = commandText;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }

                if (parameters != null)
                {
                    foreach (CommandParameter cP in parameters)
                    {
                        cmd.Parameters.Add(new SqlParameter(cP.Name, cP.Value));
                    }
                }

                return cmd.ExecuteNonQuery();
            }
        }

        public int ExecuteNonQuery(string commandText, List<CommandParameter> parameters)
        {
            // A null list throws here, before any connection is opened.
            return ExecuteNonQuery(commandText, parameters.ToArray());
        }

        public int ExecuteNonQuery(string commandText, params CommandParameter[] parameters)
        {
            // The connection lives only for this one command and is closed when the using block
            // ends, even if the command throws.
            using (var conn = getConnection())
            {
                conn.Open();
                return ExecuteNonQuery(conn, commandText, parameters);
            }
        }

        public IDataReader ExecuteReader(string commandText, params CommandParameter[] parameters)
        {
            // This connection is not in a using block, because the returned reader keeps using it.
            // CommandBehavior.CloseConnection closes it once the reader is closed.
            IDbConnection conn = getConnection();
            conn.Open();
            using (IDbCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.CommandText = commandText;
                if (parameters != null)
                {
                    foreach (CommandParameter cP in parameters)
                    {
                        cmd.Parameters.Add(new SqlParameter(cP.Name, cP.Value));
                    }
                }

                // Disposing the command at the end of the using block leaves the returned reader
                // and its connection open. If the query fails, no reader closes the connection.
                try
                {
                    return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    conn.Dispose();
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows and
        /// DBNull.Value when that cell is NULL.
        /// </summary>
        public object ExecuteScalar(string commandText, params CommandParameter[] parameters)
        {
            using (var conn = getConnection())
            {
                conn.Open();
                using (IDbCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = commandText;
                    if (parameters != null)
                    {
                        foreach (CommandParameter cP in parameters)
                        {
                            cmd.Parameters.Add(new SqlParameter(cP.Name, cP.Value));
                        }
                    }

                    return cmd.ExecuteScalar();
                }
            }
        }

        private IDbConnection getConnection()
        {
            return new SqlConnection(getConnectionString());
        }

        private string getConnectionString()
        {
            // Integrated security is turned off, so the connection logs in with the stored user ID
            // and password.
            return new SqlConnectionStringBuilder
                   {
                       DataSource = connectionParameter.ServerName,
                       InitialCatalog = connectionParameter.DatabaseName,
                       IntegratedSecurity = false, // kann bei anderem Server auch anders gesetzt sein (SPS)
                       UserID = connectionParameter.UserId,
                       Password = connectionParameter.Password
                   }.ToString();
        }
    }
}
