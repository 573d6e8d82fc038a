-- Tables that the DAOs of SYSAVIA.Shared read and write, in SQLite's dialect for the SQL Server
-- replacement in stubs/System.Data.SqlClient. Guids are stored as TEXT. The library embeds this
-- file as the resource "SYSAVIA.Shared.Schema.sql"; run it once on a new database file.
CREATE TABLE KilnAlarms (Id TEXT NOT NULL PRIMARY KEY, ProjectId TEXT, KilnId TEXT, KilnAlias TEXT, Alarms TEXT);
CREATE TABLE SystemAlarms (Id TEXT NOT NULL PRIMARY KEY, ProjectId TEXT, Alarms TEXT);
CREATE TABLE UpdateFiles (Id TEXT NOT NULL PRIMARY KEY, FileName TEXT, UploadTimeStamp DATETIME, Uploader TEXT, Comment TEXT, Version TEXT COLLATE NOCASE, UpdateFileContent BLOB);
CREATE TABLE InofficialUpdateFiles (Id TEXT NOT NULL PRIMARY KEY, FileName TEXT, UploadTimeStamp DATETIME, Uploader TEXT, Comment TEXT, Version TEXT COLLATE NOCASE, UpdateFileContent BLOB);
CREATE TABLE Projects (Id TEXT NOT NULL PRIMARY KEY, Project_Number INTEGER NOT NULL UNIQUE);
CREATE TABLE ProjectsInofficialUpdateFiles (Id TEXT NOT NULL PRIMARY KEY, InofficialUpdateFileId TEXT NOT NULL, ProjectId TEXT NOT NULL);
CREATE TABLE ButlerFiles (Id TEXT NOT NULL PRIMARY KEY, FileName TEXT);
CREATE TABLE InofficialButlerFiles (Id TEXT NOT NULL PRIMARY KEY, FileName TEXT);
CREATE TABLE ProjectsInofficialButlerFiles (Id TEXT NOT NULL PRIMARY KEY, ProjectId TEXT, InofficialButlerFileId TEXT);
CREATE TABLE SmartClientCertificates (Id TEXT NOT NULL PRIMARY KEY, FileName TEXT, CertType INTEGER, Licence_Id TEXT, Certificate BLOB, DownloadId TEXT COLLATE NOCASE);
