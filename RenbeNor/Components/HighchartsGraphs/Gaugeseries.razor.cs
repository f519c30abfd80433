/*
 * Renders a semicircular Highcharts gauge for a productivity percentage. The C# component emits a
 * container div plus a script block of global JavaScript functions. After the first render it
 * calls createChart, which builds the chart inside the div whose id matches the string in the
 * script, and then passes Productivity to updateChart. Each later render passes the current
 * Productivity to updateChart again. The chart object lives in the script's global charts
 * variable, so updateChart only has an effect once createChart has run.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace RenbeNor.Components.HighchartsGraphs;

/// <summary>
/// Builds its render tree directly in C#, with all chart options held in the GaugeScript constant.
/// </summary>
public class Gaugeseries : ComponentBase
{
    /// <summary>
    /// Global JavaScript sent to the browser as markup. The y axis runs from 0 to 100 across a pane
    /// from -90 to 90 degrees, so the gauge is a half circle, and five 20-unit plot bands colour it
    /// from red to green. A tick interval of 0.5 gives 201 tick positions, but the label formatter
    /// returns text only at 10, 30, 50, 70 and 90, the middle of each band, so 50 reads FAIR inside
    /// the yellow band. updateChart replaces the single starting point 0 through setData and
    /// redraws.
    /// </summary>
    private const string GaugeScript = """
        <script>
            let charts;
            let productivityValue = 0;  // Global variable to hold the productivity value

            function createChart() {
                charts = Highcharts.chart("gaugeChartContainer", {
                    chart: {
                        type: "gauge",
                        plotBackgroundColor: null,
                        plotBackgroundImage: null,
                        plotBorderWidth: 0,
                        plotShadow: false,
                        height: "84%",
                    },
                    credits: {
                        enabled: false
                    },
                    title: {
                        text: ""
                    },
                    pane: {
                        startAngle: -90,
                        endAngle: 90,
                        background: null,
                        center: ["50%", "75%"],
                        size: "100%"
                    },
                    tooltip: {
                        enabled: true,
                        formatter: function () {
                            return '<b>Productivity</b><br/>' +
                                'Percentage: ' + Highcharts.numberFormat(this.y, 2) + '%';
                        }
                    },
                    yAxis: {
                        min: 0,
                        max: 100,
                        tickWidth: 0,
                        tickInterval: 0.5,
                        minorTickInterval: null,
                        labels: {
                            enabled: true,
                            formatter: function () {
                                if (this.value == 10) return "VERY POOR";
                                if (this.value == 30) return "POOR";
                                if (this.value == 50) return "FAIR";
                                if (this.value == 70) return "GOOD";
                                if (this.value == 90) return "EXCELLENT";
                                return "";
                            },
                            style: {
                                color: "black",
                                fontSize: "10px",
                                fontWeight: "bold"
                            },
                            step: 1,
                            rotation: "auto",
                            align: "center",
                            distance: 15,
                            x: 0,
                            y: 0
                        },
                        lineWidth: 0,
                        plotBands: [
                            {
                                from: 0,
                                to: 20,
                                color: "red",
                                thickness: 70,
                                borderColor: "white",
                                borderWidth: 2
                            },
                            {
                                from: 20,
                                to: 40,
                                color: "orange",
                                thickness: 70,
                                borderColor: "white",
                                borderWidth: 2
                            },
                            {
                                from: 40,
                                to: 60,
                                color: "yellow",
                                thickness: 70,
                                borderColor: "white",
                                borderWidth: 2
                            },
                            {
                                from: 60,
                                to: 80,
                                color: "lime",
                                thickness: 70,
                                borderColor: "white",
                                borderWidth: 2
                            },
                            {
                                from: 80,
                                to: 100,
                                color: "green",
                                thickness: 70,
                                borderColor: "white",
                                borderWidth: 2
                            }
                        ]
                    },
                    series: [
                        {
                            name: "Productivity",
                            data: [0],
                            dataLabels: {
                                enabled: true, // Enable data labels
                                format: 'Project Productivity: {y:.2f}%', // Display percentage with two decimal places
                                borderWidth: 0,
                                style: {
                                    fontSize: '16px', // Adjust font size as needed
                                    fontWeight: 'bold',
                                    color: 'black'
                                },
                                y: 20 // Positioning of the label
                            },
                            dial: {
                                radius: "50%",
                                backgroundColor: "black",
                                baseWidth: 10,
                                baseLength: "0%",
                                rearLength: "0%"
                            },
                            pivot: {
                                backgroundColor: "black",
                                radius: 5
                            }
                        }
                    ]
                });
            }

            function updateChart(value) {
                if (charts) {
                    productivityValue = value; // Update the global productivity value
                    charts.series[0].setData([value], true);
                }
            }

            function togglePlotBands() {
                const yAxis = charts.yAxis[0];
                if (yAxis.plotBands.length === 0) {
                    yAxis.addPlotBand({
                        id: 'band-0',
                        from: 0,
                        to: 20,
                        color: "red",
                        thickness: 70,
                        borderColor: "white",
                        borderWidth: 2
                    });
                    yAxis.addPlotBand({
                        id: 'band-1',
                        from: 20,
                        to: 40,
                        color: "orange",
                        thickness: 70,
                        borderColor: "white",
                        borderWidth: 2
                    });
                    yAxis.addPlotBand({
                        id: 'band-2',
                        from: 40,
                        to: 60,
                        color: "yellow",
                        thickness: 70,
                        borderColor: "white",
                        borderWidth: 2
                    });
                    yAxis.addPlotBand({
                        id: 'band-3',
                        from: 60,
                        to: 80,
                        color: "lime",
                        thickness: 70,
                        borderColor: "white",
                        borderWidth: 2
                    });
                    yAxis.addPlotBand({
                        id: 'band-4',
                        from: 80,
                        to: 100,
                        color: "green",
                        thickness: 70,
                        borderColor: "white",
                        borderWidth: 2
                    });
                } else {
                    yAxis.removePlotBand('band-0');
                    yAxis.removePlotBand('band-1');
                    yAxis.removePlotBand('band-2');
                    yAxis.removePlotBand('band-3');
                    yAxis.removePlotBand('band-4');
                }
            }
        </script>
        """;

    /// <summary>
    /// Percentage shown by the needle, read on the 0 to 100 axis. The data label and tooltip round
    /// it to two decimals, so 72.5 appears as 72.50% and lands in the lime 60 to 80 band.
    /// </summary>
    [Parameter]
    public double Productivity { get; set; }

    /// <summary>
    /// Used from OnAfterRenderAsync, where the container div already exists in the page for the
    /// chart to attach to.
    /// </summary>
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Emits the container and the script as two raw markup blocks with fixed sequence numbers, so
    /// re-renders leave that markup unchanged and the existing chart in place.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The id must stay equal to the one createChart looks up. The max-height caps the chart,
        // whose own height is set to 84% of its width.
        builder.AddMarkupContent(0, "<div id=\"gaugeChartContainer\" style=\"max-height:225px;\"></div>\r\n");
        builder.AddMarkupContent(1, GaugeScript);
    }

    /// <summary>
    /// firstRender is true once per component instance, so the chart is built once. On every later
    /// render, such as after a new Productivity value arrives, only the point is replaced.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Must finish before updateChart, which silently does nothing while the global charts
            // variable is still unset.
            await JSRuntime.InvokeVoidAsync("createChart");
            // Moves the needle from the initial 0 to the current value right after the chart
            // exists.
            await JSRuntime.InvokeVoidAsync("updateChart", Productivity);
        }
        else
        {
            // Replaces the single point and redraws with whatever Productivity holds now; the
            // value is sent even if it has not changed.
            await JSRuntime.InvokeVoidAsync("updateChart", Productivity);
        }
    }
}
