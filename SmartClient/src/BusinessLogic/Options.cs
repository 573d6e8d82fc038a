using SQLite;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// The app's settings, the single row of the table Options in the settings database. The show
    /// types and sort orders are stored by their enum numbers.
    /// </summary>
    public class Options
    {
        #region Public Properties

        public string AutoLoginPassword { get; set; }

        public string AutoLoginUserName { get; set; }

        public int ConnectionTimeout { get; set; }

        public int DryingTimeForecastShowType { get; set; }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public bool IsDemo { get; set; }

        public string LanguageIsoCode { get; set; }

        public int ProcessDurationShowType { get; set; }

        public int RefreshIntervall { get; set; }

        public string Server { get; set; }

        public int SystemAlarmsIntervall { get; set; }

        public int TrendDuration { get; set; }

        public string TrendIdsToDisplayInGraphic { get; set; }

        public string TrendIdsToDisplayInTable { get; set; }

        public bool UseAutoLogin { get; set; }

        public int WoodMoistureTableSortOrder { get; set; }

        public int WoodTempTableSortOrder { get; set; }

        #endregion
    }
}
