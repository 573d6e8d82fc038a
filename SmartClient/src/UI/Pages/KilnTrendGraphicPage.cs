/*
 * Shows a line chart of recent trend values for the kiln picked in a chooser, with time on the
 * bottom axis, temperature values on a left axis and percentage values on a right axis. The
 * constructor registers tryShowSelectedKiln as the page's cyclic refresh activity, and appearing,
 * a chooser selection, an orientation change and the refresh failure callback all start that
 * activity. Each refresh fills the chooser once, builds a new PlotModel from the settings and the
 * trend manager, and assigns it to the plot view on the UI thread. The two value axes stay zoomed
 * together through their AxisChanged handlers, which read the stored axis indices and a shared
 * re-entry flag.
 */
using Xamarin.Forms;
using OxyPlot.Axes;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using OxyPlot.Series;
using SmartClient.BusinessLogic.Manager;
using System;

namespace SmartClient.UI.Pages
{
    public class KilnTrendGraphicPage : PageBase
    {
        #region Fields

        /// <summary>
        /// Both value axes use the same fixed range of -10 to 110 as their limits, so the
        /// synchronized zoom can copy one axis's range directly onto the other.
        /// </summary>
        private const double ABSOLUTE_AXIS_MAXIMUM = 110d;
        private const double ABSOLUTE_AXIS_MINIMUM = -10d;
        private const string PERCENT_AXIS_KEY = "Percent";
        private const string TEMP_AXIS_KEY = "Temp";
        private const string TIME_AXIS_KEY = "Time";

        /// <summary>
        /// Name of the kiln to select the first time the chooser is filled.
        /// </summary>
        private readonly string kilnToShowInitially;

        // Member object where the UI is build on
        private readonly CustomPlotView plotView;

        // UI Controls
        private Chooser<Kiln> kilnChooser;

        #endregion Fields

        #region Other/Ungrouped

        /// <summary>
        /// Set while one value axis is being zoomed to match the other, so that the other axis's
        /// AxisChanged handler returns instead of zooming back.
        /// </summary>
        private bool isInternalChange;
        private bool kilnChooserFilled;
        /// <summary>
        /// Positions of the two value axes in the model's Axes list, recorded when each axis is
        /// added in getModel and read by the zoom handlers on plotView.Model.
        /// </summary>
        private int percentAxisIndex;
        private int tempAxisIndex;

        #endregion Other/Ungrouped

        #region Constructors

        public KilnTrendGraphicPage(string kilnToShowInitially)
            : base(false)
        {
            this.kilnToShowInitially = kilnToShowInitially;
            // The plot view has to exist before createControls adds it to the layout.
            plotView = new CustomPlotView { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            createControls();

            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        #endregion Constructors

        #region Properties

        protected override bool HasLoginMenuEntry
        {
            get { return false; }
        }

        protected override bool HasOptionsMenuEntry
        {
            get { return false; }
        }

        #endregion Properties

        #region Methods

        private static void addTimeAxis(PlotModel model)
        {
            var timeAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Dot,
                TickStyle = TickStyle.Crossing,
                Key = TIME_AXIS_KEY
            };
            model.Axes.Add(timeAxis);
        }

        /// <summary>
        /// The percent check runs first, so a caption holding both "%" and "°C" goes to the percent
        /// axis; a caption with neither returns false and gets no series.
        /// </summary>
        private static bool tryGetAxisKey(string trendCaption, out string axisKey)
        {
            axisKey = null;
            if (trendCaption.Contains("%"))
                axisKey = PERCENT_AXIS_KEY;
            else if (trendCaption.Contains("°C"))
                axisKey = TEMP_AXIS_KEY;
            return axisKey != null;
        }

        private void addDataPoints(PlotModel model, int trendId, IEnumerable<TrendAttribute> trendAttributes, IEnumerable<TrendValueWithDateTime> trends)
        {
            // A null result from the trend manager leaves the model with axes but no series for
            // this trend.
            if (trends == null) return;

            int valueDivisor;
            // The caption, color and divisor come from the attribute entry for this trend id and
            // set the series title, its line color and the value scaling.
            Helper.GetTrendAttributes(trendAttributes, trendId, out var caption, out var color, out valueDivisor);
            var dataPoints = new List<DataPoint>();
            // Only values flagged as having an item id that equals this trend id are used, because
            // the trend list holds the values of all requested trends together.
            trends.Where(trendValue => trendValue.ItemIdSpecified && trendValue.ItemId == trendId).ToList().
                ForEach(trend =>
                {
                    // Raw values are divided by the trend's divisor; for example a raw value of
                    // 1234 with divisor 10 is plotted as 123.4.
                    dataPoints.Add(new DataPoint(getTimeStamp(trend.TimeStamp), ((double) trend.Value/(double)valueDivisor)));
                });

            // The caption decides which value axis the series is drawn against.
            if (tryGetAxisKey(caption, out var axisKey))
                model.Series.Add(getLineSeries(caption, color, axisKey, dataPoints));
        }

        private void addPercentAxis(PlotModel model)
        {
            var percentAxis = new LinearAxis
            {
                Position = AxisPosition.Right,
                Minimum = ABSOLUTE_AXIS_MINIMUM,
                Maximum = ABSOLUTE_AXIS_MAXIMUM,
                AbsoluteMinimum = ABSOLUTE_AXIS_MINIMUM,
                AbsoluteMaximum = ABSOLUTE_AXIS_MAXIMUM,
                Title = "%",
                TickStyle = TickStyle.Crossing,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Key = PERCENT_AXIS_KEY
            };
            percentAxis.AxisChanged += onPercentAxisAxisChanged;
            model.Axes.Add(percentAxis);
            // Count - 1 is the index of the axis just added; getModel adds time, temperature and
            // percent in that order, giving indices 0, 1 and 2.
            percentAxisIndex = model.Axes.Count - 1;
        }

        private void addTempAxis(PlotModel model)
        {
            var tempAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                Minimum = ABSOLUTE_AXIS_MINIMUM,
                Maximum = ABSOLUTE_AXIS_MAXIMUM,
                AbsoluteMinimum = ABSOLUTE_AXIS_MINIMUM,
                AbsoluteMaximum = ABSOLUTE_AXIS_MAXIMUM,
                Title = "°C",
                TickStyle = TickStyle.Crossing,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Key = TEMP_AXIS_KEY
            };
            tempAxis.AxisChanged += onTempAxisAxisChanged;
            model.Axes.Add(tempAxis);
            tempAxisIndex = model.Axes.Count - 1;
        }

