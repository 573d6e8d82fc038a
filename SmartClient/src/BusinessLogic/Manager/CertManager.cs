/*
 * Holds the application's client certificate in one shared instance, loaded from a PKCS#12 file in
 * the user's Documents folder. SetClientCertificate can first download that file, by id from a
 * REST service or from a share link, then opens it with the password from Helper and stores it.
 * Storing it through the ClientCertificate setter also fills in the OU, O and serial-number
 * properties. RemoveClientCertificate deletes the file and clears the certificate together with
 * those derived values.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;

namespace SmartClient.BusinessLogic.Manager {
    [UsedImplicitly]
    public class CertManager : ISingleton, ICertManager {
        /// <summary>
        /// Backing field, written only through the ClientCertificate setter so the derived
        /// properties always match it.
        /// </summary>
        private X509Certificate2 clientCertificate;

        /// <summary>
        /// The shared instance comes from Singleton&lt;CertManager&gt;.GetInstance, with a factory
        /// that calls the private constructor.
        /// </summary>
        public static CertManager Instance => Singleton<CertManager>.GetInstance(() => new CertManager());

        public string CertSerialNumber {
            get;
            private set;
        }

        public X509Certificate2 ClientCertificate {
            get => clientCertificate;
            // A null value clears all three derived properties. Otherwise they are read from the
            // certificate before the field is assigned.
            private set {
                if (value == null) {
                    ClientSerialNumber = null;
                    ClientCustomerName = null;
                    CertSerialNumber = null;
                }
                else {
                    ClientSerialNumber = getAttributeFromSubject(value, "OU");
                    ClientCustomerName = getAttributeFromSubject(value, "O");
                    CertSerialNumber = value.SerialNumber;
                }

                clientCertificate = value;
            }
        }

        public string ClientSerialNumber {
            get;
            private set;
        }

        private CertManager() {
        }

        private static void downloadCertFile(string certLink, string certFileName) {
            // An 11-character link is passed as a download id to the REST service. Any other value
            // is handled as a share link.
            if (certLink.Length == 11) {
                downloadCertFileFromET(certLink, certFileName);
            }
            else {
                // A value without "/" is taken as a bare share token and put after the fixed share
                // URL prefix.
                string linkName = certLink.Contains("/") ? certLink : $"https://cloud.example/index.php/s/{certLink}";

                // "/download" is added after trimming unless the link already ends with it. For
                // example, token "abc" becomes ".../s/abc/download".
                if(!linkName.Trim().EndsWith("/download", StringComparison.InvariantCulture)) {
                    linkName = linkName.Trim() + "/download";
                }

                downloadCertFileFromCloud(linkName, certFileName);
            }
        }

        private static void downloadCertFileFromCloud(string linkName, string certFileName) {
            var url = new Uri(linkName);
            using(var client = new WebClient()) {
                client.DownloadFile(url, certFileName);
            }
        }

        private static void downloadCertFileFromET(string downloadId, string certFileName) {
            // The id is sent as a JSON string in a PUT request, and a null response is an error.
            // Otherwise the JSON response is read as a byte array, which Json.NET takes from a
            // base64 string, and written over any existing file.
            var input = JsonConvert.SerializeObject(downloadId);
            var output = Helper.FireRESTWebAccessPUT("https://et.example/api/cert", input);

            if(output == null) {
                throw new Exception($"Nothing found for id '{downloadId}'.");
            }

            var certFile = JsonConvert.DeserializeObject<byte[]>(output);
            File.WriteAllBytes(certFileName, certFile);
        }

        /// <summary>
        /// Splits the subject on commas and takes the first part that starts with the attribute
        /// name and "=" once trimmed. For example, "CN=x, OU=123, O=Firm" gives "123" for "OU" and
        /// "Firm" for "O". A missing attribute or an empty subject gives null.
        /// </summary>
        private string getAttributeFromSubject(X509Certificate2 cert, string attributeName) {
            var subject = cert.Subject;
            string result = null;

            if(!string.IsNullOrWhiteSpace(subject)) {
                var items = subject.Split(',').ToList();

                var item = items.FirstOrDefault(p => p.Trim().StartsWith(attributeName + "="));

                if(!string.IsNullOrWhiteSpace(item)) {
                    result = item.Trim().Replace(attributeName + "=", "").Replace(",", "").Trim();
                }
            }

            return result;
        }

        /// <summary>
        /// With a blank link, no download happens and whatever file is already there gets opened.
        /// Both a failed download and a failed open are rethrown with only the inner message kept.
        /// </summary>
        private X509Certificate2 getClientCertificate(string certLink) {
            var certFileName = getImportedClientCertificateFileName();

            if(!string.IsNullOrWhiteSpace(certLink)) {
                try {
                    downloadCertFile(certLink, certFileName);
                }
                catch(Exception exc) {
                    throw new Exception("Download of cert-file failed. Err: " + exc.Message);
                }
            }

            try {
                if(!File.Exists(certFileName)) {
                    throw new Exception("Cert-file is missing.");
                }

                // MachineKeySet puts the private key in the machine key store instead of the user
                // profile.
                return new X509Certificate2(certFileName, Helper.CertPass, X509KeyStorageFlags.MachineKeySet);
            }
            catch(Exception exc) {
                throw new Exception("Failed to open cert-file. Err: " + exc.Message);
            }
        }

        /// <summary>
        /// The same fixed path is used for downloading, opening, checking for and deleting the
        /// file.
        /// </summary>
        private string getImportedClientCertificateFileName() => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "cert.p12");

        public string ClientCustomerName {
            get;
            private set;
        }

        public bool ImportedClientCertificateExists => File.Exists(getImportedClientCertificateFileName());

        public void RemoveClientCertificate() {
            var fileName = getImportedClientCertificateFileName();

            if(File.Exists(fileName)) {
                File.Delete(fileName);
            }

            ClientCertificate = null;
        }

        public void SetClientCertificate(string certLink) {
            ClientCertificate = getClientCertificate(certLink);
        }
    }
}
