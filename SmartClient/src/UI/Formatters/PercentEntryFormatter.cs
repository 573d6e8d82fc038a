/*
 * Lists 0 to 100 in steps of 5 and shows each with a trailing percent sign.
 */
using System.Collections.Generic;
namespace SmartClient.UI.Formatters
{
    public class PercentEntryFormatter : IEntryFormatter
	{
        private readonly IList<string> entries;

		public PercentEntryFormatter()
		{
			entries = new List<string>();
			for (var i = 0; i <= 100; i += 5)
			{
				entries.Add(i.ToString());
			}
		}

		public IList<string> Entries => entries;

        public string FormatEntry(string entry)
		{
			return $"{entry} %";
		}
		
		public string GetEntryFromFormattedEntry(string formattedEntry)
		{
			// Strips the two characters FormatEntry added, so "35 %" becomes "35". Input shorter
			// than two characters throws.
			return formattedEntry.Substring(0, formattedEntry.Length - 2);
		}
	}
}
