/*
 * Stores update files, with their metadata and binary content, in the table that GetTableName
 * names. Every statement here builds its table name from GetTableName, so a subclass that
 * overrides it, as InofficialUpdateFilesDao does, reuses all these methods on its own table.
 * CreateOrUpdate writes the content column and GetContent reads it; GetFromDataReader leaves it
 * out, so ReadAll and ReadByVersion return metadata only. Versions are kept as text and parsed
 * back into System.Version on read.
 */
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class UpdateFilesDao : BaseDao<DomainItems.UpdateFile>
    {
        #region Constructor
        public UpdateFilesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        { }
        #endregion

        /// <summary>
        /// Overwrites only the comment of the row with this Id. An unknown Id matches no row and
        /// changes nothing.
        /// </summary>
        public void ChangeComment(Guid id, string comment)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", id),
                new CommandParameter("@Comment", MBConversion.StrToDBStr(comment)),
            };

            var tableName = GetTableName();
            var statement = $"UPDATE {tableName} SET Comment=@Comment WHERE Id=@Id ";

            dam.ExecuteNonQuery(statement, cmdParams);

        }
        /// <summary>
        /// Upserts by Id: an existing row has every column replaced, including the content, and
        /// otherwise a new row is inserted.
        /// </summary>
        public void CreateOrUpdate(DomainItems.UpdateFileWithContent updateFile)
        {
            var dam = new DataAccessManager(ConnectionParameter);

            var cmdParams = new List<CommandParameter>
            {
                new CommandParameter("@Id", updateFile.Id),
                new CommandParameter("@FileName", updateFile.FileName),
                new CommandParameter("@Comment", MBConversion.StrToDBStr(updateFile.Comment)),
                new CommandParameter("@UploadTimeStamp", MBConversion.DateToDBDate(updateFile.UploadTimeStamp)),
                new CommandParameter("@Uploader", MBConversion.StrToDBStr(updateFile.Uploader)),
                new CommandParameter("@Version", updateFile.UpdateVersion == null ? DBNull.Value : (object)updateFile.UpdateVersion.ToString()),
                new CommandParameter("@UpdateFileContent", updateFile.File),
            };

            var tableName = GetTableName();
            var statement = $"IF EXISTS (SELECT 1 FROM {tableName} WHERE Id=@Id) " + Environment.NewLine +
                            $"  UPDATE {tableName} SET FileName=@FileName, UploadTimeStamp=@UploadTimeStamp, Uploader=@Uploader, Comment=@Comment, Version=@Version, UpdateFileContent=@UpdateFileContent WHERE Id=@Id " + Environment.NewLine +
                            "ELSE " + Environment.NewLine +
                            $"  INSERT INTO {tableName} (Id, FileName, UploadTimeStamp, Uploader, Comment, Version, UpdateFileContent) VALUES (@Id, @FileName, @UploadTimeStamp, @Uploader, @Comment, @Version, @UpdateFileContent)";

            dam.ExecuteNonQuery(statement, cmdParams);
        }

        /// <summary>
        /// Returns the stored bytes of one file. It returns null when no row has the Id, or when
        /// the content value is not a byte array, such as DBNull.
        /// </summary>
        public byte[] GetContent(Guid id)
        {
            var statement = $"SELECT UpdateFileContent FROM {GetTableName()} WHERE Id = @Id";
            using (var reader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement, new CommandParameter("@Id", id)))
            {
                if (reader.Read())
                {
                    return reader[0] as byte[];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns every row of the table as metadata. The SELECT * also fetches the content
        /// column, which GetFromDataReader ignores.
        /// </summary>
        public List<DomainItems.UpdateFile> ReadAll()
        {
            var updateFiles = new List<DomainItems.UpdateFile>();

            var statement = "SELECT * FROM " + GetTableName();
            using (var reader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement))
            {
                while (reader.Read())
                {
                    updateFiles.Add(GetFromDataReader(reader));
                }
            }

            return updateFiles;
        }

        public DomainItems.UpdateFile ReadByVersion(string version)
        {
            var statement = "SELECT * FROM " + GetTableName() + " WHERE Version=@Version";
            using (var reader = new DataAccessManager(ConnectionParameter).ExecuteReader(statement, new CommandParameter("Version", version)))
            {
                if (reader.Read())
                {
                    return GetFromDataReader(reader);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Text that Version.TryParse rejects, such as an empty column, gives a null UpdateVersion.
        /// Parsable text, for example "1.4", is passed through MBConversion.GetFullVersion before
        /// it is set.
        /// </summary>
        protected override DomainItems.UpdateFile GetFromDataReader(IDataReader reader)
        {
            if(Version.TryParse(MBConversion.VarToStr(reader["Version"]), out Version version))
            {
                version = MBConversion.GetFullVersion(version);
            }
            else
            {
                version = null;
            }
            return new DomainItems.UpdateFile
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                FileName = MBConversion.VarToStr(reader["FileName"]),
                UpdateVersion = version,
                UploadTimeStamp = MBConversion.DBDateToDate(reader["UploadTimeStamp"]),
                Uploader = MBConversion.DBStrToStr(reader["Uploader"]),
                Comment = MBConversion.DBStrToStr(reader["Comment"])
            };
        }

        protected override string GetTableName() => "UpdateFiles";
    }
}
