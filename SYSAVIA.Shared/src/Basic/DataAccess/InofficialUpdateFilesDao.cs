/*
 * Keeps update files in the InofficialUpdateFiles table and links them to projects through the
 * ProjectsInofficialUpdateFiles table. GetTableName is overridden, so every inherited
 * UpdateFilesDao statement runs against InofficialUpdateFiles instead of UpdateFiles: saving,
 * reading, comment changes and content loading. AddProject and RemoveProject take a project number
 * and resolve it to the Projects row id inside the SQL. GetProjects returns those row ids, not the
 * numbers.
 */
using SYSAVIA.Shared.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class InofficialUpdateFilesDao :  UpdateFilesDao
    {
        #region Constructor
        public InofficialUpdateFilesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        { }

        #endregion

        /// <summary>
        /// Links the update file to the project whose Project_Number equals projectNo. The Guid
        /// made below becomes the link row's Id only when the INSERT branch runs.
        /// </summary>
        public void AddProject(Guid inofficialUpdateId, int projectNo)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@InofficialUpdateFileId", inofficialUpdateId),
                new CommandParameter("@ProjectNo", projectNo),
                new CommandParameter("@IdFoNewRecord", Guid.NewGuid())
            };

            // Re-adding an existing project link only runs SELECT 1, so repeated calls leave one
            // row per update and project. If no project has the number, the subquery yields NULL
            // for ProjectId, which the table refuses.
            var statement = "IF EXISTS (SELECT 1 FROM Projects, ProjectsInofficialUpdateFiles WHERE ProjectsInofficialUpdateFiles.InofficialUpdateFileId=@InofficialUpdateFileId AND Projects.Id = ProjectsInofficialUpdateFiles.ProjectId AND Project_Number=@ProjectNo) " + Environment.NewLine +
                            "  SELECT 1 " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            "  INSERT INTO ProjectsInofficialUpdateFiles (Id, InofficialUpdateFileId, ProjectId) VALUES (@IdFoNewRecord, @InofficialUpdateFileId, (SELECT Id FROM Projects WHERE Project_Number=@ProjectNo))";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Returns the Projects row ids linked to the update file, read from the first column of
        /// each row. An update with no links gives an empty list.
        /// </summary>
        public List<Guid> GetProjects(Guid inofficialUpdateId)
        {
            var projectIds = new List<Guid>();

            var statement = "SELECT ProjectId FROM ProjectsInofficialUpdateFiles WHERE InofficialUpdateFileId = @InofficialUpdateFileId";
            using (var dataReader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement, new CommandParameter("@InofficialUpdateFileId", inofficialUpdateId)))
            { 
                while (dataReader.Read())
                {
                    projectIds.Add(dataReader.GetGuid(0));
                }
            }

            return projectIds;
        }

        /// <summary>
        /// Lists the update files linked to a project number by joining the file table, the link
        /// table and Projects. A number with no project, or a project with no links, gives an empty
        /// list.
        /// </summary>
        public List<DomainItems.UpdateFile> ReadAll(int projectNo)
        {
            var updateFiles = new List<DomainItems.UpdateFile>();

            var tableName = GetTableName();
            var statement = $"SELECT {tableName}.* FROM {tableName}, ProjectsInofficialUpdateFiles, Projects WHERE ProjectsInofficialUpdateFiles.InofficialUpdateFileId = {tableName}.Id AND Projects.Id = ProjectsInofficialUpdateFiles.ProjectId AND Projects.Project_Number = {projectNo}";
            using (var reader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement))
            {
                while (reader.Read())
                {
                    updateFiles.Add(GetFromDataReader(reader));
                }
            }

            return updateFiles;
        }

        /// <summary>
        /// Deletes the link between the update file and the project with this number. If no project
        /// has the number, the subquery yields NULL, the ProjectId comparison matches no row, and
        /// nothing is removed.
        /// </summary>
        public void RemoveProject(int projectNo, Guid inofficialUpdateId)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@InofficialUpdateFileId", inofficialUpdateId),
                new CommandParameter("@ProjectNo", projectNo),
            };

            var statement = "DELETE FROM ProjectsInofficialUpdateFiles WHERE ProjectsInofficialUpdateFiles.InofficialUpdateFileId=@InofficialUpdateFileId AND ProjectsInofficialUpdateFiles.ProjectId=(SELECT Id FROM Projects WHERE Project_Number=@ProjectNo)";
            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Points every statement built in UpdateFilesDao at this table.
        /// </summary>
        protected override string GetTableName() => "InofficialUpdateFiles";
    }
}
