/*
 * Reads and maps items exactly as ButlerFilesDao does, but from the InofficialButlerFiles table.
 * ReadAll adds a lookup by project number through the ProjectsInofficialButlerFiles link table.
 */
using System.Collections.Generic;
using System.Data;
using SYSAVIA.Shared.Basic.DomainItems;
using SYSAVIA.Shared.Core.DataAccess;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    /// <summary>
    /// Class provides data access methods for InofficialButlerFiles
    /// </summary>
    public class InofficialButlerFilesDao : ButlerFilesDao
    {
        #region Constructors and Destructors

        public InofficialButlerFilesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        {
        }

        /// <summary>
        /// Returns all InofficialButlerFiles attached to the project with the given project number
        /// </summary>
        public List<ButlerFile> ReadAll(int projectNo)
        {
            var items = new List<ButlerFile>();

            var tableName = GetTableName();

            // Only the file table's columns are selected, so GetFromDataReader finds the Id and
            // FileName it expects. A project with no linked files gives an empty list. The int
            // project number is formatted straight into the SQL text.
            var query =
                string.Format("SELECT {0}.* FROM {0}, ProjectsInofficialButlerFiles, Projects WHERE ProjectsInofficialButlerFiles.InofficialButlerFileId = {0}.Id AND Projects.Id = ProjectsInofficialButlerFiles.ProjectId AND Projects.Project_Number = {1}",
                              tableName, projectNo);

            using (IDataReader reader = new DataAccessManager(ConnectionParameter).ExecuteReader(query))
            {
                while (reader.Read())
                {
                    items.Add(GetFromDataReader(reader));
                }
            }

            return items;
        }

        /// <summary>
        /// This override points the inherited Read, Delete and LoadItems, as well as ReadAll, at
        /// InofficialButlerFiles.
        /// </summary>
        protected override string GetTableName()
        {
            return "InofficialButlerFiles";
        }
        #endregion

    }
}
