/*
 * Reads a kiln's trend data and trend attributes from the web-access REST service and copies the
 * results into domain objects. Each request is a JSON PUT whose path carries the session id from
 * ManagerFactory.Instance.SessionManager, and it is only sent when the server is at least version
 * 6.5; otherwise, or on a blank reply, the methods yield null. Trend attributes are fetched for
 * all trend ids in one language at a time and cached, so later calls in that language filter
 * locally.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    class TrendManager : ITrendManager
    {
        /// <summary>
        /// Cache of all trend attributes keyed by language code; it is cleared before each insert,
        /// so asking for a new language drops the previous one.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<TrendAttribute>> trendAttributesByLangCode;
        public TrendManager()
        {
            trendAttributesByLangCode = new ConcurrentDictionary<string, IList<TrendAttribute>>();
        }

        public IList<TrendValueWithDateTime> GetCurrentPlcValues(DomainItems.Kiln kiln, List<int> trendIds)
        {
            IList<Core.webaccess.TrendValueWithDateTime> currentPlcValues = null;
			if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(6, 5))
			{
				string jsonData = JsonConvert.SerializeObject(trendIds);
				// The body is the JSON array of trend ids, e.g. [3,7], and the kiln id goes in the
				// path.
				jsonData = Helper.FireRESTWebAccessPUT("currentPlcValues/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kiln.Id.ToString(), jsonData);
				// A blank reply leaves the result null, so callers get null rather than an empty
				// list.
				if (!string.IsNullOrWhiteSpace(jsonData))
					currentPlcValues = JsonConvert.DeserializeObject<List<Core.webaccess.TrendValueWithDateTime>>(jsonData);
			}
			return fromWebAccess(currentPlcValues);
        }

        public IList<TrendValueWithDateTime> GetCurrentTrendData(DomainItems.Kiln kiln, System.DateTime fromDate, List<int> trendIds)
        {
            if (kiln == null)
                return null;
            IList<Core.webaccess.TrendValueWithDateTime> trendValues = null;
			if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(6, 5))
			{
				Core.webaccess.CurrentTrendDataRequest request = new Core.webaccess.CurrentTrendDataRequest();
				request.FromDate = fromDate;
				// FromDateSpecified is set so that the serialized request carries FromDate.
				request.FromDateSpecified = true;
				request.TrendIds = trendIds.ToArray();
				// Dates are written in the \/Date(ms)\/ form rather than ISO 8601.
				var jsonSettings = new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat };
				string jsonData = JsonConvert.SerializeObject(request, jsonSettings);
				// This request gets twice the configured connection timeout.
				jsonData = Helper.FireRESTWebAccessPUT("currentTrendData/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kiln.Id.ToString(), jsonData, timeout: SettingsManager.Instance.ConnectionTimeout * 2);
				if (!string.IsNullOrWhiteSpace(jsonData))
					trendValues = JsonConvert.DeserializeObject<List<Core.webaccess.TrendValueWithDateTime>>(jsonData);
			}
			return this.fromWebAccess(trendValues);
		}

        public IList<TrendAttribute> GetTrendAttributes(List<int> trendIds, string langCode)
        {
            IList<TrendAttribute> trendAttributes;

            // On a miss, the attributes of every id from Helper.GetAllTrendIds are fetched, not
            // only the requested ones, so other id sets in the same language are then served from
            // the cache.
            if (!trendAttributesByLangCode.TryGetValue(langCode, out trendAttributes))
            {
                trendAttributes = getTrendAttributes(Helper.GetAllTrendIds(), langCode);
                // A blank answer is not cached, so the next call asks again.
                if (trendAttributes == null)
                    return new List<TrendAttribute>();
                // Clearing first keeps only the latest language, so switching back to an earlier
                // one fetches again.
                trendAttributesByLangCode.Clear();
                trendAttributesByLangCode.TryAdd(langCode, trendAttributes);
            }

            // Keeps the cached attributes whose Id is set and listed in trendIds, in cache order:
            // with cached ids 1, 2, 3 and a request for [3, 1, 7] it returns 1 then 3 and drops 7.
            // The returned objects are the cached instances themselves.
            return trendAttributes.Where(att => trendIds.Any(requiredId => att.IdSpecified && att.Id == requiredId)).ToList();
        }

        /// <summary>
        /// Copies each attribute into a new object; a null list gives null and null elements stay
        /// null.
        /// </summary>
        static IList<TrendAttribute> fromWebAccess(IList<TrendAttribute> attributes)
        {
            if (attributes != null)
                return attributes.Select(fromWebAccess).ToList();
            return null;
        }

        /// <summary>
        /// Only the fields set below are carried over into the copy.
        /// </summary>
        static TrendAttribute fromWebAccess(TrendAttribute att)
        {
            if (att != null)
                return new TrendAttribute()
                {
                    Hysteresis = att.Hysteresis,
                    HysteresisSpecified = att.HysteresisSpecified,
                    Id = att.Id,
                    IdSpecified = att.IdSpecified,
                    Name = att.Name,
                    TrendColor = att.TrendColor,
                    TrendColorSpecified = att.TrendColorSpecified,
                    ValueDivisor = att.ValueDivisor,
                    ValueDivisorSpecified = att.ValueDivisorSpecified
                };
            return null;
        }

        /// <summary>
        /// Sends the ids as a JSON array body with the language in the path; returns null for
        /// servers below 6.5 or for a blank reply.
        /// </summary>
        static IList<TrendAttribute> getTrendAttributes(List<int> trendIds, string langCode)
        {
            IList<TrendAttribute> trendAttributes = null;

			if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(6, 5))
			{
				string jsonData = JsonConvert.SerializeObject(trendIds);
				jsonData = Helper.FireRESTWebAccessPUT("trendAttributes/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + langCode, jsonData);
				if (!string.IsNullOrWhiteSpace(jsonData))
					trendAttributes = JsonConvert.DeserializeObject<List<TrendAttribute>>(jsonData);
			}
			return fromWebAccess(trendAttributes);
        }

        /// <summary>
        /// Maps web-access trend values to domain values one by one; a null list gives null.
        /// </summary>
        IList<TrendValueWithDateTime> fromWebAccess(IList<Core.webaccess.TrendValueWithDateTime> trendValues)
        {
            if (trendValues == null)
                return null;
            return trendValues.Select(this.fromWebAccess).ToList();
        }

        TrendValueWithDateTime fromWebAccess(Core.webaccess.TrendValueWithDateTime value)
        {
            if (value != null)
                return new TrendValueWithDateTime()
                {
                    ItemId = value.ItemId,
                    Value = value.Value,
                    ValueSpecified = value.ValueSpecified,
                    ItemIdSpecified = value.ItemIdSpecified,
                    TimeStamp = value.TimeStamp,
                    TimeStampSpecified = value.TimeStampSpecified
                };
            return null;
        }
	}
}
