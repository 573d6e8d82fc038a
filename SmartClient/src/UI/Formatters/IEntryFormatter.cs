using System.Collections.Generic;
namespace SmartClient.UI.Formatters
{
    /// <summary>
    /// Gives the entries a chooser offers, and turns an entry into the text shown and back.
    /// </summary>
    public interface IEntryFormatter
    {
        /// <summary>
        /// The entries offered, unformatted.
        /// </summary>
        IList<string> Entries { get; }

        /// <summary>
        /// Returns the text shown for the entry.
        /// </summary>
        string FormatEntry(string entry);

        /// <summary>
        /// Returns the entry whose shown text is given.
        /// </summary>
        string GetEntryFromFormattedEntry(string formattedEntry);
    }
}
