/*
 * Holds one kiln's settings: its identifier, index, block name, alias and short alias. PlcConfig
 * keeps a list of these, and no code runs here.
 */
using System;

namespace SYSAVIA.Shared.Basic.DomainItems.ET
{
    public class KilnConfig
    {
        #region Public properties

        public string Alias { get; set; }

        public string BlockName { get; set; }

        public Guid Id { get; set; }

        public int KilnIndex { get; set; }

        /// <summary>
        /// Gets or sets the short alias.
        /// </summary>
        public string ShortAlias { get; set; }

        #endregion
    }
}
