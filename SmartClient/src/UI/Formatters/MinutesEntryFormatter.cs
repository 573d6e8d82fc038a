/*
 * Lists minute values as strings, which formatting leaves unchanged.
 */
using System.Collections.Generic;
namespace SmartClient.UI.Formatters
{
    public class MinutesEntryFormatter : IEntryFormatter
	{
        private readonly IList<string> entries;

        public MinutesEntryFormatter(uint min = 1, uint max = 90)
		{
			entries = new List<string>();
			// Adds every minute from min up to 10, then 15 to max in steps of 5. The defaults give
			// 1 to 10, then 15, 20, up to 90. A min above 10 yields only the stepped values.
			for (var i = min; i <= 10 && i <= max; i++)
			{
				entries.Add(i.ToString());
			}
			for (var i = 15u; i <= max; i += 5)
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
