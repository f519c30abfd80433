/*
 * Thin wrappers that each forward one call by name to a JavaScript function and return its
 * ValueTask; a name missing in the page's scripts makes the call throw a JSException.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace RenbeNor.Application.Interop.JsInterop
{
    /// <summary>
    /// The pages' calls into the app's JavaScript (wwwroot/js/app.js) for bootstrap modals and
    /// off-canvas panels, file downloads and printing.
    /// </summary>
    public class JSInterop(IJSRuntime jsRuntime)
    {
        public ValueTask CloseModal(ElementReference modal) => jsRuntime.InvokeVoidAsync("closeModal", modal);
        public ValueTask CloseOffCanvas(ElementReference offCanvas) => jsRuntime.InvokeVoidAsync("closeOffCanvas", offCanvas);
        /// <summary>
        /// Unlike CloseModal and CloseOffCanvas, these two take the element's id string rather than
        /// an ElementReference.
        /// </summary>
        public ValueTask OpenUpSertStatusModal(string modalId) => jsRuntime.InvokeVoidAsync("showModalById", modalId);
        public ValueTask HideUpsertStatusModal(string modalId) => jsRuntime.InvokeVoidAsync("hideModalById", modalId);
        /// <summary>
        /// base64Content is the whole file base64-encoded, as ExportExcelFile passes the workbook
        /// bytes.
        /// </summary>
        public ValueTask SaveAsFileAsync(string fileName, string base64Content) => jsRuntime.InvokeVoidAsync("saveAsFile", fileName, base64Content);
        public ValueTask PrintDocumentAsync(string elementId) => jsRuntime.InvokeVoidAsync("printDocument", elementId);
        public ValueTask GridOrListView() => jsRuntime.InvokeVoidAsync("gridOrListView");
    }
}
