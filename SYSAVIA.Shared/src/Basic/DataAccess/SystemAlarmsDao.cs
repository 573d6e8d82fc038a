/*
 * Keeps one alarm list per project in SystemAlarms, stored as JSON in the Alarms column. Writing
 * uses the project id as the row Id, so each call for the same project overwrites the earlier list
 * instead of adding a row. Reading by project id returns that single row, or null.
 */
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class SystemAlarmsDao : BaseDao<DomainItems.SystemAlarms>
    {
        #region Constructor
        public SystemAlarmsDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        {
        }
        #endregion

        #region Methods

        public void CreateOrUpdate(Guid projectId, DomainItems.SystemAlarmsIn alarms)
        {
            var dam = new DataAccessManager(ConnectionParameter);
            // The project id fills both @Id and @ProjectId. For example, two calls for project P
            // both land on the row with Id P, and the second call replaces the first list.
            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", projectId),
                new CommandParameter("@ProjectId", projectId),
                new CommandParameter("@Alarms", JsonConvert.SerializeObject(alarms.Alarms)),
            };

            var statement = "IF EXISTS (SELECT 1 FROM SystemAlarms WHERE Id=@Id) " + Environment.NewLine +
                            "  UPDATE SystemAlarms SET ProjectId=@ProjectId, Alarms=@Alarms WHERE Id=@Id " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            "  INSERT INTO SystemAlarms (Id, ProjectId, Alarms) VALUES (@Id, @ProjectId, @Alarms)";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Returns null when no alarms have been written for the project.
        /// </summary>
        public DomainItems.SystemAlarms ReadByProjectId(Guid projectId)
        {
            var statement = "SELECT * FROM SystemAlarms WHERE ProjectId = @ProjectId";
            using (var dataReader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement, new CommandParameter("@ProjectId", projectId)))
            {
                if (dataReader.Read())
                {
                    return GetFromDataReader(dataReader);
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Only Id and Alarms are read. For rows written by CreateOrUpdate, Id equals the project
        /// id.
        /// </summary>
        protected override DomainItems.SystemAlarms GetFromDataReader(IDataReader reader)
        {
            return new DomainItems.SystemAlarms
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                Alarms = JsonConvert.DeserializeObject<List<DomainItems.Alarm>>(MBConversion.VarToStr(reader["Alarms"]))
            };
        }

        protected override string GetTableName() => "SystemAlarms";
    }
}
