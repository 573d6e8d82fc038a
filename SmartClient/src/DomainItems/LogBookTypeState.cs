using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// A state that entries of one log book type can take; saving an entry with an end state
    /// closes it.
    /// </summary>
    public class LogBookTypeState
    {
        #region Public Properties

        public Guid ID { get; private set; }

        public bool IsDeleted { get; private set; }

        public bool IsEndState { get; private set; }

        public Guid LanguageId { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// Position of the state within its type, from 0.
        /// </summary>
        public int Order { get; private set; }

        public Guid TypeId { get; private set; }

        #endregion

        #region Public Constructors

        public LogBookTypeState(Guid id, Guid typeId, int order, bool isDeleted, bool isEndState, Guid languageId, string name)
        {
            ID = id;
            TypeId = typeId;
            Order = order;
            IsDeleted = isDeleted;
            IsEndState = isEndState;
            LanguageId = languageId;
            Name = name;
        }

        #endregion
    }
}
