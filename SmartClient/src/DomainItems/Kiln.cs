/*
 * A kiln with its id, name and optional block id. Private setters make it read-only after
 * construction.
 */
using System;

namespace SmartClient.DomainItems
{
    public class Kiln
    {
        #region Public Properties

        /// <summary>
        /// Null when no block id was given.
        /// </summary>
        public System.Nullable<System.Guid> BlockId { get; private set; }
        public System.Guid Id { get; private set; }
        public string Name { get; private set; }

        #endregion

        #region Public Constructors

        public Kiln(System.Guid id, System.Nullable<System.Guid> blockId, string name)
        {
            Id = id;
            BlockId = blockId;
            Name = name;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // A null or empty name falls back to object's ToString, which yields the full type
            // name.
            if (string.IsNullOrEmpty(Name))
            {
                return base.ToString();
            }
            return Name;
        }

        #endregion
    }
}
