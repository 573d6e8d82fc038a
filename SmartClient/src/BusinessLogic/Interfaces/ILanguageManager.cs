/*
 * Contract for fetching customer language items for an ISO language code from a given server.
 */
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface ILanguageManager
	{
        IList<LanguageItem> GetCustomerLanguageItems(string isoCode, string server);
	}
}
