/*
 * Lists second values as strings, unchanged by formatting.
 */
using System.Collections.Generic;
namespace SmartClient.UI.Formatters
{
    public class SecondsEntryFormatter : IEntryFormatter
	{
        private readonly IList<string> entries;

        public SecondsEntryFormatter(uint min = 5, uint max = 120)
		{
			entries = new List<string>();
			// Counts from min in steps of 5 up to max. The defaults give 5, 10, up to 120, and min
			// 3 with max 20 gives 3, 8, 13, 18.
			for (var i = min; i <= max; i += 5)
			{
				entries.Add(i.ToString());
			}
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
