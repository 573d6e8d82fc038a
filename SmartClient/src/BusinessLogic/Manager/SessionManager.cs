using System;
using System.Net;
using JetBrains.Annotations;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.Core.webaccess;
using SmartClient.DomainItems;
using SmartClient.UI;
using SYSAVIA.Shared.Basic.DomainItems.ET;
using ServerInfo = SmartClient.DomainItems.ServerInfo;

namespace SmartClient.BusinessLogic.Manager
{
    internal class SessionManager : ISessionManager
    {
        private const int SAY_HELLO_HOURS = 24;

        private readonly object locker;

        private readonly object tokenLocker;

        private string deviceToken;

        private string deviceTokenBeingSentBF;

        private string deviceTokenSentBF;

        private DateTime? lastSaidHello;

        private ServerInfo serverInfo;

        private string sessionId;

        public SessionManager()
        {
            locker = new object();
            tokenLocker = new object();
        }

        private string deviceTokenBeingSent
        {
            get
            {
                lock (tokenLocker)
                {
                    return deviceTokenBeingSentBF;
                }
            }
            set
            {
                lock (tokenLocker)
                {
                    deviceTokenBeingSentBF = value;
                }
            }
        }

        private string deviceTokenSent
        {
            get
            {
                lock (tokenLocker)
                {
                    return deviceTokenSentBF;
                }
            }
            set
            {
                lock (tokenLocker)
                {
                    deviceTokenSentBF = value;
                }
            }
        }

        private static void setDeviceToken(string deviceToken)
        {
            //Pushmapping notifications service depends on smartclient version only.
            //Check if server has the required version.
            if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(9, 5, 6, 0))
            {
                //If no push config is set, none is sent to the server and no push notifications are send.
                NotificationService notificationService = NotificationService.None;
                switch (Helper.PushService)
                {
                    case PushService.ApnsSandbox:
                        notificationService = NotificationService.ApnsSandbox;
                        break;
                    case PushService.ApnsProductive:
                        notificationService = NotificationService.ApnsProductive;
                        break;
                    case PushService.FCM:
                        notificationService = NotificationService.FCM;
                        break;
                }
                var deviceTokenInfo = new DeviceTokenInfo
                {
                    DeviceToken = deviceToken,
                    Service = notificationService,
                    ServiceSpecified = true //Needed for enum values
                };
                string json = JsonConvert.SerializeObject(deviceTokenInfo);
                Helper.FireRESTWebAccessPUT("deviceToken/" + ManagerFactory.Instance.SessionManager.SessionId, json);
            }
        }

        /// <summary>
        ///     Gets the server info.
        /// </summary>
        /// <param name="server">Server on which the session should be opened.</param>
        private ServerInfo getServerInfo(string server)
        {
            string postResult;
            try
            {
                postResult = Helper.FireRESTWebAccessGET("serverInfo", server, null, false);
                if (string.IsNullOrEmpty(postResult))
                    return null; //An older server version does not answer to the request at all.
                var serverInfo = JsonConvert.DeserializeObject<SmartClient.Core.webaccess.ServerInfo>(postResult);
                return new ServerInfo(serverInfo.Version, serverInfo.ServiceModules);
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ProtocolError)
            {
                //An older server answers with an error status. No connection, a timeout or an unreadable answer is no sign of an older server and fails the login.
                return null;
            }
        }

