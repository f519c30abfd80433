/*
 * A layout that wraps every page body in a plain div and, while its one-second startup delay runs,
 * also renders a full-screen loader image above it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;

namespace RenbeNor.Layout.Auth
{
    public class _Layout : LayoutComponentBase
    {
        private bool IsLoading = false;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (IsLoading)
            {
                __builder.AddMarkupContent(0, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
            }
            __builder.OpenElement(1, "div");
            __builder.AddContent(2, Body);
            __builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadData();
        }

        private async Task LoadData()
        {
            // Set before the awaited delay so the render Blazor does while initialization is still
            // pending includes the loader; finally clears it for the render that follows.
            IsLoading = true;
            try
            {
                await Task.Delay(1000);
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
