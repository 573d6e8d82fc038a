using System;
using System.Collections.Generic;
using System.Data;
using SYSAVIA.Shared.Core.DataAccess;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    /// <summary>
    /// Base data access object
    /// </summary>
    /// <typeparam name="TItem">The type of the item.</typeparam>
    public abstract class BaseDao<TItem>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Every operation opens its own connection with these parameters, so calls do not share a
        /// transaction.
        /// </summary>
        protected BaseDao(ConnectionParameter connectionParameter)
        {
            this.ConnectionParameter = connectionParameter;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns item of TItem
        /// </summary>
        /// <param name="reader">The IDataReader.</param>
        /// <returns></returns>
        protected abstract TItem GetFromDataReader(IDataReader reader);

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <returns></returns>
        protected abstract string GetTableName();

        #endregion

        #region Fields

        protected readonly ConnectionParameter ConnectionParameter;

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Deletes entry from the table
        /// </summary>
        /// <param name="id">Guid of the entry</param>
        /// <returns>true if one entry has deleted</returns>
        public virtual bool Delete(Guid id)
        {
            // The table name is concatenated into the SQL, so GetTableName must return a fixed,
            // known name. Only the id goes in as a parameter.
            var query = "DELETE FROM " + GetTableName() + " WHERE Id = @Id";

            var parameters = new List<CommandParameter>
                             {
                                 new CommandParameter("@Id", id)
                             };
            // Returns true if at least one row was deleted, and false if no row has this id.
            return (new DataAccessManager(ConnectionParameter).ExecuteNonQuery(query, parameters) > 0);
        }

        /// <summary>
        /// Reads a single TItem from database.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>TItem or null</returns>
        public TItem Read(Guid id)
        {
            // Reads only the first row. A missing id gives default(TItem), which is null for
            // classes.
            string commandText = "SELECT * FROM " + GetTableName() + " WHERE Id = @Id";

            using (IDataReader reader = new DataAccessManager(ConnectionParameter).ExecuteReader(commandText,
                                                                                                 new CommandParameter("@Id", id)))
            {
                // Disposing the reader closes the connection that ExecuteReader opened.
                if (reader.Read())
                {
                    return GetFromDataReader(reader);
                }
            }

            return default(TItem);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns list of TItem's. If whereClause == null returns all entries of the database table.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="parameters">The values the where clause names, e.g. "@Id".</param>
        /// <returns></returns>
        protected virtual List<TItem> LoadItems(string whereClause = null, params CommandParameter[] parameters)
        {
            string commandText = "SELECT * FROM "
                                 + GetTableName();

            // The where clause is appended as raw SQL text; its values go in as parameters.
            if (whereClause != null)
            {
                commandText = commandText + " WHERE " + whereClause;
            }

            var items = new List<TItem>();
            using (IDataReader reader = new DataAccessManager(ConnectionParameter).ExecuteReader(commandText, parameters))
            {
                while (reader.Read())
                {
                    items.Add(GetFromDataReader(reader));
                }
            }

            return items;
        }

        #endregion
    }
}
