using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Drying phase a kiln can be continued at, with its text in the current language.
    /// </summary>
    public class Phase
    {
        #region Public Properties

        public Guid Id { get; set; }

        public string LangText { get; set; }

        #endregion
    }
}
