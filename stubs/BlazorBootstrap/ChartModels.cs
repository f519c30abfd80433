// Stand-in for the BlazorBootstrap NuGet package (not the real library), written for the RenbeNor project.
using System.Collections;

namespace BlazorBootstrap;

/// <summary>Labels and datasets handed to a chart.</summary>
public class ChartData
{
    public List<string> Labels { get; set; }
    public List<IChartDataset> Datasets { get; set; }
}

/// <summary>A dataset of any chart type.</summary>
public interface IChartDataset
{
}

/// <summary>One series of bars; value i belongs to label i.</summary>
public class BarChartDataset : IChartDataset
{
    public string Label { get; set; }

    /// <summary>The numbers of the series (e.g. a List&lt;int&gt; or List&lt;double&gt;).</summary>
    public IEnumerable Data { get; set; }

    public List<string> BackgroundColor { get; set; }
    public List<string> BorderColor { get; set; }
}

/// <summary>Options of a bar chart.</summary>
public class BarChartOptions
{
    public bool Responsive { get; set; }
    public Interaction Interaction { get; set; }
}

/// <summary>How chart elements are picked for hover and tooltips.</summary>
public class Interaction
{
    public InteractionMode Mode { get; set; }
}

public enum InteractionMode
{
    /// <summary>All items at the same index (one bar per dataset).</summary>
    Index
}
