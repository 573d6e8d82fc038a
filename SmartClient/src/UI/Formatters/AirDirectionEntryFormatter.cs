/*
 * Offers two localized text choices, passed through formatting unchanged in both directions.
 */
using System.Collections.Generic;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
namespace SmartClient.UI.Formatters
{
	public class AirDirectionEntryFormatter : IEntryFormatter
	{
		/// <summary>
		/// Read from LanguageProvider on every access. The entries list copies both texts once at
		/// construction, so it keeps the language that was current then.
		/// </summary>
		public static string Lr1Text =>
            LanguageProvider.Instance.GetText(LanguageItems.FunctionTestScreen.AirDirection1);

        public static string Lr2Text =>
            LanguageProvider.Instance.GetText(LanguageItems.FunctionTestScreen.AirDirection2);

        private readonly IList<string> entries;

        public AirDirectionEntryFormatter()
        {
			entries = new List<string>
                      {
	                      Lr1Text,
						  Lr2Text
                      };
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
