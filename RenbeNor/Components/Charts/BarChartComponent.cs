/*
 * Draws a bar chart comparing each department's required and current productivity. OnInitialized
 * builds the chart data from the parameter list, and the first OnAfterRenderAsync hands that data
 * to the rendered chart. Later parameter updates rebuild the data and push it with UpdateAsync,
 * but only after initialization and only when the list has entries. Labels and both datasets come
 * from the same list in the same order, so position i in each refers to the same department.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models;
using Microsoft.Extensions.Options;
using RenbeNor.Infrastructure.Services.ToastService;
using Microsoft.JSInterop;
using BlazorBootstrap;
using System.Linq;

namespace RenbeNor.Components.Charts
{
    public class BarChartComponent : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BlazorBootstrap.BarChart>(0);
            // Replaces the field's initial instance with the chart that was actually rendered, so
            // InitializeAsync and UpdateAsync act on the live component.
            __builder.AddComponentReferenceCapture(1, (object __value) => {
                barChart = (BlazorBootstrap.BarChart)__value;
            }
            );
            __builder.CloseComponent();
        }

        private BarChart barChart = new BarChart();
        private ChartData chartData = new ChartData();
        private BarChartOptions barChartOptions = new BarChartOptions();
        /// <summary>
        /// OnParametersSetAsync runs before the first OnAfterRenderAsync. This flag stops
        /// UpdateAsync from being called before InitializeAsync has run.
        /// </summary>
        private bool isChartInitialized = false;

        [Parameter]
        public List<AllDepartmentProductivityResponse> AllDepartmentProductivityResponses { get; set; } = new List<AllDepartmentProductivityResponse>();


        [Parameter]
        public EventCallback OnDateChanged { get; set; }

        protected override void OnInitialized()
        {
            UpdateChartData();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await barChart.InitializeAsync(chartData, barChartOptions);
                isChartInitialized = true;
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            // A null or empty list leaves the chart showing its previous data instead of clearing
            // it.
            if (isChartInitialized && AllDepartmentProductivityResponses != null && AllDepartmentProductivityResponses.Any())
            {
                UpdateChartData();
                await barChart.UpdateAsync(chartData, barChartOptions);
            }
        }

        private void UpdateChartData()
        {
            // Take(numberOfLabels) therefore keeps every response, one label per bar group.
            var numberOfLabels = AllDepartmentProductivityResponses.Count;

            chartData = new ChartData
            {
                Labels = GetDataLabels(numberOfLabels),
                Datasets = GetProductivityDataSets()
            };

            // Index interaction mode makes a hover show both datasets' values for the same
            // department.
            barChartOptions = new BarChartOptions
            {
                Responsive = true,
                Interaction = new Interaction { Mode = InteractionMode.Index }
            };
        }

        private List<string> GetDataLabels(int numberOfLabels)
        {
            // Each label shows current as a percentage of required. For example, current 30 and
            // required 40 give 30/40*100 = 75, so the label reads "Packing (75.0%)". A required
            // value of 0 or less shows 0.0% and avoids dividing by zero. The cast makes the
            // division floating point.
            return AllDepartmentProductivityResponses
                .Take(numberOfLabels)
                .Select(response =>
                {
                    // Calculate the productivity percentage
                    double productivityPercentage = response.requiredProductivity > 0
                        ? (double)response.currentProductivity / response.requiredProductivity * 100
                        : 0;

                    // Append the productivity percentage to the department name
                    return $"{response.departmentName} ({productivityPercentage:F1}%)";
                })
                .ToList();
        }

        private List<IChartDataset> GetProductivityDataSets()
        {
            // Required values are used as they are, while current values are cast to double. Both
            // lists follow the label order.
            var requiredProductivity = AllDepartmentProductivityResponses
                .Select(r => r.requiredProductivity)
                .ToList();

            var currentProductivity = AllDepartmentProductivityResponses
                .Select(r => (double)r.currentProductivity)
                .ToList();

            // Two datasets give two bars per department: required first, then current.
            return new List<IChartDataset>
            {
                new BarChartDataset
                {
                    Label = "Required Productivity",
                    Data = requiredProductivity,
                    BackgroundColor = new List<string> { "#904dda" },
                    BorderColor = new List<string> { "#ffffff" },
                },
                new BarChartDataset
                {
                    Label = "Current Productivity",
                    Data = currentProductivity,
                    BackgroundColor = new List<string> { "#c7a8ec" },
                    BorderColor = new List<string> { "#ffffff" },
                }
            };
        }

        [Inject] private ToastService toastService { get; set; } = null;
        [Inject] private IJSRuntime jsruntime { get; set; } = null;
    }
}
