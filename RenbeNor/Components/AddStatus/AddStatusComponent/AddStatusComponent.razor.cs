using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;using Microsoft.AspNetCore.Components.Forms;using System.Net.Http;using System.Net.Http.Json;using Microsoft.AspNetCore.Components.Authorization;using Microsoft.AspNetCore.Components.Routing;using Microsoft.AspNetCore.Components.Web.Virtualization;using Microsoft.AspNetCore.Http;using Microsoft.JSInterop;using RenbeNor;using RenbeNor.Components.AddStatus.AddStatusComponent;
using BlazorBootstrap;

namespace RenbeNor.Components.AddStatus.AddStatusComponent
{
    public partial class AddStatusComponent
    {



    }
}
