/*
 * Stores alarm lists per kiln in the KilnAlarms table, with each list held as JSON text in the
 * Alarms column. Of the two upserts, one finds the row by its own Id and the other by KilnId, so a
 * caller without a row id can still overwrite a kiln's alarms. Reads turn the JSON back into a
 * list of Alarm objects through GetFromDataReader. Rows can be fetched or deleted by kiln, and
 * fetched by project.
 */
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class KilnAlarmsDao : BaseDao<DomainItems.KilnAlarms>
    {
        #region Constructor
        public KilnAlarmsDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Upserts by row Id. If a row with alarms.Id exists, every other column is overwritten;
        /// otherwise a new row is inserted under that Id.
        /// </summary>
        public void CreateOrUpdate(Guid projectId, DomainItems.KilnAlarms alarms)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            // A null Alarms list is written as the JSON text null, which reading turns back into a
            // null list.
            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", alarms.Id),
                new CommandParameter("@ProjectId", projectId),
                new CommandParameter("@KilnAlias", alarms.KilnAlias),
                new CommandParameter("@KilnId", alarms.KilnId),
                new CommandParameter("@Alarms", JsonConvert.SerializeObject(alarms.Alarms)),
            };

            var statement = "IF EXISTS (SELECT 1 FROM KilnAlarms WHERE Id=@Id) " + Environment.NewLine +
                            "  UPDATE KilnAlarms SET ProjectId=@ProjectId, KilnId=@KilnId, KilnAlias=@KilnAlias, Alarms=@Alarms WHERE Id=@Id " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            "  INSERT INTO KilnAlarms (Id, ProjectId, KilnId, KilnAlias, Alarms) VALUES (@Id, @ProjectId, @KilnId, @KilnAlias, @Alarms)";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Upserts by KilnId. The fresh Guid is used only if no row for the kiln exists; an
        /// existing row keeps its Id and gets the new project, alias and alarms. If several rows
        /// share the KilnId, the UPDATE changes all of them.
        /// </summary>
        public void CreateOrUpdate(Guid projectId, DomainItems.KilnAlarmsIn alarms)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", Guid.NewGuid()),
                new CommandParameter("@ProjectId", projectId),
                new CommandParameter("@KilnAlias", alarms.KilnAlias),
                new CommandParameter("@KilnId", alarms.KilnId),
                new CommandParameter("@Alarms", JsonConvert.SerializeObject(alarms.Alarms)),
            };

            var statement = "IF EXISTS (SELECT 1 FROM KilnAlarms WHERE KilnId=@KilnId) " + Environment.NewLine +
                            "  UPDATE KilnAlarms SET ProjectId=@ProjectId, KilnAlias=@KilnAlias, Alarms=@Alarms WHERE KilnId=@KilnId " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            "  INSERT INTO KilnAlarms (Id, ProjectId, KilnId, KilnAlias, Alarms) VALUES (@Id, @ProjectId, @KilnId, @KilnAlias, @Alarms)";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Returns true when at least one row for the kiln was deleted, and false when none
        /// existed.
        /// </summary>
        public bool DeleteByKilnId(Guid kilnId)
        {
            var statement = "DELETE FROM KilnAlarms WHERE KilnId = @KilnId";
            var cmdParams = new List<CommandParameter> { new CommandParameter("@KilnId", kilnId) };

            var result = new DataAccessManager(ConnectionParameter).ExecuteNonQuery(statement, cmdParams);
            return result > 0;
        }

        /// <summary>
        /// Returns the first row the query yields for the kiln, or null when the kiln has no row.
        /// </summary>
        public DomainItems.KilnAlarms ReadByKilnId(Guid kilnId)
        {
            var statement = "SELECT * FROM KilnAlarms WHERE KilnId = @KilnId";
            using (var dataReader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement, new CommandParameter("@KilnId", kilnId)))
            {
                if (dataReader.Read())
                {
                    return GetFromDataReader(dataReader);
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every alarm row of the project. A project without rows gives an empty list.
        /// </summary>
        public List<DomainItems.KilnAlarms> ReadByProjectId(Guid projectId)
        {
            var alarms = new List<DomainItems.KilnAlarms>();

            var statement = "SELECT * FROM KilnAlarms WHERE ProjectId = @ProjectId";
            using (var dataReader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement, new CommandParameter("@ProjectId", projectId)))
            { 
                while (dataReader.Read())
                {
                    alarms.Add(GetFromDataReader(dataReader));
                }
            }

            return alarms;
        }
        #endregion

        /// <summary>
        /// Fills only Id, KilnId, KilnAlias and Alarms; the ProjectId column is not read back. For
        /// example, Alarms text of [] gives an empty list.
        /// </summary>
        protected override DomainItems.KilnAlarms GetFromDataReader(IDataReader reader)
        {
            return new DomainItems.KilnAlarms
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                KilnId = MBConversion.VarToGuid(reader["KilnId"]),
                KilnAlias = MBConversion.VarToStr(reader["KilnAlias"]),
                Alarms = JsonConvert.DeserializeObject<List<DomainItems.Alarm>>(MBConversion.VarToStr(reader["Alarms"]))
            };
        }

        protected override string GetTableName() => "KilnAlarms";
    }
}
