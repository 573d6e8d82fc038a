/*
 * Serves fixed wood moisture readings per kiln from an in-memory table, and can print C# source
 * that rebuilds such a table from whichever moisture manager is currently active. The constructor
 * fills a dictionary keyed by kiln Guid once, and GetWoodMoisture and GetCountMPs only read it
 * afterwards. GenerateDemoCode walks the kilns from the kiln manager and asks the active moisture
 * manager for each kiln's data. It turns each result into an initializer expression through three
 * nested private helpers: one for the item, one for the value list and one for a single value. The
 * printed text has the shape of this class's constructor body.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SmartClient.BusinessLogic.Manager
{
    /// <summary>
    /// Implements IWoodMoistureInfoManager with data that does not change after construction, so
    /// repeated calls for the same kiln return the same WoodMoistureInfo instance.
    /// </summary>
    class DemoWoodMoistureInfoManager: IWoodMoistureInfoManager
    {
        /// <summary>
        /// Maps a kiln Guid to its readings; each stored KilnId string holds the same Guid text as
        /// its key, but lookups use only the key. Readonly fixes only the reference, and the
        /// dictionary is filled solely by the constructor.
        /// </summary>
        private readonly Dictionary<Guid, WoodMoistureInfo> moistureInfoByKilnId;

        /// <summary>
        /// Builds the whole demo table in one pass. Dictionary.Add throws ArgumentException on a
        /// repeated key, so each kiln Guid may appear only once here. Adding a kiln takes one
        /// assignment line and one Add line whose Guid text matches.
        /// </summary>
        public DemoWoodMoistureInfoManager()
        {
            moistureInfoByKilnId = new Dictionary<Guid, WoodMoistureInfo>();
            // Reused for every entry: each assignment creates a new object before it is added, so
            // values already in the dictionary are not overwritten.
            WoodMoistureInfo moistureInfo;

            // Most entries hold five readings, each with ValueSpecified set; the Usage strings are
            // stored as given and nothing in this class interprets them.
            moistureInfo = new WoodMoistureInfo { KilnId = "0d0f187e-bba0-4241-84c8-13aa5c425083", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = "*", Value = 35.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 26.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 22.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 24.4, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 30.2, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("0d0f187e-bba0-4241-84c8-13aa5c425083"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "b6eb8fdd-d349-412f-9cb1-6fb4a8cb4461", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 18.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 16.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 27.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 30.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 33.9, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("b6eb8fdd-d349-412f-9cb1-6fb4a8cb4461"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "76298bdd-42f5-43a9-b1f0-a5c2831709ce", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = "*", Value = 56.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 26.2, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 16.9, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 25.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 21.7, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("76298bdd-42f5-43a9-b1f0-a5c2831709ce"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "ca6bcfc4-1a6e-4267-a796-54aa3339ce2d", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 39.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 51.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 53.2, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 48.2, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 55.5, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("ca6bcfc4-1a6e-4267-a796-54aa3339ce2d"), moistureInfo);
            // Usage markers other than "*" and " " also occur; they are passed through unchanged
            // like the rest.
            moistureInfo = new WoodMoistureInfo { KilnId = "4944464f-acb8-44f3-a1d4-fff7ecd9ae57", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 8.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 41.0, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "=", Value = 48.2, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "=", Value = 54.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "+", Value = 46.1, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("4944464f-acb8-44f3-a1d4-fff7ecd9ae57"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "f2aeac76-910d-44c0-833f-98eba1290514", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = "*", Value = 40.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 29.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 29.2, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 25.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 36.2, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("f2aeac76-910d-44c0-833f-98eba1290514"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "0f9049ff-2de6-48cf-bb9c-ac7714c62830", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 55.3, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 67.2, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 53.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 70.0, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 63.2, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("0f9049ff-2de6-48cf-bb9c-ac7714c62830"), moistureInfo);
            // An empty ValueInfos array still produces an entry, so GetWoodMoisture returns an
            // object with zero readings instead of null, and GetCountMPs returns 0 for this kiln
            // just as it does for an unknown one.
            moistureInfo = new WoodMoistureInfo { KilnId = "1906e4b3-d4d8-49f3-a38a-ee32ef874d7c", ValueInfos = (new List<WoodMoistureValueInfo> { }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("1906e4b3-d4d8-49f3-a38a-ee32ef874d7c"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "a473cdb8-b931-4bae-90cc-1b09a326b294", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = "*", Value = 53.4, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 30.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 25.4, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 39.0, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 42.4, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("a473cdb8-b931-4bae-90cc-1b09a326b294"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "594d9e26-ce25-43e2-9118-592a3016b1e3", ValueInfos = (new List<WoodMoistureValueInfo> { }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("594d9e26-ce25-43e2-9118-592a3016b1e3"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "a934b0cb-2ff7-47b0-ad9e-d7ddc83fabc5", ValueInfos = (new List<WoodMoistureValueInfo> { }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("a934b0cb-2ff7-47b0-ad9e-d7ddc83fabc5"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "13cf8a17-9991-48e9-a03b-d760d9d0a543", ValueInfos = (new List<WoodMoistureValueInfo> { }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("13cf8a17-9991-48e9-a03b-d760d9d0a543"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "cae280f9-d358-4826-8b6f-25f1e67d3a82", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 48.5, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 60.3, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 58.9, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 9.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 36.0, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("cae280f9-d358-4826-8b6f-25f1e67d3a82"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "220eba36-4883-4ee7-bd89-4d79432508a2", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 38.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 39.9, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 34.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 45.4, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 31.1, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("220eba36-4883-4ee7-bd89-4d79432508a2"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "a334bf35-c594-44f8-a100-f24114c172a5", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 49.3, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 64.3, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 74.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 42.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 71.1, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("a334bf35-c594-44f8-a100-f24114c172a5"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "87850463-3602-46cc-8409-165c9fa7a037", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 68.3, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 53.4, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 73.4, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 60.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 57.4, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("87850463-3602-46cc-8409-165c9fa7a037"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "d08199ab-8e1a-4e1b-8946-0578d5af8e4e", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 43.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 87.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 65.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 65.8, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 36.7, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("d08199ab-8e1a-4e1b-8946-0578d5af8e4e"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "3e48632a-c4ef-4ed7-80bd-4ee90f2e8114", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 20.5, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 2.7, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 2.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 28.0, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 22.0, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("3e48632a-c4ef-4ed7-80bd-4ee90f2e8114"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "43aa2bb3-b4df-43be-b786-edb85005ccf8", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 0.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.5, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.5, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("43aa2bb3-b4df-43be-b786-edb85005ccf8"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "1c99786a-ed65-44ef-b615-2dad6d3c2a15", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 0.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 2.5, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 2.9, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 4.1, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("1c99786a-ed65-44ef-b615-2dad6d3c2a15"), moistureInfo);
            moistureInfo = new WoodMoistureInfo { KilnId = "acb5b551-35a9-4b8f-8850-a82a38972f69", ValueInfos = (new List<WoodMoistureValueInfo> { new WoodMoistureValueInfo { Usage = " ", Value = 20.5, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = "*", Value = 25.0, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.1, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 0.6, ValueSpecified = true }, new WoodMoistureValueInfo { Usage = " ", Value = 1.1, ValueSpecified = true }, }).ToArray() };
            moistureInfoByKilnId.Add(new Guid("acb5b551-35a9-4b8f-8850-a82a38972f69"), moistureInfo);
        }

        /// <summary>
        /// Prints to the console the source text of a constructor that recreates the current
        /// moisture data for every kiln the kiln manager lists. It reads through
        /// ManagerFactory.Instance.WoodMoistureInfoManager, not through this instance, so the
        /// output reflects whichever manager the factory holds at call time. The lines between the
        /// separator rows have the form of this class's constructor.
        /// </summary>
        public static void GenerateDemoCode()
        {
            var text = new StringBuilder();
            text.AppendLine("==================================");
            text.AppendLine("Code für DemoWoodMoistureInfoManager:");
            text.AppendLine("----------------------------------");
            text.AppendLine("public DemoWoodMoistureInfoManager() {");
            text.AppendLine("moistureInfoByKilnId = new Dictionary<Guid, WoodMoistureInfo>();");
            text.AppendLine("WoodMoistureInfo moistureInfo;");
            // Every kiln must yield a non-null result here, because getSourceCodeForNewItem reads
            // KilnId and ValueInfos directly. A kiln without moisture data makes this loop throw,
            // and because printing happens only after the loop, nothing is written in that case.
            ManagerFactory.Instance.KilnManager.GetKilns().ToList().ForEach(k => {
                var moistureInfo = ManagerFactory.Instance.WoodMoistureInfoManager.GetWoodMoisture(k.Id);
                text.AppendLine($"moistureInfo = {getSourceCodeForNewItem(moistureInfo)};");
                // The Guid is written in its default ToString form inside new Guid("..."), so the
                // generated key parses back to the same value as k.Id.
                text.AppendLine($"moistureInfoByKilnId.Add(new Guid(\"{k.Id}\"), moistureInfo);");
            }
            );
            text.AppendLine("}");
            text.AppendLine("==================================");
            // All text is collected first and written in one call, so a failure partway through
            // the loop leaves no partial output on the console.
            Console.WriteLine(text.ToString());
        }

        /// <summary>
        /// Produces one object-initializer expression. KilnId is rendered by Helper.GetSourceCode,
        /// and ValueInfos is copied into a List first because the list helper reads items by index
        /// and Count.
        /// </summary>
        private static string getSourceCodeForNewItem(WoodMoistureInfo moistureInfo)
        {
            return $"new WoodMoistureInfo {{ KilnId = {Helper.GetSourceCode(moistureInfo.KilnId)}, ValueInfos = {getSourceCodeForWoodMoistureValueInfos(moistureInfo.ValueInfos.ToList())} }}";
        }

        /// <summary>
        /// Renders one reading with its three properties in a fixed order: Usage, Value,
        /// ValueSpecified. The text of each literal comes from Helper.GetSourceCode.
        /// </summary>
        private static string getSourceCodeForWoodMoistureValueInfo(WoodMoistureValueInfo valueInfo)
        {
            return $"new WoodMoistureValueInfo {{ Usage = {Helper.GetSourceCode(valueInfo.Usage)}, Value = {Helper.GetSourceCode(valueInfo.Value)}, ValueSpecified = {Helper.GetSourceCode(valueInfo.ValueSpecified)} }}";
        }

        /// <summary>
        /// Wraps the readings as a list converted to an array, because ValueInfos is an array. For
        /// example, readings A and B give "(new List&lt;WoodMoistureValueInfo&gt; {A,
        /// B}).ToArray()". An empty list gives "(new List&lt;WoodMoistureValueInfo&gt;
        /// {}).ToArray()", which evaluates to an empty array.
        /// </summary>
        private static string getSourceCodeForWoodMoistureValueInfos(List<WoodMoistureValueInfo> valueInfos)
        {
            var text = new StringBuilder();
            text.Append("(new List<WoodMoistureValueInfo> {");
            for (int index = 0; index < valueInfos.Count; index++)
            {
                // The separator goes only between items, so there is no leading or trailing comma.
                if (index > 0)
                {
                    text.Append(", ");
                }
                text.Append(getSourceCodeForWoodMoistureValueInfo(valueInfos[index]));
            }
            text.Append("}).ToArray()");
            return text.ToString();
        }

        /// <summary>
        /// EnsureIsDemo runs before the lookup on every call, including calls for unknown kilns. A
        /// known kiln returns the stored instance itself, so a caller that changes it changes what
        /// later calls see. An unknown kiln returns null.
        /// </summary>
        public WoodMoistureInfo GetWoodMoisture(Guid kilnId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            if (moistureInfoByKilnId.ContainsKey(kilnId))
            {
                return moistureInfoByKilnId[kilnId];
            }
            return null;
        }

        /// <summary>
        /// Returns the number of stored readings for the kiln. The result is 0 both for an unknown
        /// kiln and for a kiln stored with an empty array. Unlike GetWoodMoisture, this method
        /// makes no EnsureIsDemo call. For example, the first constructor entry holds five
        /// readings, so its kiln gives 5.
        /// </summary>
        public int GetCountMPs(Guid kilnId)
        {
            if (moistureInfoByKilnId.TryGetValue(kilnId, out WoodMoistureInfo moistureInfo))
            {
                return moistureInfo.ValueInfos.Length;
            }
            return 0;
        }
    }
}
