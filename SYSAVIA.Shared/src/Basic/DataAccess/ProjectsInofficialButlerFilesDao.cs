/*
 * Reads and writes rows of ProjectsInofficialButlerFiles, each linking one project id to one
 * unofficial butler file id. Rows are upserted by their own Id and removed in bulk per project.
 * GetFromDataReader maps the three Guid columns of a row into a ProjectInofficialButlerFile.
 */
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class ProjectsInofficialButlerFilesDao : BaseDao<DomainItems.ProjectInofficialButlerFile>
    {
        public ProjectsInofficialButlerFilesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        {
        }

        /// <summary>
        /// Upserts by the link's Id: an existing row gets the new project and file ids, otherwise
        /// the row is inserted. The check is on Id only, so saving a project and file pair that
        /// already exists under another Id adds a second row for that pair.
        /// </summary>
        public void CreateOrUpdate(DomainItems.ProjectInofficialButlerFile projectInofficialButlerFile)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", projectInofficialButlerFile.Id),
                new CommandParameter("@ProjectId", projectInofficialButlerFile.ProjectId),
                new CommandParameter("@InofficialButlerFileId", projectInofficialButlerFile.InofficialButlerFileId),
            };

            var tableName = GetTableName();
            var statement = $"IF EXISTS (SELECT 1 FROM {tableName} WHERE Id=@Id) " + Environment.NewLine +
                            $"  UPDATE {tableName} SET ProjectId=@ProjectId, InofficialButlerFileId=@InofficialButlerFileId WHERE Id=@Id " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            $"  INSERT INTO {tableName} (Id, ProjectId, InofficialButlerFileId) VALUES (@Id, @ProjectId, @InofficialButlerFileId)";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Removes all links of the project in one statement and returns true when at least one row
        /// was deleted; a project with no links gives false. It is virtual, so derived classes may
        /// override it.
        /// </summary>
        public virtual bool DeleteByProjectId(Guid projectId)
        {
            var statement = $"DELETE FROM {GetTableName()} WHERE ProjectId = @ProjectId";
            var cmdParams = new List<CommandParameter> { new CommandParameter("@ProjectId", projectId) };

            var result = new DataAccessManager(ConnectionParameter).ExecuteNonQuery(statement, cmdParams);
            return result > 0;
        }

        protected override DomainItems.ProjectInofficialButlerFile GetFromDataReader(IDataReader reader)
        {
            return new DomainItems.ProjectInofficialButlerFile
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                ProjectId = MBConversion.VarToGuid(reader["ProjectId"]),
                InofficialButlerFileId = MBConversion.VarToGuid(reader["InofficialButlerFileId"])
            };
        }

        protected override string GetTableName() => "ProjectsInofficialButlerFiles";
    }
}
