using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// Gives the texts of the language items in the language of the settings. A customer text
    /// loaded from the server wins over the text of the language; an item without either shows
    /// its default text, which is English.
    /// </summary>
    public class LanguageProvider : ISingleton
    {
        #region public

        /// <summary>
        /// Returns the German name of a language, or null for a language that is not offered.
        /// </summary>
        public string GetGermanName(string isoCode)
        {
            return languageInfos.FirstOrDefault(info => info.LanguageCode.Equals(isoCode))?.GermanName;
        }

        /// <summary>
        /// Returns the offered language whose ToString text is the given text, or null.
        /// </summary>
        public Language GetLanguageFromFormattedText(string formattedText)
        {
            return GetLanguages().FirstOrDefault(lang => lang.ToString().Equals(formattedText));
        }

        /// <summary>
        /// Returns the offered language with the given ISO code, or null.
        /// </summary>
        public Language GetLanguageFromIsoCode(string isoCode)
        {
            return GetLanguages().FirstOrDefault(lang => lang.IsoCode.Equals(isoCode));
        }

        /// <summary>
        /// The languages the user can choose, as new objects on each call.
        /// </summary>
        public IList<Language> GetLanguages()
        {
            return languageInfos.Select(info => new Language(info.LanguageCode, info.NativeName)).ToList();
        }

        /// <summary>
        /// Returns the customer text of the item, else its text in the language of the settings,
        /// else its default text. A language without a text file (English, or a code that is not
        /// offered) shows the default texts.
        /// </summary>
        public string GetText(LanguageItem item)
        {
            string text;
            if (customerTexts.TryGetValue(item.Id, out text))
                return text;

            if (getLanguageTexts(SettingsManager.Instance.LanguageIsoCode).TryGetValue(item.Id, out text))
                return text;

            return item.DefaultText;
        }

        public static LanguageProvider Instance => Singleton<LanguageProvider>.GetInstance(() => new LanguageProvider());

        /// <summary>
        /// Loads the customer texts of the current language from the server; they replace the
        /// ones loaded before. The demo has none.
        /// </summary>
        public void SetCustomerLanguageItems(string server)
        {
            var items = ManagerFactory.Instance.LanguageManager.GetCustomerLanguageItems(SettingsManager.Instance.LanguageIsoCode, server);
            var texts = new Dictionary<Guid, string>();
            foreach (var item in items.Where(i => i != null && i.DefaultText != null))
                texts[item.Id] = item.DefaultText;

            customerTexts = texts;
        }

        #endregion

        #region private

        private const string LANGUAGE_RESOURCE_PREFIX = "SmartClient.Resources.Languages.";

        private static readonly List<LanguageInfo> languageInfos = new List<LanguageInfo>
        {
            new LanguageInfo("DE", "Deutsch", "Deutsch", "German"),
            new LanguageInfo("EN", "English", "Englisch", "English"),
        };

        private volatile Dictionary<Guid, string> customerTexts = new Dictionary<Guid, string>();

        private readonly ConcurrentDictionary<string, Dictionary<Guid, string>> textsByIsoCode =
            new ConcurrentDictionary<string, Dictionary<Guid, string>>();

        private LanguageProvider()
        {
        }

        private Dictionary<Guid, string> getLanguageTexts(string isoCode)
        {
            return textsByIsoCode.GetOrAdd(isoCode, loadLanguageTexts);
        }

        /// <summary>
        /// Reads the embedded file of a language: one "&lt;item Guid&gt;=&lt;text&gt;" a line,
        /// lines starting with # are comments. No file gives no texts.
        /// </summary>
        private static Dictionary<Guid, string> loadLanguageTexts(string isoCode)
        {
            var texts = new Dictionary<Guid, string>();
            var assembly = typeof(LanguageProvider).GetTypeInfo().Assembly;
            using (var stream = assembly.GetManifestResourceStream(LANGUAGE_RESOURCE_PREFIX + isoCode + ".txt"))
            {
                if (stream == null)
                    return texts;

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length == 0 || line.StartsWith("#"))
                            continue;

                        var separator = line.IndexOf('=');
                        texts[new Guid(line.Substring(0, separator))] = line.Substring(separator + 1);
                    }
                }
            }

            return texts;
        }

        #endregion
    }
}