        /// <summary>
        ///     Opens a new session.
        /// </summary>
        /// <param name="userName">User name to use when opening the session.</param>
        /// <param name="password">Password to use when opening the session</param>
        /// <param name="server">Server on which the session should be opened or null.</param>
        /// <param name="deviceId">Unique device id.</param>
        /// <returns>New session id.</returns>
        private string openSession(string userName, string password, string server, string deviceId)
        {
            lock (locker)
            {
                serverInfo = getServerInfo(server);
            }

            if (serverInfo != null)
            {
                //Server version is at least 4.10.0.0 because the server accepted the request on the getServerInfo endpoint.
                NotificationService notificationService = NotificationService.None;
                switch (Helper.PushService)
                {
                    case PushService.ApnsSandbox:
                        notificationService = NotificationService.ApnsSandbox;
                        break;
                    case PushService.ApnsProductive:
                        notificationService = NotificationService.ApnsProductive;
                        break;
                    case PushService.FCM:
                        notificationService = NotificationService.FCM;
                        break;
                }
                var language = SettingsManager.Instance.LanguageIsoCode;
                string sContent = JsonConvert.SerializeObject(new TokenInfo
                {
                    U = userName,
                    P = password,
                    S = Helper.VarToStr(CertManager.Instance.ClientSerialNumber),
                    D = Helper.GetMD5Hash(Helper.VarToStr(deviceId)),
                    C = Helper.VarToStr(CertManager.Instance.CertSerialNumber),
                    T = ManagerFactory.Instance.SessionManager.RegisteredDeviceToken,
                    N = notificationService,
                    NSpecified = true, //Needed for enum values
                    L = language,
                    V = Helper.GetAppVersion(),
                    Pl = MainController.Instance.PlattformManager.GetOSVersion()
                });
                string postResult = Helper.FireRESTWebAccessPUT("getToken", sContent, server);
                if (string.IsNullOrEmpty(postResult))
                    return null;
                return JsonConvert.DeserializeObject<string>(postResult);
            }
            else
            {
                string postResult = Helper.FireRESTWebAccessGET("getToken/" + Uri.EscapeDataString(Helper.VarToStr(userName)) + "/" + Uri.EscapeDataString(Helper.VarToStr(password)), server, null, true);

                if (string.IsNullOrEmpty(postResult))
                    return null;

                return JsonConvert.DeserializeObject<string>(postResult);
            }
        }

        /// <summary>
        ///     Closes the current session.
        /// </summary>
        public void CloseSession()
        {
            lock (locker)
            {
                if (sessionId == null)
                    return;

                try
                {
                    CloseSession(sessionId, Helper.Server);
                }
                catch
                {
                }

                sessionId = null;
            }
        }

        /// <summary>
        ///     Closes a session for a specif server.
        /// </summary>
        /// <param name="sessionIdToClose">Session id.</param>
        /// <param name="server">Server on which the session should be closed.</param>
        public void CloseSession(string sessionIdToClose, string server)
        {
            Helper.FireRESTWebAccessDELETE("returnToken/" + sessionIdToClose, null, server, null, false, true);
        }

        /// <summary>
        /// Hash value of device id.
        /// </summary>
        public string DeviceIdHash => Helper.GetMD5Hash(Helper.VarToStr(MainController.Instance.PlattformManager.GetDeviceId()));

