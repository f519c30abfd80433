// Stand-in for the BlazorBootstrap NuGet package (not the real library), written for the RenbeNor project.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorBootstrap;

/// <summary>
/// A bootstrap-styled &lt;input type="date"&gt; bound through Value / ValueChanged.
/// TValue may be DateOnly, DateOnly?, DateTime or DateTime?. Inside an EditForm it reports
/// changes to the cascading EditContext and shows its validation css classes.
/// </summary>
public class DateInput<TValue> : ComponentBase, IDisposable
{
    private const string DateFormat = "yyyy-MM-dd";

    private static readonly Type UnderlyingType = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
    private static readonly bool IsNullable = Nullable.GetUnderlyingType(typeof(TValue)) != null;

    private EditContext subscribedEditContext;
    private FieldIdentifier fieldIdentifier;
    private bool hasField;

    [CascadingParameter] private EditContext EditContext { get; set; }

    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }

    /// <summary>When true, Min and Max are applied to the input and chosen values are kept inside them.</summary>
    [Parameter] public bool EnableMinMax { get; set; }
    [Parameter] public TValue Min { get; set; }
    [Parameter] public TValue Max { get; set; }
    [Parameter] public bool Disabled { get; set; }

    protected override void OnParametersSet()
    {
        if (UnderlyingType != typeof(DateTime) && UnderlyingType != typeof(DateOnly))
            throw new InvalidOperationException($"DateInput does not support the type '{typeof(TValue)}'. Use DateOnly, DateOnly?, DateTime or DateTime?.");

        hasField = ValueExpression != null;
        if (hasField)
            fieldIdentifier = FieldIdentifier.Create(ValueExpression);

        if (!ReferenceEquals(subscribedEditContext, EditContext))
        {
            if (subscribedEditContext != null)
                subscribedEditContext.OnValidationStateChanged -= OnValidationStateChanged;
            subscribedEditContext = EditContext;
            if (subscribedEditContext != null)
                subscribedEditContext.OnValidationStateChanged += OnValidationStateChanged;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var css = "form-control";
        if (EditContext != null && hasField)
        {
            var fieldCss = EditContext.FieldCssClass(fieldIdentifier);
            if (!string.IsNullOrEmpty(fieldCss))
                css += " " + fieldCss;
        }

        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "date");
        builder.AddAttribute(2, "class", css);
        builder.AddAttribute(3, "value", Format(Value));
        if (EnableMinMax)
        {
            var min = Format(Min);
            var max = Format(Max);
            if (min != null) builder.AddAttribute(4, "min", min);
            if (max != null) builder.AddAttribute(5, "max", max);
        }
        builder.AddAttribute(6, "disabled", Disabled);
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.CloseElement();
    }

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        var text = e?.Value?.ToString();
        TValue newValue;
        if (string.IsNullOrWhiteSpace(text))
        {
            if (!IsNullable)
                return; // a non-nullable date cannot be cleared; the old value stays
            newValue = default;
        }
        else if (!TryParse(text, out newValue))
        {
            return;
        }

        if (EnableMinMax && ToDateTime(newValue) is DateTime chosen)
        {
            if (ToDateTime(Min) is DateTime min && chosen.Date < min.Date)
                newValue = Min;
            else if (ToDateTime(Max) is DateTime max && chosen.Date > max.Date)
                newValue = Max;
        }

        Value = newValue;
        await ValueChanged.InvokeAsync(newValue);
        if (EditContext != null && hasField)
            EditContext.NotifyFieldChanged(fieldIdentifier);
    }

    private static DateTime? ToDateTime(TValue value) => value switch
    {
        DateTime dt => dt,
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        _ => null
    };

    private static string Format(TValue value) => value switch
    {
        DateTime dt => dt.ToString(DateFormat, CultureInfo.InvariantCulture),
        DateOnly d => d.ToString(DateFormat, CultureInfo.InvariantCulture),
        _ => null
    };

    private static bool TryParse(string text, out TValue value)
    {
        value = default;
        if (!DateOnly.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            return false;
        object boxed = UnderlyingType == typeof(DateOnly) ? date : date.ToDateTime(TimeOnly.MinValue);
        value = (TValue)boxed;
        return true;
    }

    private void OnValidationStateChanged(object sender, ValidationStateChangedEventArgs e) => StateHasChanged();

    public void Dispose()
    {
        if (subscribedEditContext != null)
            subscribedEditContext.OnValidationStateChanged -= OnValidationStateChanged;
    }
}
