using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Priority of log book entries with its name in the current language.
    /// </summary>
    public class LogBookPriority
    {
        #region Public Properties

        public Guid LanguageId { get; private set; }

        public string Name { get; set; }

        public EnumLogBookPriority Priority { get; private set; }

        #endregion

        #region Public Constructors

        public LogBookPriority(EnumLogBookPriority priority, string name, Guid languageId)
        {
            Priority = priority;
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
