/*
 * Tests two shared components and one browser script on their own, without the backend. The first
 * test drives the delete confirmation popup and the autocomplete through a plain bUnit context.
 * The second runs the app's JavaScript under node with a stubbed DOM and compares what the script
 * hands to .NET.
 */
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
        // ShowConfirmation true makes the popup render its buttons; the callback records that the
        // yes button confirmed.
        var popup = context.Render<DeleteConfirmationPopup>(p => p
            .Add(x => x.ShowConfirmation, true)
            .Add(x => x.OnConfirmationDelete, (bool _) => confirmed = true));
        popup.Find("button.delete-yes").Click();
        Assert.True(confirmed);

        string[] skills = ["C#", "Go", "Rust"];
        IList<string> picked = new List<string>();
        // The search ignores case: of C#, Go and Rust only Go contains o, so exactly one result is
        // listed.
        var box = context.Render<Autocomplete<string, string>>(p => p
            .Add(x => x.SearchMethod, text => Task.FromResult(skills.Where(s => s.Contains(text, StringComparison.OrdinalIgnoreCase))))
            .Add(x => x.Values, picked)
            .Add(x => x.ValuesChanged, (IList<string> values) => picked = values)
            .Add(x => x.ResultTemplate, skill => skill));
        box.Find("input").Input("o");
        Assert.Equal(["Go"], box.FindAll(".autocomplete-result").Select(b => b.TextContent.Trim()));
        // Mousedown, not click, is what picks a result and raises ValuesChanged.
        box.Find(".autocomplete-result").MouseDown();
        Assert.Equal(["Go"], picked);
    }

    [Fact]
    public void TheStatusFormsHourBoxesReportATimeOnlyWhenItChanged()
    {
        // wwwroot/js/app.js run by node with the two DOM calls it makes; the form records what it is handed.
        var appJs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "RenbeNor", "wwwroot", "js", "app.js"));
        // Stubs getElementById with a store of boxes and addEventListener with a no-op. It runs
        // app.js in the global context so its functions can be called, then blurs the offline box
        // untouched. After that it types 1 and then clears the fixed box, with input and blur each
        // time.
        const string script = """
            const boxes = {}, calls = [], box = id => boxes[id] ??= { value: '', dataset: {} };
            global.window = global; global.document = { getElementById: box, addEventListener() {} };
            require('vm').runInThisContext(require('fs').readFileSync(process.argv[1], 'utf8'));
            loadTriggers('MyStatusUpSertModal', { invokeMethodAsync: (method, id, value) => calls.push(id + '=' + value) });
            formatTimeOnBlur('offlineHoursupdate');
            for (const typed of ['1', '']) { box('fixedHoursupdate').value = typed; formatTimeOnInput('fixedHoursupdate'); formatTimeOnBlur('fixedHoursupdate'); }
            console.log(calls.join(','));
            """;
        // Needs node on the PATH; the script's path follows -e and arrives as process.argv[1].
        var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node", ["-e", script, appJs]) { RedirectStandardOutput = true })!;
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // child while the test waits on it.
        string output = node.StandardOutput.ReadToEnd().Trim();
        node.WaitForExit();

        Assert.Equal("fixedHoursupdate=01:00,fixedHoursupdate=", output); // the empty box passed through is not handed over
    }
}