        private void createControls()
        {
            // Chooser
            CreateChooser(LanguageItems.Global.ChooseKiln, onKilnChooserEntryChosen, out var chooserGrid, out kilnChooser);
            RootStackLayout.Children.Add(chooserGrid);
            RootStackLayout.Children.Add(plotView);
        }

        private LineSeries getLineSeries(string title, OxyColor color, string yAxisKey, IEnumerable<DataPoint> dataPoints)
        {
            // The points are added directly to Points below, and the marker fill is transparent.
            var lineSeries = new LineSeries
            {
                Color = color,
                MarkerFill = OxyColors.Transparent,
                DataFieldX = "DateTime",
                DataFieldY = "Value",
                YAxisKey = yAxisKey,
                Title = title
            };
            lineSeries.Points.AddRange(dataPoints);
            return lineSeries;
        }

        private PlotModel getModel()
        {
            // The legend sits outside the plot area in the top left, with entries in a row and a
            // white background at alpha 200.
            var model = new PlotModel
            {
                LegendPosition = LegendPosition.TopLeft,
                LegendBackground = OxyColor.FromArgb(200, 255, 255, 255),
                LegendBorder = OxyColors.DarkGray,
                LegendOrientation = LegendOrientation.Horizontal,
                LegendPlacement = LegendPlacement.Outside
            };
            if (Helper.CurrentDevice == CurrentDevice.Android)
            {
                // On Android the font size is scaled by 1.5 and the top and bottom padding by 1.5;
                // on iOS the left, top and right padding drop to 2.
                model.DefaultFontSize *= 1.5;
                model.Padding = new OxyThickness(model.Padding.Left, model.Padding.Top * 1.5, model.Padding.Right, model.Padding.Bottom * 1.5);
            }
            else if (Helper.CurrentDevice == CurrentDevice.iOS)
            {
                model.Padding = new OxyThickness(2, 2, 2, model.Padding.Bottom);
            }
            addTimeAxis(model);

            // The temperature axis must be added before the percent axis, since the stored indices
            // and the zoom handlers depend on this order.
            addTempAxis(model);
            addPercentAxis(model);

            var trendIds = SettingsManager.Instance.TrendIdsToDisplayInGraphic;
            // Start of the visible window; for example with TrendDuration 2 at 14:00 the window
            // starts at 12:00.
            var startDateTime = DateTime.Now.AddHours(-1 * SettingsManager.Instance.TrendDuration);
            var userLanguage = SettingsManager.Instance.LanguageIsoCode;
            var trendManager = ManagerFactory.Instance.TrendManager;
            // Reads the kiln currently selected in the chooser, so the chooser must be filled
            // before this model is built.
            var trends = trendManager.GetCurrentTrendData(kilnChooser.SelectedItem, startDateTime, trendIds);
            var trendAttributes = trendManager.GetTrendAttributes(trendIds, userLanguage);
            trendIds.ForEach(trendId =>
                {
                    addDataPoints(model, trendId, trendAttributes, trends);
                });

            // The DATA is in the WRONG place... THIS IS WORK AROUND...
            var timeAxis = model.GetAxisOrDefault(TIME_AXIS_KEY, model.Axes[0]);
            // The time axis range and its absolute limits are both set to the window from start to
            // now, so the user cannot pan or zoom beyond the requested period.
            timeAxis.Minimum = getTimeStamp(startDateTime);
            timeAxis.Maximum = getTimeStamp(DateTime.Now);
            timeAxis.AbsoluteMinimum = timeAxis.Minimum;
            timeAxis.AbsoluteMaximum = timeAxis.Maximum;

            return model;
        }

