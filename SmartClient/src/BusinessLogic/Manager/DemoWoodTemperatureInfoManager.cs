/*
 * Mirrors the demo moisture manager for wood temperature, but its table starts empty and nothing
 * fills it, so lookups find nothing. GenerateDemoCode prints constructor source built from the
 * active temperature manager's data for each kiln, using nested item, list and value helpers.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SmartClient.BusinessLogic.Manager
{
    class DemoWoodTemperatureInfoManager: IWoodTemperatureInfoManager
    {
        /// <summary>
        /// The field is private and nothing in this class adds to it, so it stays empty and
        /// GetWoodTemperature returns null for every kiln.
        /// </summary>
        private readonly Dictionary<Guid, WoodTemperatureInfo> temperatureInfoByKilnId;

        public DemoWoodTemperatureInfoManager()
        {
            temperatureInfoByKilnId = new Dictionary<Guid, WoodTemperatureInfo>();
        }

        public static void GenerateDemoCode()
        {
            var text = new StringBuilder();
            text.AppendLine("==================================");
            text.AppendLine("Code für DemoWoodTemperatureInfoManager:");
            text.AppendLine("----------------------------------");
            text.AppendLine("public DemoWoodTemperatureInfoManager() {");
            text.AppendLine("temperatureInfoByKilnId = new Dictionary<Guid, WoodTemperatureInfo>();");
            text.AppendLine("WoodTemperatureInfo temperatureInfo;");
            // Kilns whose temperature lookup returns null are skipped, so the printed constructor
            // has entries only for kilns that returned data, and a missing kiln does not stop the
            // output.
            ManagerFactory.Instance.KilnManager.GetKilns().ToList().ForEach(k => {
                var temperatureInfo = ManagerFactory.Instance.WoodTemperatureInfoManager.GetWoodTemperature(k.Id);
                if (temperatureInfo != null)
                {
                    text.AppendLine($"temperatureInfo = {getSourceCodeForNewItem(temperatureInfo)};");
                    text.AppendLine($"temperatureInfoByKilnId.Add(new Guid(\"{k.Id}\"), temperatureInfo);");
                }
            });
            text.AppendLine("}");
            text.AppendLine("==================================");
            Console.WriteLine(text.ToString());
        }

        private static string getSourceCodeForNewItem(WoodTemperatureInfo temperatureInfo)
        {
            // Each item carries the min, average and max fields as well as the per-reading list.
            // ToList on ValueInfos lets the list helper read items by index.
            return $"new WoodTemperatureInfo {{ KilnId = {Helper.GetSourceCode(temperatureInfo.KilnId)}, MinTemperature = {Helper.GetSourceCode(temperatureInfo.MinTemperature)}, AvgTemperature = {Helper.GetSourceCode(temperatureInfo.AvgTemperature)}, MaxTemperature = {Helper.GetSourceCode(temperatureInfo.MaxTemperature)}, ValueInfos = {getSourceCodeForWoodTemperatureValueInfos(temperatureInfo.ValueInfos.ToList())} }}";
        }

        private static string getSourceCodeForWoodTemperatureValueInfo(WoodTemperatureValueInfo valueInfo)
        {
            // Use and Value each have their own Specified flag, and each flag is written as a
            // separate property.
            return $"new WoodTemperatureValueInfo {{ Use = {Helper.GetSourceCode(valueInfo.Use)}, UseSpecified = {Helper.GetSourceCode(valueInfo.UseSpecified)}, Value = {Helper.GetSourceCode(valueInfo.Value)}, ValueSpecified = {Helper.GetSourceCode(valueInfo.ValueSpecified)} }}";
        }

        /// <summary>
        /// Uses the same joining scheme as the moisture helper: ", " goes only between items, and
        /// empty input gives an expression for an empty array.
        /// </summary>
        private static string getSourceCodeForWoodTemperatureValueInfos(List<WoodTemperatureValueInfo> valueInfos)
        {
            var text = new StringBuilder();
            text.Append("(new List<WoodTemperatureValueInfo> {");
            for (int index = 0; index < valueInfos.Count; index++)
            {
                if (index > 0)
                {
                    text.Append(", ");
                }
                text.Append(getSourceCodeForWoodTemperatureValueInfo(valueInfos[index]));
            }
            text.Append("}).ToArray()");
            return text.ToString();
        }

        public WoodTemperatureInfo GetWoodTemperature(Guid kilnId)
        {
            // The demo check runs before the lookup on every call.
            ManagerFactory.Instance.EnsureIsDemo();
            if (temperatureInfoByKilnId.ContainsKey(kilnId))
            {
                return temperatureInfoByKilnId[kilnId];
            }
            return null;
        }
    }
}
