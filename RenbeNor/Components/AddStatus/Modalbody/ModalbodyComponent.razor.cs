using Microsoft.AspNetCore.Components;
using RenbeNor.Domain.AddComponent;
using Microsoft.AspNetCore.Components.Web;using Microsoft.AspNetCore.Components.Forms;using System.Net.Http;using System.Net.Http.Json;using Microsoft.AspNetCore.Components.Authorization;using Microsoft.AspNetCore.Components.Routing;using Microsoft.AspNetCore.Components.Web.Virtualization;using Microsoft.AspNetCore.Http;using Microsoft.JSInterop;using RenbeNor;using RenbeNor.Components.AddStatus.Modalbody;using RenbeNor.Domain.AddStatus;using RenbeNor.Domain.FetchCommentsByTask;using RenbeNor.Domain.ToDoList;using RenbeNor.Helpers.Global;
using BlazorBootstrap;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Helpers.Global;
using RenbeNor.Application.Helpers.Global;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Services.FileHandling.Intefaces;


namespace RenbeNor.Components.AddStatus.Modalbody
{
    public partial class ModalbodyComponent
    {


    }
}
