/*
 * Reads and writes rows of ProjectsInofficialUpdateFiles, the same link table that
 * InofficialUpdateFilesDao fills through AddProject and empties through RemoveProject. Each row
 * joins a project id to an unofficial update file id. Rows are upserted by their own Id and
 * deleted in bulk per project. GetFromDataReader maps the three Guid columns back into a
 * ProjectInofficialUpdateFile.
 */
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class ProjectsInofficialUpdateFilesDao : BaseDao<DomainItems.ProjectInofficialUpdateFile>
    {
        public ProjectsInofficialUpdateFilesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        {
        }

        /// <summary>
        /// Upserts by the link's own Id. AddProject checks the project and file pair instead, so a
        /// row saved here under a new Id can sit beside one that AddProject made for the same pair.
        /// </summary>
        public void CreateOrUpdate(DomainItems.ProjectInofficialUpdateFile projectInofficialUpdateFile)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", projectInofficialUpdateFile.Id),
                new CommandParameter("@ProjectId", projectInofficialUpdateFile.ProjectId),
                new CommandParameter("@InofficialUpdateFileId", projectInofficialUpdateFile.InofficialUpdateFileId),
            };

            var tableName = GetTableName();
            var statement = $"IF EXISTS (SELECT 1 FROM {tableName} WHERE Id=@Id) " + Environment.NewLine +
                            $"  UPDATE {tableName} SET ProjectId=@ProjectId, InofficialUpdateFileId=@InofficialUpdateFileId WHERE Id=@Id " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            $"  INSERT INTO {tableName} (Id, ProjectId, InofficialUpdateFileId) VALUES (@Id, @ProjectId, @InofficialUpdateFileId)";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Deletes every link of the project in one statement and reports whether at least one row
        /// was removed. A project with no links gives false; the method is virtual, so derived
        /// classes may override it.
        /// </summary>
        public virtual bool DeleteByProjectId(Guid projectId)
        {
            var statement = $"DELETE FROM {GetTableName()} WHERE ProjectId = @ProjectId";
            var cmdParams = new List<CommandParameter> { new CommandParameter("@ProjectId", projectId) };

            var result = new DataAccessManager(ConnectionParameter).ExecuteNonQuery(statement, cmdParams);
            return result > 0;
        }

        protected override DomainItems.ProjectInofficialUpdateFile GetFromDataReader(IDataReader reader)
        {
            return new DomainItems.ProjectInofficialUpdateFile
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                ProjectId = MBConversion.VarToGuid(reader["ProjectId"]),
                InofficialUpdateFileId = MBConversion.VarToGuid(reader["InofficialUpdateFileId"])
            };
        }

        protected override string GetTableName() => "ProjectsInofficialUpdateFiles";
    }
}
