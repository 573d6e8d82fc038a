/*
 * Fetches the customer's own texts for an ISO language code from the server passed in and maps
 * each one to a LanguageItem. A blank body gives an empty list, never null.
 */
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using webaccess = SmartClient.Core.webaccess;
using SmartClient.DomainItems;
using System.Collections.Generic;
using System.Linq;

namespace SmartClient.BusinessLogic.Manager
{
    internal class LanguageManger : ILanguageManager
    {
        /// <summary>
        /// A null entry in the server list becomes a null item, so the result can contain nulls. A
        /// malformed id makes new Guid throw.
        /// </summary>
        private static LanguageItem fromWebAccess(webaccess.LanguageText text)
        {
            return text == null ? null : new LanguageItem(new System.Guid(text.Id), text.Text);
        }

        public System.Collections.Generic.IList<LanguageItem> GetCustomerLanguageItems(string isoCode, string server)
        {
            List<LanguageItem> items = new List<LanguageItem>();

            // The URL has no session id. The target server comes only from the server argument.
            string resultJson = Helper.FireRESTWebAccessGET("customerLanguageTexts/" + isoCode, server);

            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                List<webaccess.LanguageText> texts = JsonConvert.DeserializeObject<List<webaccess.LanguageText>>(resultJson);

                // A JSON null body, like a blank body, returns the empty list.
                if (texts != null)
                    items = texts.Select(fromWebAccess).ToList();
            }

            return items;
        }
    }
}
