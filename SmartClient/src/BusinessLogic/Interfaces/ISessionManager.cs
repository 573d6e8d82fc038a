/*
 * Contract for the server session: opening one with credentials, server and device id returns the
 * session id; it also closes the current or a named session and handles device token registration.
 */
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface ISessionManager
	{
		string DeviceIdHash { get; }
		string RegisteredDeviceToken { get; set; }
        ServerInfo ServerInfo { get; }
		string SessionId { get; }
		bool SuspendSetDeviceToken { get; set; }

		void CloseSession();
		void CloseSession(string sessionIdToClose, string server);
		void DisconnectDevice();
		string OpenSession(string userName, string password, string server, string deviceId);
		void ResetSentDeviceToken();
		void SayHelloToET();
		/// <summary>
		/// Unspecified parts default to 0, so ServerHasMinimumVersion(6, 5) asks for at least
		/// 6.5.0.0.
		/// </summary>
		bool ServerHasMinimumVersion(int minimumMajor, int minimumMinor, int minimumBuild = 0, int minimumRevision = 0);
		bool ServerHasServiceModule(ModuleIds moduleId);
		void SetDeviceToken();
	}
}
