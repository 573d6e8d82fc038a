using SYSAVIA.Shared.LogBook.DomainItems;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Which fields and document functions of a log book entry the user may change; the flags of
    /// the library's item, set in one go.
    /// </summary>
    public class LogBookEntyEnabledStates : LogBookEntyEnabledStatesItem
    {
        #region Public Constructors

        public LogBookEntyEnabledStates(bool addDocumentEnabled, bool deleteDocumentEnabled, bool editDocumentEnabled, bool editDocumentPropertiesEnabled,
            bool priorityEnabled, bool shortTextEnabled, bool stateEnabled, bool textEnabled, bool typeEnabled)
        {
            AddDocumentEnabled = addDocumentEnabled;
            DeleteDocumentEnabled = deleteDocumentEnabled;
            EditDocumentEnabled = editDocumentEnabled;
            EditDocumentPropertiesEnabled = editDocumentPropertiesEnabled;
            PriorityEnabled = priorityEnabled;
            ShortTextEnabled = shortTextEnabled;
            StateEnabled = stateEnabled;
            TextEnabled = textEnabled;
            TypeEnabled = typeEnabled;
        }

        #endregion
    }
}
