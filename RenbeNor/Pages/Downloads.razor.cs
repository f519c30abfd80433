/*
 * A routable page at /generate-pdf with one button whose click asks the browser, through
 * JavaScript interop, to run a global generatePdf function. That function builds a one-page PDF
 * with PDFLib, wraps the saved bytes in a Blob, and triggers a download named document.pdf through
 * a temporary link.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Requests.Download;
using RenbeNor.Domain.Models.Requests.DownloadApplication;
using RenbeNor.Domain.Models.Responses.Download;
using RenbeNor.Infrastructure.Services.Api;
using RenbeNor.Infrastructure.Services.DownloadCertificate;

namespace RenbeNor.Pages
{
    [Route("/generate-pdf")]
    public class Generate : ComponentBase
    {
        /// <summary>
        /// Set by the framework through injection; the null! initializer only silences the nullable
        /// warning until then.
        /// </summary>
        [Inject] private IJSRuntime JS { get; set; } = null!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<h3>Generate and Download PDF</h3>\r\n\r\n");
            __builder.OpenElement(1, "button");
            __builder.AddAttribute(2, "class", "btn btn-primary");
            // The handler is wrapped in an EventCallback bound to this component, so Blazor
            // re-renders the page after the click's task completes.
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GenerateAndDownloadPdf));
            __builder.AddContent(4, "Generate and Download PDF");
            __builder.CloseElement();
            // Scripts added through markup in a component are not run by Blazor, so generatePdf
            // (js/app.js) and PDFLib (lib/pdf-lib, from npm) are loaded by index.html.
            // Page is 600 by 400 points; text sits at x 50 and y = 200 + 15 = 215, lifted by half
            // the 30-point font size.
            __builder.AddMarkupContent(6, "<script>\r\n    async function generatePdf() {\r\n        const { PDFDocument, rgb } = window.PDFLib;\r\n        const doc = await PDFDocument.create();\r\n        const page = doc.addPage([600, 400]);\r\n        const { width, height } = page.getSize();\r\n        const font = await doc.embedFont(PDFLib.StandardFonts.Helvetica);\r\n        const fontSize = 30;\r\n        page.drawText('Hello, world!', {\r\n            x: 50,\r\n            y: height / 2 + fontSize / 2,\r\n            size: fontSize,\r\n            font,\r\n            color: rgb(0, 0.53, 0.71),\r\n        });\r\n        const pdfBytes = await doc.save();\r\n        const blob = new Blob([pdfBytes], { type: 'application/pdf' });\r\n        const url = URL.createObjectURL(blob);\r\n        const link = document.createElement('a');\r\n        link.href = url;\r\n        link.download = 'document.pdf';\r\n        link.click();\r\n    }\r\n</script>");
        }

        private async Task GenerateAndDownloadPdf()
        {
            // InvokeVoidAsync looks up generatePdf by name on window and awaits its promise; if no
            // such function exists, the awaited call throws a JSException.
            await JS.InvokeVoidAsync("generatePdf");
        }
    }
}
