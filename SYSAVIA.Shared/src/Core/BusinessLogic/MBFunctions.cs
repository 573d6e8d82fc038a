using System.Linq;

namespace SYSAVIA.Shared.Core.BusinessLogic
{
    public static class MBFunctions
    {
        #region Public Methods and Operators

        /// <summary>
        /// Trims each comma-separated entry and joins them with ", ". For example, "A1 ,B2,  C3"
        /// becomes "A1, B2, C3". Empty entries stay in the result, and a null input throws.
        /// </summary>
        public static string FormatKilnShortAliases(string shortAliases)
        {
            const char splitterChar = ',';

            // Alle Einträge trimmen
            var currArray = shortAliases.Split(splitterChar).Select(e => e.Trim()).ToArray();

            // Neuaufbau des Strings mit trenner ', '
            return string.Join(", ", currArray);
        }

        /// <summary>
        /// Net volume = gross × thickness / (thickness + dl), then multiplied by ba percent. For
        /// example, 100 with thickness 40, dl 20 and ba 90 gives 100 × 40 / 60 × 0.9 = 60. If
        /// thickness + dl is 0, the result is NaN or infinity.
        /// </summary>
        public static double GetNettoWoodAmount(double bruttoWoodAmount, double woodThickness, double dl, double ba)
        {
            // Nettostückvolumen = Bruttostückvolumen : (Stapellattung + Dicke) x Dicke
            double bruttoStackingVol = bruttoWoodAmount;

            //    Stapelhöhe= Stapellattung + Dicke
            double stackingHeight = woodThickness + dl;
            double nettoStackingVol = bruttoStackingVol * woodThickness / stackingHeight;
            double nettoStackingVolBa = nettoStackingVol * ba / 100;

            return nettoStackingVolBa;
        }

        /// <summary>
        /// Prüft Trocknungszonen-Prioritäten-auswahl aus dem Schedule-Editor
        /// </summary>
        /// <param name="aliases1"></param>
        /// <param name="aliases2"></param>
        /// <returns></returns>
        public static bool KilnShortAliasesAreEqual(string aliases1, string aliases2)
        {
            // Einträge formatieren
            aliases1 = FormatKilnShortAliases(aliases1);
            aliases2 = FormatKilnShortAliases(aliases2);

            // Extrahieren der Einträge anhand des seperators ','
            const char splitterChar = ',';
            // Compares without regard to case or order. Both lists must have the same number of
            // entries, and every entry of the first must occur in the second.
            var entries1 = aliases1.Split(splitterChar)
                                   .Select(e => e.ToUpperInvariant().Trim()).ToArray();
            var entries2 = aliases2.Split(splitterChar)
                                   .Select(e => e.ToUpperInvariant().Trim()).ToArray();

            // Länge anhand der Einträge prüfen
            if (entries1.Length != entries2.Length)
            {
                return false;
            }

            // Alle Einträge in entries1 in entries2 suchen
            if (!entries1.ToList().TrueForAll(e => entries2.Contains(e)))
            {
                // Duplicates are only counted roughly. "A, A, B" and "A, B, B" count as equal.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the setup variables of old and new setup and compare these variable part of the setup.
        /// </summary>
        ///
        /// <param name="document">The document as byte array.</param>
        /// <param name="otherDocument">The old document as byte array.</param>
        ///
        /// <returns>True if nothing changed. False if something has changed.</returns>
        public static bool SetupVariablesAreEqual(byte[] document, byte[] otherDocument)
        {
            if (document == null && otherDocument == null)
            {
                return true;
            }

            if ((document == null && otherDocument != null) || (document != null && otherDocument == null))
            {
                return false;
            }

            // Both documents are reduced to their variable output and reserialized the same way.
            // This makes the byte comparison depend only on XML content, not on the original
            // encoding or formatting.
            var newContent = getXDocumentWithVariablesOnly(document);
            var oldContent = getXDocumentWithVariablesOnly(otherDocument);
            return (MBConversion.XDocumentToByteArray(newContent).SequenceEqual(MBConversion.XDocumentToByteArray(oldContent)));
        }

        private static System.Xml.Linq.XDocument getXDocumentWithVariablesOnly(byte[] content)
        {
            var document = MBConversion.ByteArrayToXDocument(content);
            // Only a root named variableOutput (any case) with an "output" child is reduced, and
            // everything else under the root is dropped. Any other document is compared in full.
            if (document.Root != null && document.Root.Name.ToString().Equals("variableOutput", System.StringComparison.OrdinalIgnoreCase))
            {
                var output = document.Root.Element("output");
                if (output != null)
                {
                    document.Root.RemoveAll();
                    document.Root.Add(output);
                }
            }

            return document;
        }

        #endregion
    }
}
