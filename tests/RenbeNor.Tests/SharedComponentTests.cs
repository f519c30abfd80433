using Bunit;
using RenbeNor.Components.Autocomplete;
using RenbeNor.Components.Notification;

namespace RenbeNor.Tests;

public class SharedComponentTests
{
    [Fact]
    public void DeletePopupConfirmsAndAutocompletePicksWhatTheSearchFound()
    {
        using var context = new BunitContext();
        var confirmed = false;
        var popup = context.Render<DeleteConfirmationPopup>(p => p
            .Add(x => x.ShowConfirmation, true)
            .Add(x => x.OnConfirmationDelete, (bool _) => confirmed = true));
        popup.Find("button.delete-yes").Click();
        Assert.True(confirmed);

        string[] skills = ["C#", "Go", "Rust"];
        IList<string> picked = new List<string>();
        var box = context.Render<Autocomplete<string, string>>(p => p
            .Add(x => x.SearchMethod, text => Task.FromResult(skills.Where(s => s.Contains(text, StringComparison.OrdinalIgnoreCase))))
            .Add(x => x.Values, picked)
            .Add(x => x.ValuesChanged, (IList<string> values) => picked = values)
            .Add(x => x.ResultTemplate, skill => skill));
        box.Find("input").Input("o");
        Assert.Equal(["Go"], box.FindAll(".autocomplete-result").Select(b => b.TextContent.Trim()));
        box.Find(".autocomplete-result").MouseDown();
        Assert.Equal(["Go"], picked);
    }
}
