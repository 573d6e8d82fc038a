namespace SYSAVIA.Shared.LogBook.DomainItems
{
    /// <summary>
    /// Hilfsklasse für Statusliste
    /// </summary>
    public class LogBookEntyEnabledStatesItem
    {
        #region Properties

        /// <summary>
        /// Gibt an, ob die Funktion "Dokument hinzufügen" aktiv ist.
        /// </summary>
        public bool AddDocumentEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob die Funktion "Dokument löschen" aktiv ist.
        /// </summary>
        public bool DeleteDocumentEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob die Funktion "Dokument bearbeiten" aktiv ist.
        /// </summary>
        public bool EditDocumentEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob die Funktion "Dokumenteneigenschaften editieren" aktiv ist.
        /// </summary>
        public bool EditDocumentPropertiesEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob der "Priority" Eintrag aktiv ist.
        /// </summary>
        public bool PriorityEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob der "ShortText" Eintrag aktiv ist.
        /// </summary>
        public bool ShortTextEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob der "State" Eintrag aktiv ist.
        /// </summary>
        public bool StateEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob der "Text" Eintrag aktiv ist.
        /// </summary>
        public bool TextEnabled { get; set; }

        /// <summary>
        /// Gibt an, ob der "Type" Eintrag aktiv ist.
        /// </summary>
        public bool TypeEnabled { get; set; }

        #endregion
    }
}
