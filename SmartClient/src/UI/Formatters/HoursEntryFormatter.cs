/*
 * Lists hour values as strings, which pass through formatting unchanged.
 */
using System.Collections.Generic;
namespace SmartClient.UI.Formatters
{
    public class HoursEntryFormatter : IEntryFormatter
	{
        private readonly IList<string> entries;

		public HoursEntryFormatter(uint min = 1, uint max = 120)
		{
			entries = new List<string>();
            // Hours 1 to 12 are added only when within min..max. After that come 24, 36 and so on
            // up to max, not filtered by min. The defaults give 1 to 12, then 24, 36, up to 120.
            for (var i = 0; i < 12; i++)
            {
	            addEntry(i + 1, min, max);
            }
			for (var i = 24; i <= max; i = i + 12)
			{
				entries.Add(i.ToString());
			}
		}

		private void addEntry(int hours, uint min, uint max)
		{
			if (hours >= min && hours <= max)
			{
				entries.Add(hours.ToString());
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