        private double getTimeStamp(DateTime dateTime)
        {
            // Converts a time into the X value of the date axis (fractional days since 30 Dec
            // 1899); for example 1899-12-31 12:00 gives 1.5. Data points and the axis limits must
            // use this same conversion or they will not line up with the axis labels.
            return DateTimeAxis.ToDouble(dateTime);
        }

        private void onAppearing()
        {
            // setLanguageTexts is empty, so on the first appearance this only refreshes the chart.
            if (FirstAppearance)
                setLanguageTexts();
            ExecuteCyclicRefreshActivity();
        }

        private void setLanguageTexts() { }

        private void showSelectedKiln()
        {
            // The chooser is filled on the first refresh only, which selects the initial kiln
            // before getModel reads the selection.
            if (!kilnChooserFilled)
            {
                FillKilnChooser(kilnChooser, kilnToShowInitially);
                kilnChooserFilled = true;
            }
            var plotModel = getModel();
            // The new model is assigned and redrawn on the UI thread; the root control is shown
            // even when there is no plot view.
            ScreenHelper.RunOnUIThread(() =>
            {
                if (plotView != null)
                {
                    plotView.Model = plotModel;
                    plotView.Model.InvalidatePlot(true);
                }

                ShowRootControl();
            });
        }

        private void synchronizeZoom(Axis source, Axis dest)
        {
            // Copies the source axis's visible range onto the other axis, then redraws without
            // updating the data.
            dest.Zoom(source.ActualMinimum, source.ActualMaximum);
            plotView.Model.InvalidatePlot(false);
        }

        private void tryShowSelectedKiln()
        {
            // Runs showSelectedKiln through the refresh helper with the localized failure text and
            // a callback that starts the cyclic refresh again.
            ScreenHelper.TryRefresh(this, showSelectedKiln, GetLangText(LanguageItems.Global.RefreshFailed), () => ExecuteCyclicRefreshActivity());
        }

        // O P T I O N - M E N U
        protected override List<string> GetCustomOptionMenuItems()
        {
            // The menu entry is the localized text, and OnInfoMenuItemClicked compares the clicked
            // action against the same text.
            return new List<string> {GetLangText(LanguageItems.ActivityTitles.TrendPreset)};
        }

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.KilnTrend);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }

        protected override void OnInfoMenuItemClicked(string action)
        {
            if (action == GetLangText(LanguageItems.ActivityTitles.TrendPreset))
            {
                MainController.Instance.ShowTrendSelection(this, false);
            }
            else
                base.OnInfoMenuItemClicked(action);
        }

        // O R I E N T A T I O N
        protected override void OrientationChanged()
        {
            base.OrientationChanged();

            // Kind of "Hack" on iOS, to ensure, that the Chart is shown in the right proportions...
            if (Helper.CurrentDevice == CurrentDevice.iOS && plotView != null)
            {
                // Removing and re-adding the plot view puts it back at the end of the root layout,
                // after the chooser grid; the cleared model is replaced by the refresh that
                // follows.
                plotView.Model = null;
                RootStackLayout.Children.Remove(plotView);
                RootStackLayout.Children.Add(plotView);
            }
            ExecuteCyclicRefreshActivity();
        }

        private void onKilnChooserEntryChosen(object sender, System.EventArgs e)
        {
            // A refresh that is already running is not started a second time when the selection
            // changes.
            if (!CyclicRefreshActivityInProgress)
                ExecuteCyclicRefreshActivity();
        }

        private void onPercentAxisAxisChanged(object sender, AxisChangedEventArgs e)
        {
            // Returns at once when this change comes from the synchronization of the other axis,
            // so the two handlers do not call each other in a loop.
            if (isInternalChange) return;
            isInternalChange = true;
            synchronizeZoom(plotView.Model.Axes[percentAxisIndex], plotView.Model.Axes[tempAxisIndex]);
            isInternalChange = false;
        }

        private void onTempAxisAxisChanged(object sender, AxisChangedEventArgs e)
        {
            if (isInternalChange) return;
            isInternalChange = true;
            synchronizeZoom(plotView.Model.Axes[tempAxisIndex], plotView.Model.Axes[percentAxisIndex]);
            isInternalChange = false;
        }

        #endregion Methods
    }
}
