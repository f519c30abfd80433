/*
 * Renders two static pages without the backend: the checklist must show 40 points, and Generate's
 * button must invoke the generatePdf JS function.
 */
using Bunit;
using RenbeNor.Pages;
using RenbeNor.Pages.Common.QAChecklist;

namespace RenbeNor.Tests;

public class FixedPagesTests
{
    [Fact]
    public void ChecklistListsItsPointsAndGeneratePdfAsksTheBrowserForThePdf()
    {
        using var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        Assert.Equal(40, context.Render<QAChecklists>().FindAll(".QA-checklist li").Count);

        context.Render<Generate>().Find("button").Click();
        context.JSInterop.VerifyInvoke("generatePdf");
    }
}
