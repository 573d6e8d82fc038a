/*
 * Reads and writes kiln log book data over REST, with the session id and usually the kiln id in
 * each URL. The list getters return an empty list when the body is blank, while the single-object
 * getters return null in that case, so callers must handle both. Entries are saved through
 * LogBookEntryInForSerializer, which sends the new or changed documents under the JSON name
 * UploadedDocuments instead of NewOrChangedDocuments. The type, state and priority lists depend
 * only on the session, not on a kiln.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using SYSAVIA.Shared.Core.DomainItems;


namespace SmartClient.BusinessLogic.Manager
{
    internal class LogBookManager : ILogBookManager
    {
        public List<LogBookEntryOut> GetOpenLogBookEntries(Guid kilnId)
        {
            // Returns every open entry of the kiln. GetOpenLogBookEntry adds an entry id to the
            // same path to fetch just one entry.
            var resultJson = Helper.FireRESTWebAccessGET("openLogBookEntries/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                return JsonConvert.DeserializeObject<List<LogBookEntryOut>>(resultJson).ToList();
            }

            // A blank body means no open entries, and this is returned as an empty list rather
            // than null.
            return new List<LogBookEntryOut>();
        }

        public void AddOrUpdateOpenLogBookEntry(Guid kilnId, LogBookEntryIn entry)
        {
            // The entry is copied into the serializer subclass first, so its documents are sent as
            // UploadedDocuments. A null entry is sent as the JSON body null.
            var serializedObj = JsonConvert.SerializeObject(LogBookEntryInForSerializer.FromLogBookEntryIn(entry));

            // This PUT uses the same path as the open-entries GET, with no entry id. Whether an
            // entry is added or updated is not chosen here.
            Helper.FireRESTWebAccessPUT("openLogBookEntries/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId, serializedObj);
        }

        public List<LogBookTypeState> GetTypeStates()
        {
            var resultJson = Helper.FireRESTWebAccessGET("logBookTypeStates/" + ManagerFactory.Instance.SessionManager.SessionId);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                return JsonConvert.DeserializeObject<List<LogBookTypeState>>(resultJson).ToList();
            }

            return new List<LogBookTypeState>();
        }

        public List<LogBookType> GetTypes()
        {
            var resultJson = Helper.FireRESTWebAccessGET("logBookTypes/" + ManagerFactory.Instance.SessionManager.SessionId);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                return JsonConvert.DeserializeObject<List<LogBookType>>(resultJson).ToList();
            }

            return new List<LogBookType>();
        }

        public List<LogBookPriority> GetPriorities()
        {
            var resultJson = Helper.FireRESTWebAccessGET("logBookPriorities/" + ManagerFactory.Instance.SessionManager.SessionId);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                return JsonConvert.DeserializeObject<List<LogBookPriority>>(resultJson).ToList();
            }

            return new List<LogBookPriority>();
        }

        /// <summary>
        /// Get the enabled states for a new log book entry refer to the specified kiln
        /// </summary>
        /// <param name="kilnId">The kiln the new log book entry belongs to</param>
        /// <returns>UI states of certain fields in the new log book dialog </returns>
        public LogBookEntyEnabledStates GetEnabledStatesNewLogBookEntry(Guid kilnId)
        {
            // Unlike the list getters, a blank body gives null here. The dialog that uses this
            // result must handle null.
            var resultJson = Helper.FireRESTWebAccessGET("enabledStatesNewLogBookEntry/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                return JsonConvert.DeserializeObject<LogBookEntyEnabledStates>(resultJson);
            }

            return null;
        }

        /// <summary>
        /// Gets a specific open log book entry
        /// </summary>
        /// <param name="kilnId">Id of the kiln the log book entry belongs to</param>
        /// <param name="entryId">Id of the wanted log book entry</param>
        public LogBookEntryOut GetOpenLogBookEntry(Guid kilnId, Guid entryId)
        {
            var resultJson = Helper.FireRESTWebAccessGET("openLogBookEntries/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId + "/" + entryId);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                // A blank body gives null, so a missing entry and an empty reply look the same to
                // the caller.
                return JsonConvert.DeserializeObject<LogBookEntryOut>(resultJson);
            }

            return null;
        }
    }
}
