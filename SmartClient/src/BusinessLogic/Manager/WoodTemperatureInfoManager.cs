/*
 * Fetches a kiln's wood temperature readings from the web-access service by GET, with retry
 * requested, and copies them into domain objects. Requests are only sent to servers of version 6.5
 * or later; an older server or a blank reply yields null. Nothing is cached, so each call makes a
 * request.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
	class WoodTemperatureInfoManager : IWoodTemperatureInfoManager
	{
		public WoodTemperatureInfo GetWoodTemperature(Guid kilnId)
		{
			return getWoodTemperature(kilnId);
		}

		/// <summary>
		/// The session id and kiln id form the path, as in woodTemperature/{session id}/{kiln id}.
		/// </summary>
		private static WoodTemperatureInfo getWoodTemperature(Guid kilnId)
		{
            Core.webaccess.WoodTemperatureInfo info = null;
			if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(6, 5))
			{
                string jsonData = Helper.FireRESTWebAccessGET("woodTemperature/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString(), retryIfNeccessary: true);
                if (!string.IsNullOrWhiteSpace(jsonData))
                    info = JsonConvert.DeserializeObject<Core.webaccess.WoodTemperatureInfo>(jsonData);
            }
			return fromWebAccess(info);
		}

        /// <summary>
        /// Copies the average, minimum and maximum temperatures with their Specified flags, so an
        /// unset value stays marked unset, and converts the per-point value list.
        /// </summary>
        private static WoodTemperatureInfo fromWebAccess(Core.webaccess.WoodTemperatureInfo info)
        {
            if (info != null)
                return new DomainItems.WoodTemperatureInfo()
                {
                    AvgTemperature = info.AvgTemperature,
                    AvgTemperatureSpecified = info.AvgTemperatureSpecified,
                    KilnId = info.KilnId,
                    MaxTemperature = info.MaxTemperature,
                    MaxTemperatureSpecified = info.MaxTemperatureSpecified,
                    MinTemperature = info.MinTemperature,
                    MinTemperatureSpecified = info.MinTemperatureSpecified,
                    ValueInfos = fromWebAccess(info.ValueInfos)
                };
            return null;
        }

        /// <summary>
        /// A null array gives null; null elements stay null in the copy.
        /// </summary>
        private static WoodTemperatureValueInfo[] fromWebAccess(Core.webaccess.WoodTemperatureValueInfo[] infos)
        {
            if (infos == null)
                return null;
            return infos.Select(fromWebAccess).ToArray();
        }

        /// <summary>
        /// Use and Value are copied along with their Specified flags.
        /// </summary>
        private static WoodTemperatureValueInfo fromWebAccess(Core.webaccess.WoodTemperatureValueInfo info)
        {
            if (info != null)
                return new DomainItems.WoodTemperatureValueInfo()
                {
                    Use = info.Use,
                    UseSpecified = info.UseSpecified,
                    Value = info.Value,
                    ValueSpecified = info.ValueSpecified
                };
            return null;
        }
    }
}
