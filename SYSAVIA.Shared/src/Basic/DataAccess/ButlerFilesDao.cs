/*
 * Maps rows of the ButlerFiles table to ButlerFile items by reading their Id and FileName columns.
 * The inherited Read, Delete and LoadItems build their SQL from the table name returned here.
 */
using System.Data;
using SYSAVIA.Shared.Basic.DomainItems;
using SYSAVIA.Shared.Core.DataAccess;
using static SYSAVIA.Shared.Core.BusinessLogic.MBConversion;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    /// <summary>
    /// Class provides data access methods for ButlerFiles
    /// </summary>
    public class ButlerFilesDao : BaseDao<ButlerFile>
    {
        #region Constructors and Destructors

        public ButlerFilesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        {
        }

        protected override ButlerFile GetFromDataReader(IDataReader reader)
        {
            // A NULL or unparseable Id becomes Guid.Empty, and a NULL FileName becomes an empty
            // string, so neither property is left null.
            return new ButlerFile
                   {
                       Id = VarToGuid(reader["Id"]),
                       FileName = VarToStr(reader["FileName"])
                   };
        }

        protected override string GetTableName()
        {
            return "ButlerFiles";
        }
        #endregion
    }
}
