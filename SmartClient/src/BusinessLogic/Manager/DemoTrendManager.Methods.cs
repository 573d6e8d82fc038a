/*
 * Serves canned trend values and trend attributes as demo data from two concurrent dictionaries,
 * one keyed by kiln id and one by language code. GenerateDemoCode queries a real KilnManager and
 * TrendManager and prints C# source for a constructor that fills those dictionaries, so the
 * printed text can be pasted in as the demo data. The two getSourceCodeForNewItem overloads render
 * each list as a collection initializer, with every property value formatted by
 * Helper.GetSourceCode. At runtime GetCurrentTrendData moves the stored timestamps so the earliest
 * one falls on the requested start date, and both getters return only the entries whose ids were
 * requested.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    internal partial class DemoTrendManager : ITrendManager
    {
        #region Konstruktoren
        public static void GenerateDemoCode()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("==================================");
            sb.AppendLine("Code für DemoTrendManager:");
            sb.AppendLine("----------------------------------");

            sb.AppendLine("public DemoTrendManager() {");
            KilnManager kilnManager = new KilnManager();

            sb.AppendLine("trendValuesByKilnId = new ConcurrentDictionary<Guid, IList<TrendValueWithDateTime>>();");
            sb.AppendLine("IList<TrendValueWithDateTime> currentTrendData;");
            // Trend data is fetched for the first kiln only, covering the last three hours.
            Kiln kiln = kilnManager.GetKilns().FirstOrDefault();
            sb.AppendLine(string.Format("currentTrendData = {0};", getSourceCodeForNewItem(new TrendManager().GetCurrentTrendData(kiln, DateTime.Now.AddHours(-3), Helper.GetAllTrendIds()))));
            // Every kiln id is registered with the same currentTrendData variable, so the
            // generated constructor gives all kilns identical demo values.
            kilnManager.GetKilns().ToList().ForEach(k => sb.AppendLine(string.Format("trendValuesByKilnId.TryAdd(new Guid(\"{0}\"), currentTrendData);", k.Id)));

            sb.AppendLine("trendAttributesByLangId = new ConcurrentDictionary<string, IList<TrendAttribute>>();");
            sb.AppendLine("IList<TrendAttribute> attributes;");
            string lang = "DE";
            sb.AppendLine(string.Format("attributes = {0};", getSourceCodeForNewItem(new TrendManager().GetTrendAttributes(Helper.GetAllTrendIds(), lang))));
            sb.AppendLine(string.Format("trendAttributesByLangId.TryAdd(\"{0}\", attributes);", lang));
            // An EN entry is generated as well because GetTrendAttributes falls back to "EN" when
            // the requested language has no entry.
            lang = "EN";
            sb.AppendLine(string.Format("attributes = {0};", getSourceCodeForNewItem(new TrendManager().GetTrendAttributes(Helper.GetAllTrendIds(), lang))));
            sb.AppendLine(string.Format("trendAttributesByLangId.TryAdd(\"{0}\", attributes);", lang));
            sb.AppendLine("}");

            sb.AppendLine("==================================");
            Console.WriteLine(sb.ToString());
        }

        static string getSourceCodeForNewItem(IList<TrendValueWithDateTime> currentTrendValues)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("new List<TrendValueWithDateTime> {");
            // Each element line ends with a comma, which a C# collection initializer accepts even
            // after the last element.
            currentTrendValues.ToList().ForEach(val =>
                sb.AppendLine(string.Format("new TrendValueWithDateTime {{ ItemId = {0}, ItemIdSpecified = true, TimeStamp = {1}, TimeStampSpecified = true, Value = {2}, ValueSpecified = true }}, ",
                Helper.GetSourceCode(val.ItemId), Helper.GetSourceCode(val.TimeStamp), Helper.GetSourceCode(val.Value))));

            sb.AppendLine("}");

            return sb.ToString();
        }

        static string getSourceCodeForNewItem(IList<TrendAttribute> attributes)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("new List<TrendAttribute> {");
            attributes.ToList().ForEach(att =>
               sb.AppendLine(string.Format("new TrendAttribute {{ Hysteresis = {0}, HysteresisSpecified = true, Id = {1}, IdSpecified = true, Name = {2}, TrendColor = {3}, TrendColorSpecified = true, ValueDivisor = {4}, ValueDivisorSpecified = true }}, ",
               Helper.GetSourceCode(att.Hysteresis), Helper.GetSourceCode(att.Id), Helper.GetSourceCode(att.Name), Helper.GetSourceCode(att.TrendColor), Helper.GetSourceCode(att.ValueDivisor))));

            sb.AppendLine("}");

            return sb.ToString();
        }
        #endregion

        #region Öffentliche Methoden
        public IList<TrendValueWithDateTime> GetCurrentPlcValues(Kiln kiln, List<int> trendIds)
        {
            return null;
        }

        public IList<TrendValueWithDateTime> GetCurrentTrendData(Kiln kiln, DateTime fromDate, List<int> trendIds)
        {
            if (kiln == null)
                return null;

            IList<TrendValueWithDateTime> trendData = null;

            if (trendValuesByKilnId.TryGetValue(kiln.Id, out trendData))
            {
                DateTime minTimeStamp = trendData.Min(value => value.TimeStamp);
                // The delta is the distance from the earliest stored timestamp to fromDate. For
                // example, an earliest value at 08:00 and a fromDate of 10:00 give a delta of +2
                // hours, so every value moves forward by two hours.
                long delta = new TimeSpan(fromDate.Ticks - minTimeStamp.Ticks).Ticks;

                // The shift is applied to every stored value before filtering, so relative spacing
                // between values is kept.
                trendData.ToList().ForEach(data => data.TimeStamp = data.TimeStamp.AddTicks(delta));

                // Only values whose ItemId appears in trendIds are returned, in stored order. An
                // empty id list yields an empty list, while an unknown kiln yields null.
                return trendData.Where(value => trendIds.Any(id => id == value.ItemId)).ToList();
            }
            return null;
        }

        public IList<TrendAttribute> GetTrendAttributes(List<int> trendIds, string langCode)
        {
            IList<TrendAttribute> attributes = null;

            // Example: a langCode of "FR" with no entry returns the EN attributes. Null is
            // returned only when neither language is present.
            if (trendAttributesByLangId.TryGetValue(langCode, out attributes) ||
                trendAttributesByLangId.TryGetValue("EN", out attributes))
            {
                // An attribute matches only if IdSpecified is true and its Id is requested.
                // Results follow the stored order, not the order of trendIds.
                return attributes.Where(att => trendIds.Any(requiredId =>
                    att.IdSpecified && att.Id == requiredId)).ToList();
            }
            return null;
        }
        #endregion
    }
}
