#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using SmartClient.DomainItems.Util;
using SmartClient.Resources.Helper;
using SYSAVIA.JsonSharp;
using Newtonsoft.Json;
using SmartClient.Helpers;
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
    }
}
