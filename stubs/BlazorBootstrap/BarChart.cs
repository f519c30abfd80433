// Stand-in for the BlazorBootstrap NuGet package (not the real library), written for the RenbeNor project.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace BlazorBootstrap;

/// <summary>
/// A bar chart drawn on a &lt;canvas&gt; by Chart.js (window.Chart, loaded by the host page)
/// through the module _content/BlazorBootstrap/blazorbootstrap.js.
/// Call InitializeAsync after the first render and UpdateAsync for new data.
/// </summary>
public class BarChart : ComponentBase, IAsyncDisposable
{
    private const string ModulePath = "./_content/BlazorBootstrap/blazorbootstrap.js";

    private ElementReference canvas;
    private IJSObjectReference module;
    private bool initialized;

    [Inject] private IJSRuntime JS { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "bb-chart-container");
        builder.OpenElement(2, "canvas");
        builder.AddElementReferenceCapture(3, element => canvas = element);
        builder.CloseElement();
        builder.CloseElement();
    }

    public async Task InitializeAsync(ChartData chartData, BarChartOptions chartOptions)
    {
        module ??= await JS.InvokeAsync<IJSObjectReference>("import", ModulePath);
        await module.InvokeVoidAsync("initializeChart", canvas, "bar", ToJs(chartData), ToJs(chartOptions));
        initialized = true;
    }

    public async Task UpdateAsync(ChartData chartData, BarChartOptions chartOptions)
    {
        if (!initialized)
        {
            await InitializeAsync(chartData, chartOptions);
            return;
        }
        await module.InvokeVoidAsync("updateChart", canvas, ToJs(chartData), ToJs(chartOptions));
    }

    // Chart.js config objects are built by hand: datasets are typed as IChartDataset (which would
    // serialize as {}) and unset values must be left out rather than sent as null.
    private static Dictionary<string, object> ToJs(ChartData data)
    {
        var datasets = new List<object>();
        foreach (var dataset in data?.Datasets ?? new List<IChartDataset>())
        {
            if (dataset is BarChartDataset bar)
            {
                var d = new Dictionary<string, object>
                {
                    ["data"] = bar.Data?.Cast<object>().ToList() ?? new List<object>()
                };
                if (bar.Label != null) d["label"] = bar.Label;
                if (bar.BackgroundColor != null) d["backgroundColor"] = bar.BackgroundColor;
                if (bar.BorderColor != null) d["borderColor"] = bar.BorderColor;
                datasets.Add(d);
            }
        }
        return new Dictionary<string, object>
        {
            ["labels"] = data?.Labels ?? new List<string>(),
            ["datasets"] = datasets
        };
    }

    private static Dictionary<string, object> ToJs(BarChartOptions options)
    {
        var o = new Dictionary<string, object>();
        if (options == null)
            return o;
        o["responsive"] = options.Responsive;
        if (options.Interaction != null)
        {
            o["interaction"] = new Dictionary<string, object>
            {
                ["mode"] = options.Interaction.Mode switch
                {
                    InteractionMode.Index => "index",
                    _ => "index"
                }
            };
        }
        return o;
    }

    public async ValueTask DisposeAsync()
    {
        if (module == null)
            return;
        try
        {
            if (initialized)
                await module.InvokeVoidAsync("destroyChart", canvas);
            await module.DisposeAsync();
        }
        catch (JSDisconnectedException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }
}
