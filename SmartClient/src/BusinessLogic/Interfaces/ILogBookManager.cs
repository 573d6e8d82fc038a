/*
 * Contract for a kiln's open log book entries: reading all of them or one by id, adding or
 * updating one, and reading the priority, type and type state lookup lists plus the enabled states
 * for a new entry.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface ILogBookManager
    {
        List<LogBookEntryOut> GetOpenLogBookEntries(Guid kilnId);
        LogBookEntryOut GetOpenLogBookEntry(Guid kilnId, Guid entryId);
        List<LogBookPriority> GetPriorities();
        List<LogBookType> GetTypes();
        List<LogBookTypeState> GetTypeStates();
        LogBookEntyEnabledStates GetEnabledStatesNewLogBookEntry(Guid kilnId);
        void AddOrUpdateOpenLogBookEntry(Guid kilnId, LogBookEntryIn entry);
    }
}
