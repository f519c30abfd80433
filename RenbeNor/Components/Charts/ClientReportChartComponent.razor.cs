/*
 * Draws a bar chart of billing hours per client by passing client names and hour values to the
 * JavaScript function initializeHighChartReport. OnInitializedAsync makes sure a chart container
 * exists. After each render, OnAfterRender builds the label and value arrays from the rows. It
 * calls the script only on the first successful draw or when either array differs from the last
 * pair it sent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static RenbeNor.Components.Charts.ClientReportChartComponent;
using static RenbeNor.Components.Charts.PerformaceChartComponent;

namespace RenbeNor.Components.Charts
{
    public partial class ClientReportChartComponent
    {
        /// <summary>
        /// Last labels and values the script accepted. They are null until the first successful
        /// call and are compared against on later renders.
        /// </summary>
        private string[]? previousLabels;
        private double[]? previousData;

        [Parameter]
        public string? Title { get; set; }

        [Parameter]
        public BarChart? ClientReportBar { get; set; }

        [Inject]
        private IJSRuntime jSRuntime { get; set; } = null!;
        /// <summary>
        /// Set to true after a successful script call. It is reset whenever the data changes, so
        /// the chart is drawn again.
        /// </summary>
        private bool IsChartInitialize { get; set; } = false;

        protected override Task OnInitializedAsync()
        {
            // A missing parameter is replaced with an empty container, so later code can read its
            // list.
            if (ClientReportBar == null)
            {
                ClientReportBar = new BarChart();
            }
            return base.OnInitializedAsync();
        }

        protected override async void OnAfterRender(bool firstRender)
        {
            // With no rows nothing is sent, and any chart drawn earlier stays as it was.
            if (ClientReportBar != null && ClientReportBar.ClientReportBarChartData.Any())
            {
                // Extract labels and data for the chart
                var labels = ClientReportBar.ClientReportBarChartData.Select(d => d.ClientName).ToArray();
                // Both arrays follow the same list order, so index i in each refers to the same
                // client.
                var data = ClientReportBar.ClientReportBarChartData.Select(d => d.BillingHours).ToArray();

                // Check if chart is already initialized and if data has changed
                if (!IsChartInitialize || !labels.SequenceEqual(previousLabels ?? Array.Empty<string>()) || !data.SequenceEqual(previousData ?? Array.Empty<double>()))
                {
                    // If labels or data have changed, initialize the chart again
                    IsChartInitialize = false;
                }

                // Example: rows A:5 and B:3 are drawn once. If a later render brings B:4, the
                // values array [5,4] differs from [5,3], so the flag was reset above and the chart
                // is redrawn.
                if (!IsChartInitialize)
                {
                    try
                    {
                        await jSRuntime.InvokeVoidAsync("initializeHighChartReport", labels, data);
                    }
                    catch (Exception)
                    {
                        // On a script failure the flag and stored arrays stay unchanged, so the
                        // next render tries again.
                        return;
                    }
                    IsChartInitialize = true;
                    // The arrays are stored only after the call succeeds.
                    previousLabels = labels;
                    previousData = data;
                }
            }
        }


        /// <summary>
        /// The container's list starts empty rather than null.
        /// </summary>
        public class BarChart
        {
            public BarChart() 
            {
                ClientReportBarChartData = new List<ClientReportBarChart>();
            }

            /// <summary>
            /// To get the chart data i.e. ClientName, BillingHours
            /// </summary>
            public List<ClientReportBarChart> ClientReportBarChartData { get; set; } 
        }

        public class ClientReportBarChart
        {
            public int ClientId { get; set; }

            /// <summary>
            /// To get the ClientName on Monthly basis
            /// </summary>
            public string? ClientName { get; set; }

            /// <summary>
            /// To get the BillingHours of client on Monthly basis
            /// </summary>
            public double BillingHours { get; set; }
        }
    }
}
