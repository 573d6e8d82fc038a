using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace SYSAVIA.Shared.Basic.DataAccess
{
    public class SmartClientCertificatesDao : BaseDao<DomainItems.SmartClientCertificate>
    {
        public SmartClientCertificatesDao(ConnectionParameter connectionParameter) : base(connectionParameter)
        { }

        public List<DomainItems.SmartClientCertificate> ReadAll()
        {
            return LoadItems();
        }

        public DomainItems.SmartClientCertificate ReadByDownloadId(string downloadId)
        {
            // Single quotes are doubled so the value stays one SQL literal. LIKE still treats %
            // and _ as wildcards, so the first of several matches is returned. A null downloadId
            // gives LIKE ''.
            var scClientCert = LoadItems($"DownloadId LIKE '{downloadId?.Replace("'", "''")}'").FirstOrDefault();

            return scClientCert;
        }

        protected override DomainItems.SmartClientCertificate GetFromDataReader(IDataReader reader)
        {
            var cert = new DomainItems.SmartClientCertificate
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                FileName = MBConversion.VarToStr(reader["FileName"]),
                CertType = (Basic.DomainItems.CertType)MBConversion.VarToInt(reader["CertType"]),
                LicenceId = MBConversion.VarToGuid(reader["Licence_Id"]),
                Certificate = reader["Certificate"] as byte[]
            };

            return cert;
        }
        protected override string GetTableName() => "SmartClientCertificates";
    }
}
