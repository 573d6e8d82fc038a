/*
 * Contract for importing, checking and removing a client certificate, and reading its customer
 * name.
 */
namespace SmartClient.BusinessLogic.Interfaces
{
	public interface ICertManager
	{
		string ClientCustomerName { get; }
		bool ImportedClientCertificateExists { get; }
		void RemoveClientCertificate();
		void SetClientCertificate(string certLink);
	}
}
