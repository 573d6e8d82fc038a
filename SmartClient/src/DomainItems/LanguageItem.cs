/*
 * Pairs a Guid key with a default text; both are set only by the constructor and cannot change
 * afterwards.
 */
using System;

namespace SmartClient.DomainItems
{
    public class LanguageItem
    {
        #region public properties

        public Guid Id { get; private set; }

        public string DefaultText { get; private set; }

        #endregion public properties

        #region public constructors

        public LanguageItem(Guid id, string defaultText)
        {
            Id = id;
            DefaultText = defaultText;
        }

        #endregion public constructors
    }
}
