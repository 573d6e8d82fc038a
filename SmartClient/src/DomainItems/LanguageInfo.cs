/*
 * Stores a language code with its native, German and English names, all settable after
 * construction.
 */
namespace SmartClient.DomainItems
{
    public class LanguageInfo
    {
        #region public properties

        public string EnglishName { get; set; }

        public string GermanName { get; set; }

        public string LanguageCode { get; set; }

        public string NativeName { get; set; }

        #endregion public properties

        #region public constructors

        /// <summary>
        /// The parameter order is code, native, German, English; this differs from the order of the
        /// assignments below.
        /// </summary>
        public LanguageInfo(string languageCode, string nativeName, string germanName, string englishName)
        {
            EnglishName = englishName;
            GermanName = germanName;
            LanguageCode = languageCode;
            NativeName = nativeName;
        }

        #endregion public constructors
    }
}
