/*
 * Lists the ToString text of each language from LanguageProvider, read once at construction.
 * Entries pass through formatting unchanged.
 */
using System.Collections.Generic;
using System.Linq;

using SmartClient.BusinessLogic;
using SmartClient.DomainItems;

namespace SmartClient.UI.Formatters
{
	public class LanguageEntryFormatter : IEntryFormatter
	{
        private readonly IList<string> entries;

		public LanguageEntryFormatter()
		{
            entries =
                LanguageProvider.Instance.GetLanguages().Select((lang) => lang.ToString())
                    .ToList();
        }

		public IList<string> Entries => entries;

        public string FormatEntry(string entry)
		{
			return entry;
		}
		
		public string GetEntryFromFormattedEntry(string formattedEntry)
		{
			return formattedEntry;
		}
	}
}
