using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Type of log book entries (e.g. task, information) with its name in the current language.
    /// </summary>
    public class LogBookType
    {
        #region Public Properties

        public Guid ID { get; private set; }

        public Guid LanguageId { get; private set; }

        public string Name { get; set; }

        #endregion

        #region Public Constructors

        public LogBookType(Guid id, string name, Guid languageId)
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
