/*
 * Keeps demo drying documents in memory, with document lists keyed by kiln id and content bytes
 * keyed by document id. SetCurrentDryingDocument adds a document or updates an existing one in the
 * kiln's list, and replaces its content. The getters read back from both dictionaries. Nothing is
 * persisted, and the maps start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager {
    internal class DemoDocumentsManager : IDocumentManager {
        private readonly Dictionary<Guid, byte[]> contentByDocumentsId;
        private readonly Dictionary<Guid, List<DryingDocumentOut>> documentsByKilnId;

        public DemoDocumentsManager() {
            this.documentsByKilnId = new Dictionary<Guid, List<DryingDocumentOut>>();
            this.contentByDocumentsId = new Dictionary<Guid, byte[]>();

            var kilnManager = new DemoKilnManager();
        }

        public void RemoveDocumentContent(Guid documentId) {
            this.contentByDocumentsId.Remove(documentId);
        }

        /// <summary>
        /// Removing the entry first means the following branch always adds, so any earlier content
        /// is replaced.
        /// </summary>
        public void SetDocumentContent(Guid documentId, byte[] content) {
            this.RemoveDocumentContent(documentId);
            if(this.contentByDocumentsId.ContainsKey(documentId)) {
                this.contentByDocumentsId[documentId] = content;
            }
            else {
                this.contentByDocumentsId.Add(documentId, content);
            }
        }

        private byte[] getDemoPictureContent() {
            return new byte[3]{1,2,3};
        }

        /// <summary>
        /// Returns the stored list itself, so callers see later changes. An unknown kiln gets a new
        /// empty list that is not stored.
        /// </summary>
        public List<DryingDocumentOut> GetCurrentDryingDocuments(Guid kilnId) {
            if(this.documentsByKilnId.TryGetValue(kilnId, out var documents)) {
                return documents;
            }

            return new List<DryingDocumentOut>();
        }

        /// <summary>
        /// Returns a copy of the bytes as a list. An unknown document id gives null.
        /// </summary>
        public List<byte> GetDocumentContent(Guid documentId) {
            if(this.contentByDocumentsId.TryGetValue(documentId, out var content)) {
                return content.ToList();
            }

            return null;
        }

        public void SetCurrentDryingDocument(Guid kilnId, DocumentIn documentIn) {
            if(!this.documentsByKilnId.ContainsKey(kilnId)) {
                this.documentsByKilnId.Add(kilnId, new List<DryingDocumentOut>());
            }

            // Documents are matched by Id within the kiln's list. A new one gets an empty
            // DryingId, and an existing one has its name, note and original file name overwritten.
            var document = this.documentsByKilnId[kilnId].FirstOrDefault(d => d.Id.Equals(documentIn.Id));
            if(document == null) {
                document = new DryingDocumentOut {
                    DryingId = Guid.Empty,
                    Id = documentIn.Id,
                    Name = documentIn.Name,
                    Note = documentIn.Note,
                    OriginalFileName = documentIn.OriginalFileName,
                };
                this.documentsByKilnId[kilnId].Add(document);
            }
            else {
                document.Name = documentIn.Name;
                document.Note = documentIn.Note;
                document.OriginalFileName = documentIn.OriginalFileName;
            }

            // Any old content is removed first so that Add does not throw on a duplicate key.
            if(this.contentByDocumentsId.ContainsKey(documentIn.Id)) {
                this.contentByDocumentsId.Remove(documentIn.Id);
            }

            this.contentByDocumentsId.Add(documentIn.Id, documentIn.Content);
        }

        /// <summary>
        /// Dictionary.Add throws if this kiln already has a document list, so this only works for a
        /// kiln that has no list yet.
        /// </summary>
        private void addDemoDocument(Kiln kiln) {
            var docId = Guid.NewGuid();
            this.documentsByKilnId.Add(kiln.Id, new List<DryingDocumentOut> { new DryingDocumentOut {
                Id = docId,
                DryingId = Guid.Empty,
                Name = "Demo",
                OriginalFileName = "Demo.jpg"
            } });
            this.contentByDocumentsId.Add(docId, this.getDemoPictureContent());
        }
    }
}
