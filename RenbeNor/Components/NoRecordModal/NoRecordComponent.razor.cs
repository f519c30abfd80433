/*
 * Renders an empty-state panel: a wrapper div that is always present and, when HasRecords is
 * false, a search icon with MainMessage and SubMessage beneath it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RenbeNor.Components.NoRecordModal;

public class NoRecordComponent : ComponentBase
{
    [Parameter]
    public bool HasRecords { get; set; }
    [Parameter]
    public string MainMessage { get; set; } = "No Record Found";
    [Parameter]
    public string SubMessage { get; set; } = "Try adjusting your search criteria or come back later!";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "no-record-wrapper");

        // With HasRecords true the wrapper renders empty. Because HasRecords defaults to false,
        // the message shows unless the parent passes true, using the default texts for any message
        // left unset.
        if (!HasRecords)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "no-record-content");
            builder.AddMarkupContent(4, "<div class=\"animated-icon\"><i class=\"fas fa-search\"></i></div>");

            builder.OpenElement(5, "p");
            builder.AddAttribute(6, "class", "NotFoundText");
            builder.AddContent(7, MainMessage);
            builder.CloseElement();

            builder.OpenElement(8, "p");
            builder.AddAttribute(9, "class", "NotFoundSubText");
            builder.AddContent(10, SubMessage);
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
