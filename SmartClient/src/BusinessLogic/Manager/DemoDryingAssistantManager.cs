/*
 * Serves drying assistant settings for demo mode from an in-memory dictionary keyed by kiln id,
 * seeded in the constructor. GetSettingsInfo reads entries and ChangeSettings replaces them.
 * ChangeSettings also sorts the kiln's wood moisture points from highest value to lowest and marks
 * each point by whether its position is chosen for EFK, TRF or both. It then writes the averages
 * of the chosen values into the kiln status. GetPreview computes the same kind of averages from
 * proposed settings and stores nothing. GenerateDemoCode prints text shaped like the constructor,
 * built from the settings that the factory's current managers report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    class DemoDryingAssistantManager : IDryingAssistantManager
    {
        /// <summary>
        /// Entries are added only in the constructor, so ChangeSettings can replace a value, but an
        /// id that is missing here stays missing for the object's lifetime. Values are stored and
        /// handed out as references, so editing an object returned by GetSettingsInfo edits the
        /// stored entry.
        /// </summary>
        private readonly Dictionary<Guid, DryingAssistantSettings> settingsByKilnId;
        /// <summary>
        /// Seeds 21 kilns with the same values: EFK and TRF both Custom with the single position 0,
        /// bounds 2 and 98, and the assistant enabled for all but one kiln. Adding an id twice
        /// would make Dictionary.Add throw ArgumentException.
        /// </summary>
        public DemoDryingAssistantManager()
        {
            settingsByKilnId = new Dictionary<Guid, DryingAssistantSettings>();
        // The variable is reused, but each line assigns a fresh object with its own lists. No two
        // kilns share a settings instance, so replacing or editing one kiln's entry leaves the
        // others untouched.
        DryingAssistantSettings settings;
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("0d0f187e-bba0-4241-84c8-13aa5c425083"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("b6eb8fdd-d349-412f-9cb1-6fb4a8cb4461"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("76298bdd-42f5-43a9-b1f0-a5c2831709ce"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("ca6bcfc4-1a6e-4267-a796-54aa3339ce2d"), settings);
// The only seeded entry with DryingAssistantEnabled set to false.
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = false, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("4944464f-acb8-44f3-a1d4-fff7ecd9ae57"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("f2aeac76-910d-44c0-833f-98eba1290514"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("0f9049ff-2de6-48cf-bb9c-ac7714c62830"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("1906e4b3-d4d8-49f3-a38a-ee32ef874d7c"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("a473cdb8-b931-4bae-90cc-1b09a326b294"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("594d9e26-ce25-43e2-9118-592a3016b1e3"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("a934b0cb-2ff7-47b0-ad9e-d7ddc83fabc5"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("13cf8a17-9991-48e9-a03b-d760d9d0a543"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("cae280f9-d358-4826-8b6f-25f1e67d3a82"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("220eba36-4883-4ee7-bd89-4d79432508a2"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("a334bf35-c594-44f8-a100-f24114c172a5"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("87850463-3602-46cc-8409-165c9fa7a037"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("d08199ab-8e1a-4e1b-8946-0578d5af8e4e"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("3e48632a-c4ef-4ed7-80bd-4ee90f2e8114"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("43aa2bb3-b4df-43be-b786-edb85005ccf8"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("1c99786a-ed65-44ef-b615-2dad6d3c2a15"), settings);
settings = new DryingAssistantSettings { DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom, DryingAssistantEFKCustomMPs = new List<int> { 0 }, DryingAssistantEnabled = true, DryingAssistantMax = 98, DryingAssistantMin = 2, DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom, DryingAssistantTRFCustomMPs = new List<int> { 0 } };
settingsByKilnId.Add(new Guid("acb5b551-35a9-4b8f-8850-a82a38972f69"), settings);
        }
        
        /// <summary>
        /// Builds the text of a constructor like the one above and writes it to the console;
        /// nothing is stored or returned. Settings are read through
        /// ManagerFactory.Instance.DryingAssistantManager, which is whichever manager the factory
        /// currently holds and not necessarily this demo instance.
        /// </summary>
        public static void GenerateDemoCode()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("==================================");
            sb.AppendLine("Code für DemoDryingAssistantManager:");
            sb.AppendLine("----------------------------------");
            sb.AppendLine("public DemoDryingAssistantManager() {");
            sb.AppendLine("settingsByKilnId = new Dictionary<Guid, DryingAssistantSettings>();");
            sb.AppendLine("DryingAssistantSettings settings;");
            // ToList materializes the kilns before ForEach runs. One settings assignment line and
            // one Add line are emitted per kiln, in the order GetKilns returns them.
            ManagerFactory.Instance.KilnManager.GetKilns().ToList().ForEach(k =>
            {
                // If the current manager has no settings for a kiln this is null, and
                // getSourceCodeForNewItem then throws NullReferenceException when it reads the
                // first property.
                DryingAssistantSettings settings = ManagerFactory.Instance.DryingAssistantManager.GetSettingsInfo(k.Id);
                sb.AppendLine(String.Format("settings = {0};", getSourceCodeForNewItem(settings)));
                sb.AppendLine(String.Format("settingsByKilnId.Add(new Guid(\"{0}\"), settings);", k.Id));
            });
            sb.AppendLine("}");
            sb.AppendLine("==================================");
            Console.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Emits an object initializer with only five properties. The EFK and TRF custom position
        /// lists are not written, so generated text differs from the seeded lines above, which each
        /// carry lists of {0}.
        /// </summary>
        private static string getSourceCodeForNewItem(DryingAssistantSettings settings)
        {
            // Doubled braces are String.Format escapes for literal braces. The two enum values are
            // formatted by their member names, so Custom becomes DryingAssistantMpSetting.Custom.
            // The bool and number values pass through Helper.GetSourceCode.
            return String.Format("new DryingAssistantSettings {{ DryingAssistantEFKSetting = DryingAssistantMpSetting.{0}, DryingAssistantEnabled = {1}, DryingAssistantMax = {2}, DryingAssistantMin = {3}, DryingAssistantTRFSetting = DryingAssistantMpSetting.{4} }}",
                settings.DryingAssistantEFKSetting, Helper.GetSourceCode(settings.DryingAssistantEnabled), Helper.GetSourceCode(settings.DryingAssistantMax), Helper.GetSourceCode(settings.DryingAssistantMin), settings.DryingAssistantTRFSetting);
        }
        #region IDryingAssistantManager Member

        /// <summary>
        /// Replaces the stored settings of a known kiln. When EFK is Custom and has a list, it also
        /// recomputes the point markers and the kiln status control values. TRF positions are
        /// processed only under this EFK condition, whatever DryingAssistantTRFSetting holds.
        /// </summary>
        public void ChangeSettings(Guid kilnId, DryingAssistantSettings newSettings)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            // Ids not seeded in the constructor fall through without error, so nothing is stored,
            // marked or recalculated for them.
            if (settingsByKilnId.ContainsKey(kilnId))
            {
                // The caller's instance itself becomes the stored entry, so later changes the
                // caller makes to it are seen by GetSettingsInfo.
                settingsByKilnId[kilnId] = newSettings;
                if (newSettings.DryingAssistantEFKSetting == DryingAssistantMpSetting.Custom && newSettings.DryingAssistantEFKCustomMPs != null)
                {
                    // Positions in the custom lists refer to this order, highest moisture first,
                    // so position 0 is the wettest point. OrderByDescending is a stable sort, so
                    // equal values keep their original relative order.
                    List<WoodMoistureValueInfo> infos = ManagerFactory.Instance.WoodMoistureInfoManager.GetWoodMoisture(kilnId).ValueInfos.OrderByDescending(valueInfo => valueInfo.Value).ToList();
                    List<double> selectedEFKValues = new List<double>();
                    List<double> selectedTRFValues = new List<double>();
                    // Every point is visited and its Usage overwritten, which clears markers from
                    // an earlier call on points that are no longer chosen. Positions that are
                    // negative or not below infos.Count never match and are ignored. A position
                    // listed twice counts once, because only Contains is used.
                    for (int i = 0; i < infos.Count; i++)
                    {
                        // Markers are "*" for both lists, "=" for EFK only, "+" for TRF only, and
                        // empty for neither. For sorted values 30, 25, 20 with EFK {0, 1} and TRF
                        // {1}, the points get "=", "*" and "" in that order.
                        string usage = String.Empty;
                        // Only the EFK list is checked for null before this loop; a missing TRF
                        // list selects no point.
                        if (newSettings.DryingAssistantEFKCustomMPs.Contains(i) && newSettings.DryingAssistantTRFCustomMPs?.Contains(i) == true)
                        {
                            usage = "*";
                            selectedEFKValues.Add(infos[i].Value);
                            selectedTRFValues.Add(infos[i].Value);
                        }
                        else if (newSettings.DryingAssistantEFKCustomMPs.Contains(i))
                        {
                            usage = "=";
                            selectedEFKValues.Add(infos[i].Value);
                        }
                        else if (newSettings.DryingAssistantTRFCustomMPs?.Contains(i) == true)
                        {
                            usage = "+";
                            selectedTRFValues.Add(infos[i].Value);
                        }
                        // ToList copies only the list, so the markers are written onto the element
                        // objects returned by GetWoodMoisture.
                        infos[i].Usage = usage;
                    }

                    // Example: sorted values 30, 25, 20 with EFK {0, 2} and TRF {1} give a final
                    // humidity control value of 25.0 and a drying guidance value of 25.0. Averages
                    // are rounded to one decimal with midpoint away from zero, so 24.25 becomes
                    // 24.3, not the banker's 24.2. A list that selects no existing point leaves its
                    // control value as it was.
                    KilnStatusInfo status = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);
                    // Continuing the example with EFK {0, 1} and TRF {1}: the EFK average is (30 +
                    // 25) / 2 = 27.5 and the TRF average is 25.0. Each rounded value is passed to
                    // Helper.FormatNumber with one decimal and set on the status object returned
                    // by GetKilnStatus.
                    if (selectedTRFValues.Any())
                        status.DryingGuidanceValue = Helper.FormatNumber(Math.Round(selectedTRFValues.Average(), 1, MidpointRounding.AwayFromZero), 1);
                    if (selectedEFKValues.Any())
                        status.FinalHumidityControlValue = Helper.FormatNumber(Math.Round(selectedEFKValues.Average(), 1, MidpointRounding.AwayFromZero), 1);
                }
            }
        }

        /// <summary>
        /// Computes the averages the given settings would produce without storing them or touching
        /// markers or kiln status. Unlike the other two interface methods, it makes no demo check.
        /// It returns null unless both settings are Custom and both lists are present.
        /// </summary>
        public DryingAssistantPreview GetPreview(Guid kilnId, DryingAssistantSettings settings)
        {
            if (settings.DryingAssistantEFKSetting == DryingAssistantMpSetting.Custom && settings.DryingAssistantTRFSetting == DryingAssistantMpSetting.Custom && settings.DryingAssistantEFKCustomMPs != null && settings.DryingAssistantTRFCustomMPs != null)
            {
                List<WoodMoistureValueInfo> infos = ManagerFactory.Instance.WoodMoistureInfoManager.GetWoodMoisture(kilnId).ValueInfos.OrderByDescending(valueInfo => valueInfo.Value).ToList();
                DryingAssistantPreview preview = new DryingAssistantPreview { EFKValues = new List<double>(), TRFValues = new List<double>() };
                // Unlike ChangeSettings, positions are used directly as indexes. A position listed
                // twice counts twice, and one outside 0 to infos.Count - 1 makes the List indexer
                // throw ArgumentOutOfRangeException.
                for (int i = 0; i < settings.DryingAssistantEFKCustomMPs.Count; i++)
                {
                    preview.EFKValues.Add(infos[settings.DryingAssistantEFKCustomMPs[i]].Value);
                }
                // An empty EFK list leaves EFKValues empty, and Average then throws
                // InvalidOperationException; the same holds for TRF below. Example: sorted values
                // 30, 25, 20 with EFK {0, 0, 2} give 30, 30, 20, which average 26.666... and round
                // to 26.7. TRF {1, 2} gives 22.5. The preview keeps raw doubles rather than
                // formatted values.
                preview.EFKPreview = Math.Round(preview.EFKValues.Average(), 1, MidpointRounding.AwayFromZero);
                for (int i = 0; i < settings.DryingAssistantTRFCustomMPs.Count; i++)
                {
                    preview.TRFValues.Add(infos[settings.DryingAssistantTRFCustomMPs[i]].Value);
                }
                preview.TRFPreview = Math.Round(preview.TRFValues.Average(), 1, MidpointRounding.AwayFromZero);
                return preview;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored instance itself, so edits to it change the stored entry.
        /// </summary>
        public DryingAssistantSettings GetSettingsInfo(Guid kilnId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            if (settingsByKilnId.ContainsKey(kilnId))
            {
                return settingsByKilnId[kilnId];
            }
            // A kiln id that was not seeded yields null.
            return null;
        }

        #endregion
    }
}
