/*
 * Supplies the top bar's user initials from the profile that App caches in the static
 * Helper.userProfileDetails. Before that profile loads, the result is empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;using System.Net.Http;using System.Net.Http.Json;using Microsoft.AspNetCore.Components.Forms;using Microsoft.AspNetCore.Components.Routing;using Microsoft.AspNetCore.Components.Web;using Microsoft.AspNetCore.Components.Web.Virtualization;using Microsoft.AspNetCore.Http;using Microsoft.JSInterop;using Microsoft.Extensions.Logging;using RenbeNor;using RenbeNor.Layout;using RenbeNor.Layout.TopBar;
using BlazorBootstrap;
using RenbeNor.Components.Notification;
using RenbeNor.Domain.AddComponent;
using RenbeNor.Domain.ToDoList;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Helpers.Global;
using RenbeNor.Helpers.Global;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Comments;
using RenbeNor.Domain.Models.UserProfile;

namespace RenbeNor.Layout.TopBar
{
    public partial class TopBar
    {
      /// <summary>
      /// Keeps every uppercase letter in order. For example, "Ann McNeil" gives "AMN" and "ann"
      /// gives "". A missing profile or user name also gives "".
      /// </summary>
      private string GetInitials()
    {
            var userName = RenbeNor.Application.Helpers.CurrentUser.Helper.userProfileDetails?.UserName;
          
       
        return userName!= null ? string.Concat(userName.Where(char.IsUpper)) : "";
    }
    }
}
