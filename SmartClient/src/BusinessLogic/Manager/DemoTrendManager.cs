#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using Newtonsoft.Json;
using Xamarin.Forms;

#endregion

namespace SmartClient.BusinessLogic.Manager
{
    partial class DemoTrendManager : ITrendManager
    {
        /// <summary>
        /// Trend attributes keyed by language id; concurrent so lookups and fills from several
        /// threads do not need a separate lock.
        /// </summary>
        readonly ConcurrentDictionary<string, IList<TrendAttribute>> trendAttributesByLangId;

        /// <summary>
        /// Recorded trend values with timestamps, keyed by kiln id.
        /// </summary>
        readonly ConcurrentDictionary<Guid, IList<TrendValueWithDateTime>> trendValuesByKilnId;

        /// <summary>
        /// Manifest name of the demo trend data shipped with the app.
        /// </summary>
        const string DEMO_TREND_DATA_RESSOURCE_ID = "SmartClient.Resources.Demo.DemoTrendData.json";

        /// <summary>
        /// Fills the demo data as the code printed by GenerateDemoCode does, from the embedded demo
        /// file: its three hours of trend values (every ten minutes) for every demo kiln, all kilns
        /// sharing the same list, and its trend attributes per language ("DE" and "EN").
        /// </summary>
        public DemoTrendManager()
        {
            string json;
            using (var reader = new StreamReader(typeof(DemoTrendManager).Assembly.GetManifestResourceStream(DEMO_TREND_DATA_RESSOURCE_ID)))
            {
                json = reader.ReadToEnd();
            }
            var demoData = JsonConvert.DeserializeAnonymousType(json, new
            {
                TrendValues = new List<TrendValueWithDateTime>(),
                TrendAttributesByLangId = new ConcurrentDictionary<string, IList<TrendAttribute>>()
            });

            trendValuesByKilnId = new ConcurrentDictionary<Guid, IList<TrendValueWithDateTime>>();
            foreach (Kiln kiln in ManagerFactory.Instance.KilnManager.GetKilns())
            {
                trendValuesByKilnId.TryAdd(kiln.Id, demoData.TrendValues);
            }

            trendAttributesByLangId = demoData.TrendAttributesByLangId;
        }
    }
}
