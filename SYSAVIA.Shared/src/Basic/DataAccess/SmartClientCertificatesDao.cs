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
            // The id goes in as a parameter and is compared as it is, so only the certificate
            // with exactly this download id is found. A null downloadId is compared as ''.
            return LoadItems("DownloadId = @DownloadId", new CommandParameter("@DownloadId", downloadId ?? string.Empty)).FirstOrDefault();
        }

        protected override DomainItems.SmartClientCertificate GetFromDataReader(IDataReader reader)
        {
            return new DomainItems.SmartClientCertificate
            {
                Id = MBConversion.VarToGuid(reader["Id"]),
                FileName = MBConversion.VarToStr(reader["FileName"]),
                CertType = (Basic.DomainItems.CertType)MBConversion.VarToInt(reader["CertType"]),
                LicenceId = MBConversion.VarToGuid(reader["Licence_Id"]),
                Certificate = reader["Certificate"] as byte[]
            };
        }
        protected override string GetTableName() => "SmartClientCertificates";
    }
}
