/*
 * Contract for reading a kiln's current PLC values and its trend data since a date for chosen
 * trend ids, and trend attributes in a given language.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface ITrendManager
	{
		System.Collections.Generic.IList<TrendValueWithDateTime> GetCurrentPlcValues(Kiln kiln, List<int> trendIds);
		System.Collections.Generic.IList<TrendValueWithDateTime> GetCurrentTrendData(Kiln kiln, DateTime fromDate, List<int> trendIds);
	    System.Collections.Generic.IList<TrendAttribute> GetTrendAttributes(List<int> trendIds, string langCode);
	}
}
