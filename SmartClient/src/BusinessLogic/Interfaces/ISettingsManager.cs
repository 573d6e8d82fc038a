/*
 * Contract for client settings, namely auto-login credentials, server, connection timeout, refresh
 * and alarm intervals, language, trend selection and duration, display types and table sort
 * orders, plus a local log that can be written, read from an optional start time, and cleared.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface ISettingsManager
	{
		string AutoLoginPassword { get; set; }
		string AutoLoginUserName { get; set; }
		/// <summary>
		/// TrendManager passes twice this value as the timeout for trend data requests, e.g. 30
		/// becomes 60.
		/// </summary>
		int ConnectionTimeout { get; set; }
        DryingTimeForecastShowType DryingTimeForecastShowType { get; set; }
		bool IsDemo { get; set; }
		string LanguageIsoCode { get; set; }
        ProcessDurationShowType ProcessDurationShowType { get; set; }
		int RefreshIntervall { get; set; }
		string Server { get; set; }
		int SystemAlarmsIntervall { get; set; }
		int TrendDuration { set; get; }
		List<int> TrendIdsToDisplayInGraphic { set; get; }
		List<int> TrendIdsToDisplayInTable { set; get; }
		bool UseAutoLogin { get; set; }
		LabelAndValueTableSortOrder WoodMoistureTableSortOrder { get; set; }
		LabelAndValueTableSortOrder WoodTempTableSortOrder { get; set; }

		void ClearLog();
		List<LogEntry> GetLogEntries(DateTime? from = null);
		void LogNow(LogEntryType type, string text);
		void LogNow(LogEntryType type, string text, Exception ex);
		void LogUnhandledException(Exception ex);
		void LogUnobservedTaskException(Exception ex);
	}
}
