/*
 * Declares a component whose BuildRenderTree adds no frames, so rendering it produces no output at
 * all.
 */
using BlazorBootstrap;using Microsoft.AspNetCore.Components;using Microsoft.AspNetCore.Components.Forms;using Microsoft.AspNetCore.Components.Routing;using Microsoft.AspNetCore.Components.Web;using Microsoft.AspNetCore.Components.Web.Virtualization;using Microsoft.JSInterop;using RenbeNor;using RenbeNor.Components.Notification;using RenbeNor.Domain.Models.Toastr;
using Microsoft.AspNetCore.Components.Rendering;

namespace RenbeNor
{
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