        /// <summary>
        /// Disconnects the device from any services assigned by PushTokenService. Only to be called from Android due to legal issues.
        /// </summary>
        public void DisconnectDevice()
        {
            if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(15, 5, 2, 8))
            {
                Helper.FireRESTWebAccessDELETE("disconnectDevice", JsonConvert.SerializeObject(DeviceIdHash), null, null, true, false);
            }
        }

        /// <summary>
        ///     Opens a new session.
        /// </summary>
        /// <param name="userName">User name to use when opening the session.</param>
        /// <param name="password">Password to use when opening the session</param>
        /// <param name="server">Server on which the session should be opened.</param>
        /// <param name="deviceId">Unique device id.</param>
        /// <returns>New session id.</returns>
        public string OpenSession(string userName, string password, string server, string deviceId)
        {
            //open session is on cust server
            string sessionIdResult = openSession(userName, password, server, deviceId);
            //set lanuage items coming from server
            LanguageProvider.Instance.SetCustomerLanguageItems(server);
            return sessionIdResult;
        }

        /// <summary>
        /// Device token needed for FCM/APNS push notifications.
        /// Can be null and might change between customers or sessions.
        /// </summary>
        [CanBeNull]
        public string RegisteredDeviceToken
        {
            get
            {
                lock (tokenLocker)
                {
                    return deviceToken;
                }
            }
            set
            {
                lock (tokenLocker)
                {
                    deviceToken = value;
                }
            }
        }

        /// <summary>
        /// Rests the deviceTokenSent field so SetDeviceToken() can be used to send it again without check. (e.g. after reopening a session)
        /// </summary>
        public void ResetSentDeviceToken()
        {
            deviceTokenSent = null;
        }

        /// <summary>
        /// Checks if the server has at least the <paramref name="minimumMajor"/>.<paramref name="minimumMinor"/>.<paramref name="minimumBuild"/>.<paramref name="minimumRevision"/> version.
        /// </summary>
        /// <param name="minimumMajor">Minimum server major version</param>
        /// <param name="minimumMinor">Minimum server minor version</param>
        /// <param name="minimumBuild">Minimum server build version</param>
        /// <param name="minimumRevision">Minimum server revision version</param>
        /// <returns><c>true</c> if the server version is at least <paramref name="minimumMajor" />.<paramref name="minimumMinor" />.<paramref name="minimumBuild" />.<paramref name="minimumRevision" />.</returns>
        public bool ServerHasMinimumVersion(int minimumMajor, int minimumMinor, int minimumBuild = 0 , int minimumRevision = 0)
        {
            lock (locker)
            {
                bool check = false;
                if (serverInfo!=null)
                {
                    check = new Version(serverInfo.Version) >= new Version(minimumMajor, minimumMinor, minimumBuild, minimumRevision);
                }
                return check;
            }
        }

        /// <summary>
        /// Checks if the server can deliver service with the ServiceModuleId <paramref name="moduleId"/>.
        /// </summary>
        /// <param name="moduleId">ServiceModuleId of the service</param>
        /// <returns>true if the server has the service module, false otherwise.</returns>
        public bool ServerHasServiceModule(ModuleIds moduleId)
        {
            lock (locker)
            {
                return serverInfo != null && serverInfo.ServiceModules != null && serverInfo.ServiceModules.Contains(moduleId);
            }
        }


        /// <summary>
        /// Servers version and available services.
        /// </summary>
        public ServerInfo ServerInfo
        {
            get
            {
                return serverInfo;
            }
        }

        public string SessionId
        {
            get
            {
                lock (locker)
                {
                    if (sessionId == null)
                    {
                        sessionId = openSession(Helper.UserName, Helper.Password, Helper.Server, Helper.DeviceId);
                    }

                    return sessionId;
                }
            }
        }

        /// <summary>
        /// Sends smartclient version and oss to the manufacturer.
        /// </summary>
        public void SayHelloToET()
        {
            try
            {
                if(!string.IsNullOrWhiteSpace(CertManager.Instance.CertSerialNumber))
                {
                    if(!lastSaidHello.HasValue || lastSaidHello.Value.AddHours(SAY_HELLO_HOURS) < DateTime.UtcNow)
                    {
                        string sContent = JsonConvert.SerializeObject(new SmartClientInfo(CertManager.Instance.CertSerialNumber, Helper.GetAppVersion(), MainController.Instance.PlattformManager.GetOSVersion()));
                        Helper.FireRESTWebAccessPUT("https://et.vendor.example/api/smartclientinfo", sContent);
                        lastSaidHello = DateTime.UtcNow;
                    }
                }
            }
            catch (Exception ex)
            {
                SettingsManager.Instance.LogNow(LogEntryType.Error, "Failed to say hello.", ex);
                lastSaidHello = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Sends the device token and notification service to the server.
        /// </summary>
        public void SetDeviceToken()
        {
            if (SuspendSetDeviceToken)
                return;
            try
            {
                string deviceTokenToBeSent = RegisteredDeviceToken;
                //Check if suitable for sending.
                if (!string.IsNullOrEmpty(deviceTokenToBeSent))
                {
                    //Check if sent before.
                    if (string.IsNullOrEmpty(deviceTokenSent) || (deviceTokenToBeSent) != deviceTokenSent)
                    {
                        //Check if it's currently being sent.
                        if (string.IsNullOrEmpty(deviceTokenBeingSent) || deviceTokenToBeSent != deviceTokenBeingSent)
                        {
                            //send token.
                            deviceTokenBeingSent = deviceTokenToBeSent;
                            setDeviceToken(deviceTokenToBeSent);
                            deviceTokenSent = deviceTokenToBeSent;
                            deviceTokenBeingSent = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                deviceTokenBeingSent = null;
                SettingsManager.Instance.LogNow(LogEntryType.Error, "Failed to set device token.", ex);
            }
        }

        /// <summary>
        /// If true SetDeviceToken won't do anything. Used to bypass acknowledge device request at FingerprintManager.
        /// </summary>
        public bool SuspendSetDeviceToken { get; set; }
    }
}
