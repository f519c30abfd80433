/*
 * Draws a pie chart through the JavaScript function initializeHighchartsAdmin, and only on the
 * component's first render. It serializes the department's experience ranges to a JSON string and
 * passes it along with the element id and the employee total. Parameter changes after that first
 * render do not redraw the chart.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.SuperAdmin;
using System.Text.Json;

namespace RenbeNor.Components.Charts
{
    public partial class SuperAdminPieChart
    {
        [Parameter]
        public List<ExperienceRange> ExperienceData { get; set; } = new List<ExperienceRange>();

        [Parameter]
        public DepartmentExperienceData ExperienceDataByDepartment { get; set; } = new DepartmentExperienceData();

        /// <summary>
        /// This is passed to the script as its first argument. It has no default value.
        /// </summary>
        [Parameter]
        public string Id { get; set; }
        [Parameter]
        public int Total_Employee { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Later renders skip the script call, so new parameter values are not shown.
            if (firstRender)
            {
                try
                {
                    // Serialize the department's experience ranges to JSON
                    string experienceDataJson = JsonSerializer.Serialize(ExperienceDataByDepartment.ExperienceRanges);

                    await JSRuntime.InvokeVoidAsync("initializeHighchartsAdmin", Id, Total_Employee, experienceDataJson);
                }

                catch (Exception ex)
                {
                    // Only the message is written. The component keeps running, without a chart.
                    Console.Error.WriteLine("Error initializing chart: " + ex.Message);
                }

            }
        }

    }
}
