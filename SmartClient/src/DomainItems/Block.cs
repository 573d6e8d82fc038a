/*
 * A block of kilns with its id and name, whose ToString shows the name when one is set.
 */
using System;
using System.Collections.Generic;

namespace SmartClient.DomainItems
{
    public class Block
    {
        #region Public Properties

        public System.Guid Id { get; set; }
        public IList<Kiln> Kilns { get; set; }
        public string Name { get; set; }

        #endregion

        #region Public Constructors

        public Block(System.Guid id, string name, IList<Kiln> kilns)
        {
            Id = id;
            Name = name;
            Kilns = kilns;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // A null or empty name falls back to object's ToString, which yields the full type
            // name, so a list still shows some text.
            if (string.IsNullOrEmpty(Name))
            {
                return base.ToString();
            }
            return Name;
        }
        #endregion
    }
}
