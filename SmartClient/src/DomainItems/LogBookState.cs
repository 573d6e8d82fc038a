using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// State of a log book entry with its name in the current language.
    /// </summary>
    public class LogBookState
    {
        #region Public Properties

        public Guid ID { get; private set; }

        public Guid LanguageId { get; private set; }

        public string Name { get; set; }

        #endregion

        #region Public Constructors

        public LogBookState(Guid id, string name, Guid languageId)
        {
            ID = id;
            Name = name;
            LanguageId = languageId;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The name, as a chooser shows it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
