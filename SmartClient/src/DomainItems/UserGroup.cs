using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// User group that may start a function test.
    /// </summary>
    public class UserGroup
    {
        #region Public Properties

        public Guid Id { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
