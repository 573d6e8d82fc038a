/*
 * Fetches a kiln's wood moisture readings from the web-access service by GET, with retry requested
 * and no server version check, and copies them into domain objects. The number of value entries
 * per kiln is cached on the first request, while the full info is fetched fresh on each call.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
	class WoodMoistureInfoManager : IWoodMoistureInfoManager
	{
		/// <summary>
		/// Per-kiln count of moisture values; entries are added once and never refreshed here, so a
		/// 0 from an empty or failed first fetch also stays.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, int> countMPsByKilnId;
		public WoodMoistureInfoManager()
		{
			countMPsByKilnId = new ConcurrentDictionary<Guid, int>();
		}
		public int GetCountMPs(Guid kilnId)
		{
			int count;
			// For example, if the first fetch for a kiln returns 8 value infos, 8 is stored and
			// later calls return it without a request.
			if (!countMPsByKilnId.TryGetValue(kilnId, out count))
			{
				// No info or no value list: the kiln has no measuring points.
				count = GetWoodMoisture(kilnId)?.ValueInfos?.Length ?? 0;
				// If two first calls race, both fetch, and TryAdd keeps whichever count was stored
				// first.
				countMPsByKilnId.TryAdd(kilnId, count);
			}
			return count;
		}
		/// <summary>
		/// Every call goes to the server; only the count is cached.
		/// </summary>
		public WoodMoistureInfo GetWoodMoisture(Guid kilnId)
		{
			return getWoodMoisture(kilnId);
		}
		private static WoodMoistureInfo fromWebAccess(Core.webaccess.WoodMoistureInfo info)
		{
			if (info != null)
				return new DomainItems.WoodMoistureInfo()
				{
					KilnId = info.KilnId,
                    ValueInfos = fromWebAccess(info.ValueInfos)
                };
			return null;
		}
        /// <summary>
        /// A null array gives null; null elements stay null in the copy.
        /// </summary>
        private static WoodMoistureValueInfo[] fromWebAccess(Core.webaccess.WoodMoistureValueInfo[] valueInfos)
        {
            if (valueInfos == null)
                return null;
            return valueInfos.Select(fromWebAccess).ToArray();
        }
        private static WoodMoistureValueInfo fromWebAccess(Core.webaccess.WoodMoistureValueInfo info)
        {
            if (info != null)
                return new DomainItems.WoodMoistureValueInfo()
                {
                    Usage = info.Usage,
                    Value = info.Value,
                    ValueSpecified = info.ValueSpecified
                };
            return null;
        }

        /// <summary>
        /// The path is woodMoisture/{session id}/{kiln id}; a blank reply gives null.
        /// </summary>
        static WoodMoistureInfo getWoodMoisture(Guid kilnId)
        {
            Core.webaccess.WoodMoistureInfo info = null;
            string jsonData = Helper.FireRESTWebAccessGET("woodMoisture/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString(), retryIfNeccessary: true);
            if (!string.IsNullOrWhiteSpace(jsonData))
                info = JsonConvert.DeserializeObject<Core.webaccess.WoodMoistureInfo>(jsonData);
            return fromWebAccess(info);
        }
    }
}
