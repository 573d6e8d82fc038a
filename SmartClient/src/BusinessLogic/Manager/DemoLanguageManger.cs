/*
 * Supplies the demo's customer language items: every call gets a new empty list, whatever ISO code
 * or server is passed.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using System.Collections.Generic;

namespace SmartClient.BusinessLogic.Manager
{
    class DemoLanguageManger : ILanguageManager
    {
        public IList<LanguageItem> GetCustomerLanguageItems(string isoCode, string server)
        {
            return new List<LanguageItem>();
        }
    }
}
