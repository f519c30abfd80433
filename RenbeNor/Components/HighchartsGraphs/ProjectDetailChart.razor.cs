/*
 * Draws a billing-hours chart by turning the GetBillingHistory list into date and hour points,
 * serializing them to a JSON string and passing it to a global JavaScript function, once, after
 * the first render. A null or empty list instead calls displayNoRecordsMessage. The component
 * always renders both a chart container and a hidden "No records found." div.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Text.Json;
using RenbeNor.Domain.Models.Projects;

namespace RenbeNor.Components.HighchartsGraphs;

public class ProjectDetailChart : ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; } 

    [Parameter]
    public List<BillingHistoryResponse> GetBillingHistory { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div id=\"container\" style=\"width:100%; height:400px;\"></div>\r\n");
        builder.AddMarkupContent(1, "<div id=\"noRecordsMessage\" style=\"display: none; color: red; text-align: center;\">\r\n    No records found.\r\n</div>");
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Check if data is present and convert billing data for the chart
            if (GetBillingHistory != null && GetBillingHistory.Any())
            {
                // March becomes 2 and day 15 stays 15. With default serializer options the
                // lowercase member names are kept, so each point serializes as
                // {"x":[year,2,15],"y":hours}.
                var chartData = GetBillingHistory.Select(b => new
                {
                    x = new int[] { b.date.Year, b.date.Month - 1, b.date.Day },  // JS Date month is 0-based
                    y = b.billingHours
                }).ToArray();

                // Serialize the data to JSON and pass it to the JavaScript function
                try
                {
                    var jsonData = JsonSerializer.Serialize(chartData);
                    await JSRuntime.InvokeVoidAsync("initializeChartForProjectDetails", jsonData);
                }
                catch (Exception ex)
                {
                    // Serialization or interop failures are caught and written to the console, so
                    // they do not escape the render cycle.
                    Console.WriteLine("Error initializing chart: " + ex.Message);
                }
            }
            else
            {
                Console.WriteLine("GetBillingHistory is either null or empty.");
                await JSRuntime.InvokeVoidAsync("displayNoRecordsMessage");
            }
        }
    }
}
