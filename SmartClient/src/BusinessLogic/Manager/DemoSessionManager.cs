/*
 * Simulates a server session for demo mode: a session is just a random Guid held in memory, which
 * OpenSession creates and the CloseSession overloads clear. Server queries give fixed answers, so
 * every version and module check passes, and the device-token methods do nothing. The members that
 * read or change the session first call ManagerFactory.Instance.EnsureIsDemo.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using SmartClient.UI;
using System;
using System.Collections.Generic;

namespace SmartClient.BusinessLogic.Manager
{
    class DemoSessionManager : ISessionManager
    {
        /// <summary>
        /// Null means no open session; SessionId then yields an empty string.
        /// </summary>
        Guid? sessionId;

        /// <summary>
        /// Starts with no session; going through CloseSession also runs the EnsureIsDemo check
        /// during construction.
        /// </summary>
        public DemoSessionManager()
        {
            this.CloseSession();
        }

        public void CloseSession()
        {
            ManagerFactory.Instance.EnsureIsDemo();

            this.sessionId = null;
        }

        /// <summary>
        /// Closes only when a session is open and its Guid text equals the given id, ignoring case;
        /// any other id, or no open session, leaves the state unchanged. The server argument is not
        /// used.
        /// </summary>
        public void CloseSession(string sessionIdToClose, string server)
        {
            ManagerFactory.Instance.EnsureIsDemo();

            if (this.sessionId.HasValue)
            {
                if (this.sessionId.Value.ToString().Equals(sessionIdToClose, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.CloseSession();
                }
            }
        }

        public void DisconnectDevice()
        {
        }

        public string OpenSession(string userName, string password, string server, string deviceId)
        {
            ManagerFactory.Instance.EnsureIsDemo();

            // Each call makes a fresh Guid and simply overwrites any session that is still open.
            this.sessionId = Guid.NewGuid();
            // As on a server: the demo's customer texts (none) replace those of an earlier login.
            LanguageProvider.Instance.SetCustomerLanguageItems(server);

            return this.SessionId;
        }

        /// <summary>
        /// Recomputed on every read from the platform's device id.
        /// </summary>
        public string DeviceIdHash => UI.MainController.Instance.PlattformManager.GetDeviceId().VarToStr().GetMD5Hash();

        public string RegisteredDeviceToken { get; set; }

        public void ResetSentDeviceToken() { }

        public void SayHelloToET() { }

        public bool ServerHasMinimumVersion(int minimumMajor, int minimumMinor, int minimumBuild = 0, int minimumRevision = 0)
        {
            return true;
        }

        public bool ServerHasServiceModule(ModuleIds moduleId) => true;

        /// <summary>
        /// A new ServerInfo is built on each read.
        /// </summary>
        public ServerInfo ServerInfo => new ServerInfo("6.5.0.0", new List<ModuleIds> { ModuleIds.PlannedDryings });

        public string SessionId
        {
            get
            {
                ManagerFactory.Instance.EnsureIsDemo();

                if (this.sessionId.HasValue == false)
                {
                    return string.Empty;
                }
                return this.sessionId.Value.ToString();
            }
        }

        public void SetDeviceToken() { }

        public bool SuspendSetDeviceToken { get; set; }
    }
}
