using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeNor.Components.Charts
{
    public partial class PerformaceChartComponent
    {
        [Parameter]
        public string? title { get; set; }

        [Parameter]
        public DateTime currentMonth { get; set; }

        [Parameter]
        public bool loadMonthChart {  get; set; }

        [Parameter]
        public bool loadDayChart {  get; set; }

        [Parameter]
        public PerformanceChartData? chartData { get; set; }

        [Inject]
        public IJSRuntime jSRuntime { get; set; } = null!;

        protected override Task OnInitializedAsync()
        {
            if(chartData == null)
            {
                chartData = new PerformanceChartData();
            }

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Runs after every render, so each re-render redraws the chart; the month chart wins when
        /// both flags are set, and neither flag means no chart.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (loadMonthChart)
            {
                await LoadMonthlyChartData();
            }
            else if(loadDayChart)
            {
                await LoadChartData();
            }
        }

        /// <summary>
        /// Load the chart of the Employee according to specific date
        /// </summary>
        /// <returns></returns>
        public async Task LoadChartData()
        {
            // Days come from the month of chartData.dateTime, not from currentMonth; for example
            // February 2024 gives 29.
            chartData.daysInMonth = DateTime.DaysInMonth(chartData.dateTime.Year, chartData.dateTime.Month);

            // Fills missing days with zero hours so the chart has one point per day; days that
            // already have a point are kept as they are.
            for (int date = 1; date <= chartData.daysInMonth; date++)
            {
                if (!chartData.dataPonts.Any(s => s.date == date))
                {
                    chartData.dataPonts.Add(new DataPoint() { date = date, ExpectedHours = 0, OfflineHours = 0});
                }
            }
            // Sorted by day because the JS builds its x-axis labels from the list order.
            chartData.dataPonts = chartData.dataPonts.OrderBy(s => s.date).ToList();

            await jSRuntime.InvokeVoidAsync("EmployeeperformanceChart", chartData);
        }

        /// <summary>
        /// Load the chart of the current month according to logged in Employee
        /// </summary>
        /// <returns></returns>
        public async Task LoadMonthlyChartData()
        {
            // Sends the entries in list order, so the months appear on the x-axis in the order the
            // caller supplied them.
            await jSRuntime.InvokeVoidAsync("ShowChartByMonth", chartData.TimeEntry);
        }

        /// <summary>
        /// Month and day charts share this type; a month chart reads only TimeEntry, a day chart
        /// only dateTime and dataPonts.
        /// </summary>
        public class PerformanceChartData
        {
            public PerformanceChartData() 
            {
                dataPonts = new List<DataPoint>();
                // Default is the local current date, so a day chart with no date given shows the
                // current month.
                dateTime = DateTime.Now; 
                TimeEntry = new List<TimeEntry>();
            }

            /// <summary>
            /// To store the number of days in the month.
            /// </summary>
            public int daysInMonth {  get; set; }

            /// <summary>
            /// To store the current date time.
            /// </summary>
            public DateTime dateTime { get; set; }

            /// <summary>
            /// To get the Time entry data i.e. Offline Hours and Expected Hours.
            /// </summary>
            public List<DataPoint> dataPonts { get; set; }

            /// <summary>
            /// To get the time entry of employee according to selected month.
            /// </summary>
            public List<TimeEntry> TimeEntry { get; set; }
        }

        public class DataPoint
        {
            /// <summary>
            /// To get the date according to logged in user.
            /// </summary>
            public int date { get; set; }

            /// <summary>
            /// To get the date time according to logged in user.
            /// </summary>
            public string? dateTime { get; set; }

            /// <summary>
            /// To get the offline hours according to logged in user.
            /// </summary>
            public double OfflineHours { get; set; }

            /// <summary>
            /// To get the expected hours according to logged in user.
            /// </summary>
            public double ExpectedHours { get; set; }
        }

        public class TimeEntry
        {
            public int Year { get; set; }

            /// <summary>
            /// Month Number i.e. 1,2,3...12
            /// </summary>
            public int Month { get; set; }

            /// <summary>
            /// Total Billing Hours of current month.
            /// </summary>
            public double TotalBillingHours { get; set; }

            /// <summary>
            /// Expected Hours of current month.
            /// </summary>
            public double ExpectedHours { get; set; }
        }
    }
}
