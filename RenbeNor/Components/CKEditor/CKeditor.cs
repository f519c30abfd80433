using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using RenbeNor.Application.Interop.JsInterop;

namespace RenbeNor.Components.CKEditor
{
    /// <summary>
    /// Wraps an InputTextArea and hands it to a script-side CKEditor; edits come back through
    /// UpdateValue.
    /// </summary>
    public class CKeditor : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputTextArea>(0);
            __builder.AddComponentParameter(1, "rows", "20");
            __builder.AddComponentParameter(2, "class", "form-control w-100");
            __builder.AddComponentParameter(3, "id", EditorId);
            __builder.AddComponentParameter(4, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Value));
            // The inner textarea's edits write straight into Value without raising this
            // component's ValueChanged.
            __builder.AddComponentParameter(5, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value = __value, Value))));
            __builder.AddComponentParameter(6, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((() => Value)));
            __builder.CloseComponent();
        }

        [Parameter]
        public string Value { get; set; } // The value displayed in the textarea
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; } // Used for two-way binding
        [Inject] protected IJSRuntime jSRuntime { get; set; }
        private JSInterop jsInterop { get; set; }
        [Parameter]
        public string EditorId { get; set; } // ID for the editor instance

        [Inject] private IJSRuntime JSRuntime { get; set; } = null;

        // Initialize the CKEditor after rendering
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Call JavaScript to initialize CKEditor using its element ID
                await jSRuntime.InvokeVoidAsync("initializeCKEditor", EditorId, DotNetObjectReference.Create(this));
            }
        }

        // This method will be called by JavaScript when data changes
        [JSInvokable("UpdateValue")]
        public async Task UpdateValue(string value)
        {
            Value = value; // Update the .NET variable with new HTML content
            // This is the only path that notifies the parent of new editor HTML.
            await ValueChanged.InvokeAsync(value); // Trigger two-way binding update
        }
    }
}
