/*
 * Keeps an in-memory demo log book: fixed lists of priorities, types and per-type states, plus
 * open entries per kiln that are seeded for each kiln the kiln manager reports at construction.
 * AddOrUpdateOpenLogBookEntry rewrites an entry in a kiln's list, forwards document content to the
 * demo documents manager, drops the entry once its state is an end state, and then sets the kiln
 * status flag for open entries. The getters hand out the stored lists themselves. The three lookup
 * getters rename their items through the language provider only when the language setting differs
 * from the one they last applied.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SmartClient.BusinessLogic.Manager
{
    class DemoLogBookManger : ILogBookManager
    {
        /// <summary>
        /// One list per kiln id; the lists are created in the constructor, then changed in place by
        /// AddOrUpdateOpenLogBookEntry, and GetOpenLogBookEntries returns them directly.
        /// </summary>
        readonly ConcurrentDictionary<Guid, List<LogBookEntryOut>> openEntriesByKilnId;
        readonly List<LogBookPriority> priorities;
        readonly List<LogBookType> types;
        readonly List<LogBookTypeState> typeStates;

        /// <summary>
        /// The language ISO code last applied to the matching list's names; each is null until its
        /// getter first runs, so the first call always renames.
        /// </summary>
        string prioritiesLangIsoCode;
        string typesLangIsoCode;
        string typeStatesLangIsoCode;

        public DemoLogBookManger()
        {
            var lowLanguageItem = new LanguageItem(new Guid("6A67EE51-3623-446F-9591-A60A4F8DDB56"), "niedrig");
            var normalLanguageItem = new LanguageItem(new Guid("2F7E7DE0-1EFD-4240-9B59-56674039482E"), "normal");
            var highLanguageItem = new LanguageItem(new Guid("B29D0E88-CBB7-4FA8-85E5-BB3F3C4D0EAC"), "hoch");

            // Each priority carries a language item id so GetPriorities can swap its name for the
            // current language; AddOrUpdateOpenLogBookEntry uses Single, so each
            // EnumLogBookPriority value must appear exactly once here.
            this.priorities = new List<LogBookPriority>
            {
                new LogBookPriority(EnumLogBookPriority.Low, "niedrig", lowLanguageItem.Id),
                new LogBookPriority(EnumLogBookPriority.Normal, "normal", normalLanguageItem.Id),
                new LogBookPriority(EnumLogBookPriority.High, "hoch", highLanguageItem.Id)
            };

            var taskLanguageItem = new LanguageItem(new Guid("a4e6a709-3688-435d-bb13-5a060d29f368"), "Aufgabe");
            var infoLanguageItem = new LanguageItem(new Guid("3f343a2f-4e8a-4086-980e-4b3f0c1962fa"), "Information");
            var taskTypeId = new Guid("4065f5cc-20c7-42b1-a0c5-6500e36f44f1");
            var infoTypeId = new Guid("f30592c8-2119-4d90-978a-fc79faa45344");

            // AddOrUpdateOpenLogBookEntry looks up the incoming TypeId with Single, so each type
            // id must appear exactly once.
            this.types = new List<LogBookType>
            {
                new LogBookType(taskTypeId, taskLanguageItem.DefaultText, taskLanguageItem.Id),
                new LogBookType(infoTypeId, infoLanguageItem.DefaultText, infoLanguageItem.Id)
            };

            var newLanguageItem = new LanguageItem(new Guid("f061f934-390b-437f-b67a-9a0a261b67b6"), "neu");
            var inProgressLanguageItem = new LanguageItem(new Guid("b0cf6ad4-6a53-4480-83f6-bc5bc222c4fc"), "in Bearbeitung");
            var doneLanguageItem = new LanguageItem(new Guid("4f591fbd-7400-4b13-9643-afc9b91a10a4"), "erledigt");
            var newTypeStateId = new Guid("122564f2-bf0b-4274-a2ca-5a8d2c603a7a");
            var inProgressTypeStateId = new Guid("da977456-db49-4c80-bc10-2a6e516703ec");
            var doneTypeStateId = new Guid("b7464eb5-83f7-429d-a034-175c3337bef4");

            // States of the task type, ordered by the third argument; the info type's states are
            // appended below, so the states of all types share one list searched by id.
            this.typeStates = new List<LogBookTypeState>
            {
                new LogBookTypeState(newTypeStateId, taskTypeId, 0, false, false, newLanguageItem.Id, newLanguageItem.DefaultText),
                new LogBookTypeState(inProgressTypeStateId, taskTypeId, 1, false, false, inProgressLanguageItem.Id, inProgressLanguageItem.DefaultText),
                new LogBookTypeState(doneTypeStateId, taskTypeId, 2, false, true, doneLanguageItem.Id, doneLanguageItem.DefaultText)
            };

            var newInfoLanguageItem = new LanguageItem(new Guid("2166bbf6-257b-4a0a-90c5-f9a48a7c5c65"), "neu");
            var readLanguageItem = new LanguageItem(new Guid("66341d85-532d-4d3f-bf3b-a330830cfaaf"), "gelesen");
            var newInfoTypeStateId = new Guid("22f7e495-b346-417d-a647-400b73477b31");
            var readTypeStateId = new Guid("eba005be-d06d-4758-8556-557c4e371d38");

            this.typeStates.Add(new LogBookTypeState(newInfoTypeStateId, infoTypeId, 0, false, false, newInfoLanguageItem.Id, newInfoLanguageItem.DefaultText));
            this.typeStates.Add(new LogBookTypeState(readTypeStateId, infoTypeId, 1, false, true, readLanguageItem.Id, readLanguageItem.DefaultText));


            // Every kiln gets its own list with two seeded entries; the entry ids repeat across
            // kilns, so an entry id is unique only within one kiln's list. TryAdd keeps the first
            // list if a kiln id occurs twice.
            this.openEntriesByKilnId = new ConcurrentDictionary<Guid, List<LogBookEntryOut>>();
            ManagerFactory.Instance.KilnManager.GetKilns().ForEach(kiln =>
            {
                var openEntries = new List<LogBookEntryOut>
                {
                    new LogBookEntryOut
                    {
                        Id = new Guid("af49ab67-b841-4446-97b1-824e4d1dd365"),
                        ChangedByUser = "sc",
                        ChangedDate = DateTime.Now.AddDays(-1),
                        Number = 1,
                        Priority = new LogBookPriority(EnumLogBookPriority.Normal, Helper.GetLangText(normalLanguageItem), normalLanguageItem.Id),
                        PriorityColor = 2113928960,
                        ShortText = "Demo 1",
                        Text = "Demo" + Environment.NewLine + "1",
                        Type = new LogBookType(taskTypeId, Helper.GetLangText(taskLanguageItem), taskLanguageItem.Id),
                        State = new LogBookState(inProgressTypeStateId, Helper.GetLangText(inProgressLanguageItem), inProgressLanguageItem.Id)
                    },
                    new LogBookEntryOut
                    {
                        Id = new Guid("a9fa6914-2f2a-41de-88e3-de5723f1d156"),
                        ChangedByUser = "sc",
                        ChangedDate = DateTime.Now.AddDays(-3),
                        Number = 2,
                        Priority = new LogBookPriority(EnumLogBookPriority.High, Helper.GetLangText(highLanguageItem), highLanguageItem.Id),
                        PriorityColor = -39322,
                        ShortText = "Demo 2",
                        Text = "Demo" + Environment.NewLine + "2",
                        Type = new LogBookType(infoTypeId, Helper.GetLangText(infoLanguageItem), infoLanguageItem.Id),
                        State = new LogBookState(newInfoTypeStateId, Helper.GetLangText(newInfoLanguageItem), newInfoLanguageItem.Id)
                    }
                };
                openEntriesByKilnId.TryAdd(kiln.Id, openEntries);
            });
        }

        /// <summary>
        /// Inserts the entry, or replaces the one with the same id, in the kiln's open list. The
        /// old entry is removed before the new one is built, and the replacement is only added back
        /// when the target state is not an end state, so setting an end state takes the entry out
        /// of the open list. An unknown kiln id throws before any change is made.
        /// </summary>
        public void AddOrUpdateOpenLogBookEntry(Guid kilnId, LogBookEntryIn entry)
        {
            if (openEntriesByKilnId.TryGetValue(kilnId, out List<LogBookEntryOut> entries))
            {
                // The entry takes the color of the first open entry with the same priority, which
                // can be the entry being replaced, since this lookup runs before the removal; with
                // no match it stays 0. Example: saving a High entry in a freshly seeded kiln
                // copies the color of the seeded "Demo 2" entry.
                var priorityColor = 0;
                if (entries.Any())
                {
                    var samePriorityEntry = entries.FirstOrDefault(e => e.Priority.Priority == entry.Priority);
                    if (samePriorityEntry != null)
                    {
                        priorityColor = samePriorityEntry.PriorityColor;
                    }
                }

                var existingEntry = entries.FirstOrDefault(bookEntry => bookEntry.Id.Equals(entry.Id));

                // An existing entry keeps its number; a new one gets the highest number plus one,
                // or 1 in an empty list. Example: with seeded entries 1 and 2, a new entry becomes
                // 3; after all open entries are closed, the next new one is 1 again.
                int entryNumber;
                if (existingEntry != null)
                {
                    entries.RemoveAll(bookEntry => bookEntry.Id.Equals(entry.Id));
                    entryNumber = existingEntry.Number;
                }
                else
                {
                    if (entries.Any())
                    {
                        entryNumber = entries.Max(e => e.Number) + 1;
                    }
                    else
                    {
                        entryNumber = 1;
                    }
                }

                // Single throws when no state, or more than one, has the incoming StateId; the
                // priority and type lookups below follow the same rule.
                var typeState = typeStates.Single(s => s.ID.Equals(entry.StateId));
                if (!typeState.IsEndState)
                {
                    // The output state copies the state's current Name, which reflects whatever
                    // language GetTypeStates last applied.
                    var state = new LogBookState(typeState.ID, typeState.Name, typeState.LanguageId);

                    var logBookEntry = new LogBookEntryOut
                    {
                        Id = entry.Id,
                        ChangedByUser = "Demo",
                        ChangedDate = DateTime.Now,
                        Number = entryNumber,
                        Priority = priorities.Single(p => p.Priority == entry.Priority),
                        PriorityColor = priorityColor,
                        ShortText = entry.ShortText,
                        State = state,
                        Type = types.Single(t => t.ID.Equals(entry.TypeId)),
                        Text = entry.Text
                    };

                    // The cast requires the factory's document manager to be a
                    // DemoDocumentsManager, otherwise it throws InvalidCastException. Content is
                    // stored or removed there, while the entry keeps only the document
                    // descriptions.
                    var documentsManager = (DemoDocumentsManager)ManagerFactory.Instance.DocumentManager;
                    entry.NewOrChangedDocuments?.ForEach(newOrChangedDocument =>
                    {
                        documentsManager.SetDocumentContent(newOrChangedDocument.Id, newOrChangedDocument.Content);
                    });
                    entry.DeletedDocumentIds?.ForEach(deletedId =>
                    {
                        documentsManager.RemoveDocumentContent(deletedId);
                    });

                    // A new entry gets descriptions only for the documents sent with it; Documents
                    // stays unset when none are sent.
                    if (existingEntry == null)
                    {
                        if (entry.NewOrChangedDocuments != null)
                        {
                            logBookEntry.Documents = entry.NewOrChangedDocuments.Select(d => LogBookEntryDocumentOut.FromDocumentIn(d, entry.Id))
                                .ToList();
                        }
                    }
                    else
                    {
                        // The replaced entry's document list object is reused and edited in place:
                        // deletions run first, then unknown documents are added and known ones get
                        // their name, note and original file name updated. A missing list is
                        // created only when documents are sent.
                        logBookEntry.Documents = existingEntry.Documents;
                        if (logBookEntry.Documents == null && entry.NewOrChangedDocuments != null)
                        {
                            logBookEntry.Documents = new List<LogBookEntryDocumentOut>();
                        }
                        if (logBookEntry.Documents != null)
                        {
                            if (entry.DeletedDocumentIds != null)
                            {
                                logBookEntry.Documents.RemoveAll(d => entry.DeletedDocumentIds.Contains(d.Id));
                            }
                            if (entry.NewOrChangedDocuments != null)
                            {
                                entry.NewOrChangedDocuments.ForEach(newOrChangedDoc =>
                                {
                                    var doc = logBookEntry.Documents.FirstOrDefault(d => d.Id.Equals(newOrChangedDoc.Id));
                                    if (doc == null)
                                    {
                                        logBookEntry.Documents.Add(LogBookEntryDocumentOut.FromDocumentIn(newOrChangedDoc, entry.Id));
                                    }
                                    else
                                    {
                                        doc.Name = newOrChangedDoc.Name;
                                        doc.Note = newOrChangedDoc.Note;
                                        doc.OriginalFileName = newOrChangedDoc.OriginalFileName;
                                    }
                                });
                            }
                        }
                    }

                    // Appending puts an updated entry at the end, so list order follows the last
                    // change, not Number.
                    entries.Add(logBookEntry);
                }
            }
            else
            {
                throw new Exception("KilnId not found.");
            }

            // Computed after the change, so closing the last open entry clears the kiln's status
            // flag; when no status exists for the kiln, nothing is set.
            var hasOpenLogBookEntries = openEntriesByKilnId.TryGetValue(kilnId, out List<LogBookEntryOut> openEntries) && openEntries.Any();
            var status = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);
            if (status != null)
            {
                status.HasOpenLogBookEntries = hasOpenLogBookEntries;
            }
        }

        /// <summary>
        /// Returns the same fixed flags whatever kiln id is passed.
        /// </summary>
        public LogBookEntyEnabledStates GetEnabledStatesNewLogBookEntry(Guid kilnId)
        {
            return new LogBookEntyEnabledStates(false, false, false, false, true, true, true, true, true);
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so callers see later changes and
        /// their own changes alter the manager's state; an unknown kiln gets a new empty list that
        /// is not stored.
        /// </summary>
        public List<LogBookEntryOut> GetOpenLogBookEntries(Guid kilnId)
        {
            if (openEntriesByKilnId.TryGetValue(kilnId, out List<LogBookEntryOut> entries))
            {
                return entries;
            }
            else
            {
                return new List<LogBookEntryOut>();
            }
        }

        /// <summary>
        /// Returns null when the kiln or entry is unknown. EnabledStates is overwritten on the
        /// stored object, so the change also shows through GetOpenLogBookEntries.
        /// </summary>
        public LogBookEntryOut GetOpenLogBookEntry(Guid kilnId, Guid entryId)
        {
            LogBookEntryOut logBookEntry = null;
            if (openEntriesByKilnId.TryGetValue(kilnId, out List<LogBookEntryOut> entries))
            {
                logBookEntry = entries.FirstOrDefault(e => e.Id.Equals(entryId));
                if (logBookEntry != null)
                {
                    logBookEntry.EnabledStates = new LogBookEntyEnabledStates(true, true, true, true, true, true, true, true, false);
                }
            }
            return logBookEntry;
        }

        /// <summary>
        /// Renames the priorities only when the current language setting differs from the one last
        /// applied, so repeated calls in one language do no work. Each item is renamed in place
        /// from its language id and present name, and the list itself is returned.
        /// </summary>
        public List<LogBookPriority> GetPriorities()
        {
            if (priorities != null)
            {
                if (string.IsNullOrWhiteSpace(prioritiesLangIsoCode)
                    || !prioritiesLangIsoCode.Equals(SettingsManager.Instance.LanguageIsoCode))
                {
                    priorities.ForEach(p =>
                    {
                        p.Name = LanguageProvider.Instance.GetText(new LanguageItem(p.LanguageId, p.Name));
                    });

                    prioritiesLangIsoCode = SettingsManager.Instance.LanguageIsoCode;
                }
            }

            return priorities;
        }

        /// <summary>
        /// Same language caching as GetPriorities, for the log book types;
        /// AddOrUpdateOpenLogBookEntry puts these same objects into entries, so renaming also
        /// changes their names there.
        /// </summary>
        public List<LogBookType> GetTypes()
        {
            if (types != null)
            {
                if (string.IsNullOrWhiteSpace(typesLangIsoCode)
                    || !typesLangIsoCode.Equals(SettingsManager.Instance.LanguageIsoCode))
                {
                    types.ForEach(t =>
                    {
                        t.Name = LanguageProvider.Instance.GetText(new LanguageItem(t.LanguageId, t.Name));
                    });

                    typesLangIsoCode = SettingsManager.Instance.LanguageIsoCode;
                }
            }

            return types;
        }

        /// <summary>
        /// Same caching for the states of every type; a LogBookState built from them copies the
        /// names current at that moment and is not renamed later.
        /// </summary>
        public List<LogBookTypeState> GetTypeStates()
        {
            if (typeStates != null)
            {
                if (string.IsNullOrWhiteSpace(typeStatesLangIsoCode)
                    || !typeStatesLangIsoCode.Equals(SettingsManager.Instance.LanguageIsoCode))
                {
                    typeStates.ForEach(ts =>
                    {
                        ts.Name = LanguageProvider.Instance.GetText(new LanguageItem(ts.LanguageId, ts.Name));
                    });

                    typeStatesLangIsoCode = SettingsManager.Instance.LanguageIsoCode;
                }
            }

            return typeStates;
        }
    }
}
