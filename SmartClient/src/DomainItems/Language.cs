/*
 * Describes a selectable language by ISO code and native name, with a German name looked up once
 * at construction. ToString builds the label shown to the user: just the native name on Android,
 * otherwise the name with the code and German name added as far as they are present.
 */
using SmartClient.BusinessLogic;

namespace SmartClient.DomainItems
{
    public class Language
    {
        #region public properties

        public string GermanName { get; private set; }

        public string IsoCode { get; private set; }

        public string NativeName { get; private set; }

        #endregion public properties

        #region public constructors

        public Language(string isoCode, string nativeName)
        {
            IsoCode = isoCode;
            NativeName = nativeName;
            // GermanName has a private setter, so this lookup result stays fixed for the object's
            // lifetime.
            GermanName = LanguageProvider.Instance.GetGermanName(isoCode);
        }

        #endregion public constructors

        #region public methods

        public override string ToString()
        {
            // On Android the label is only the native name, whatever code or German name exist.
            if (Helper.CurrentDevice == CurrentDevice.Android)
            {
                return Helper.VarToStr(NativeName);
            }
            else
            {
                if (!string.IsNullOrEmpty(IsoCode) && !string.IsNullOrEmpty(GermanName))
                {
                    // For native name "Français", code "fr" and German name "Französisch", this
                    // gives "Français (fr-Französisch)".
                    return string.Format("{0} ({1}-{2})", Helper.VarToStr(NativeName), IsoCode, GermanName);
                }
                else if (!string.IsNullOrEmpty(IsoCode))
                {
                    // Without a German name the same example gives "Français (fr)".
                    return string.Format("{0} ({1})", Helper.VarToStr(NativeName), IsoCode);
                }
                else
                {
                    // An empty IsoCode leaves out the German name even when one is present.
                    return Helper.VarToStr(NativeName);
                }
            }
        }

        #endregion public methods
    }
}
