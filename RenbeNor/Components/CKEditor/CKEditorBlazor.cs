/*
 * Wraps a textarea as a form input whose editing is handed over to a JavaScript editor. After the
 * first render it calls CKEditorInterop.init with the element id, the image upload URL, a .NET
 * reference to itself and the disabled flag. The script then reports each edit back through
 * EditorDataChanged, which writes it into CurrentValue. Every later render only pushes IsDisabled
 * to the script, and disposal asks the script to destroy the editor for the same id.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace RenbeNor.Components.CKEditor
{
    public class CKEditorBlazor : InputTextArea
    {
        /// <summary>
        /// A GUID with its hyphens removed, lowercased, so each instance has its own default
        /// element id even when several editors share a page.
        /// </summary>
        private readonly string uid = Guid.NewGuid().ToString().ToLower().Replace("-", "");

        [Inject] private IJSRuntime JSRuntime { get; set; } = null;


        /// <summary>
        /// AdditionalAttributes are added first, so the explicit id, rows, class, value and
        /// disabled attributes that follow win over same-named splatted ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "textarea");
            __builder.AddMultipleAttributes(1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<KeyValuePair<string, object>>>((IEnumerable<KeyValuePair<string, object>>)base.AdditionalAttributes));
            // This must be the same Id passed to the script, because the interop finds the
            // textarea by this id.
            __builder.AddAttribute(2, "id", Id);
            __builder.AddAttribute(3, "rows", "20");
            __builder.AddAttribute(4, "class", CssClass);
            __builder.AddAttribute(5, "value", CurrentValue);
            __builder.AddAttribute(6, "disabled", IsDisabled);

            __builder.CloseElement();
        }

        [Parameter]
        public bool IsDisabled { get; set; } = false;        

        /// <summary>
        /// A unique identifier for the textarea element.
        /// </summary>
        /// <remarks>If not specified, will generate a unique identifier. Important when you have 2 or more editors.</remarks>
        [Parameter] public string Id { get => _id ?? $"CKEditor_{uid}"; set => _id = value; }
        /// <summary>
        /// While this is null, Id returns "CKEditor_" followed by the 32-character uid.
        /// </summary>
        private string _id;

        /// <summary>
        /// The url to where the image should be posted.
        /// </summary>
        [Parameter]
        public string UrlToPostImage { get; set; }


        /// <summary>
        /// The textarea only exists in the DOM after the first render, so init runs there. The
        /// DotNetObjectReference lets the script call EditorDataChanged. Later re-renders, for
        /// example after a parent flips IsDisabled, only resync the disabled state.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
                if (firstRender)
                {
                    await JSRuntime.InvokeVoidAsync("CKEditorInterop.init", Id, UrlToPostImage, DotNetObjectReference.Create(this), IsDisabled);
                }
                else
                {
                await JSRuntime.InvokeVoidAsync("CKEditorInterop.updateDisabledState", Id, IsDisabled);
                }
            
            await base.OnAfterRenderAsync(firstRender);

        }


        [JSInvokable]
        public Task EditorDataChanged(string data)
        {
            // Assigning CurrentValue goes through InputBase, which raises ValueChanged and
            // notifies the EditContext so that validation sees the editor's HTML.
            CurrentValue = data;
            StateHasChanged();
            return Task.CompletedTask;
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the script-side editor for this Id before the base class detaches from the
            // EditContext.
            JSRuntime.InvokeVoidAsync("CKEditorInterop.destroy", Id);
            
            base.Dispose(disposing);
        }

    }
}
