/*
 * Builds the application's root UI in code and loads the signed-in user's profile. The outermost
 * layer is an authentication cascade. Inside it, a cascading string named "ManagerId" wraps the
 * router and a toast host. Matched routes render through AuthorizeRouteView with _Layout.
 * Unmatched routes get a not-found message, and denied routes get either the login page or an
 * access-denied view. On start it subscribes to admin-service and authentication-state events.
 * Admin changes refresh the cascaded manager id and re-render, while sign-in changes reload the
 * profile into the static Helper fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;using Microsoft.AspNetCore.Components.Web;using Microsoft.AspNetCore.Components.Forms;using RenbeNor.Pages.Account;using RenbeNor.Components.Notification;using RenbeNor.Domain.Models.Toastr;using RenbeNor.Layout.Auth;using System.Net.Http;using System.Net.Http.Json;using Microsoft.AspNetCore.Components.Authorization;using Microsoft.AspNetCore.Components.Web.Virtualization;using Microsoft.AspNetCore.Http;using Microsoft.JSInterop;using RenbeNor;using RenbeNor.Pages.Common.AccessDenied;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using RenbeNor.Infrastructure.Services.Admin;
using BlazorBootstrap;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Application.Helpers.Global;

namespace RenbeNor;

/// <summary>
/// Root component with no .razor markup of its own; its whole tree comes from BuildRenderTree
/// below.
/// </summary>
public class App : ComponentBase
{
        
    [Inject]
    private AuthenticationStateProvider authenticationStateProvider { get; set; }
    [Inject]
    protected IUserProfileService userProfileService{ get; set; }
    /// <summary>
    /// Cascaded to every routed page under the name "ManagerId". It stays null until the admin
    /// service first raises OnChange.
    /// </summary>
    public string managerId { get; set; }
    [Inject]
    private AdminService adminService { get; set; }
    [Inject]
    private RenbeNor.Infrastructure.Services.SyncUserProfileService syncUserProfileService { get; set; }
    IDisposable _onChangeSubscription;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals in source order so the renderer can diff frames
        // between renders. Keep them constant and unique when editing.
        builder.OpenComponent<CascadingAuthenticationState>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(authBuilder =>
        {
            authBuilder.OpenComponent<CascadingValue<string>>(2);
            // The value is read at render time. The new manager id reaches descendants only
            // because HandleOnChange calls StateHasChanged after assigning it.
            authBuilder.AddAttribute(3, "Value", managerId);
            authBuilder.AddAttribute(4, "Name", "ManagerId");
            authBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(valueBuilder =>
            {
                valueBuilder.OpenComponent<Router>(6);
                valueBuilder.AddAttribute(7, "AppAssembly", typeof(App).Assembly);
                valueBuilder.AddAttribute(8, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder =>
                {
                    foundBuilder.OpenComponent<AuthorizeRouteView>(9);
                    foundBuilder.AddAttribute(10, "RouteData", routeData);
                    foundBuilder.AddAttribute(11, "DefaultLayout", typeof(_Layout));
                    foundBuilder.AddAttribute(12, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => deniedBuilder =>
                    {
                        // The comparison with false is on a nullable bool. If User or Identity is
                        // null the result is null, not false, so the else branch shows
                        // AccessDenied instead of LoginPage.
                        if (context.User?.Identity?.IsAuthenticated == false)
                        {
                            deniedBuilder.OpenComponent<LoginPage>(13);
                            deniedBuilder.CloseComponent();
                        }
                        else
                        {
                            deniedBuilder.OpenComponent<PageTitle>(14);
                            deniedBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(16, "Not Authorized")));
                            deniedBuilder.CloseComponent();
                            deniedBuilder.OpenComponent<LayoutView>(17);
                            deniedBuilder.AddAttribute(18, "Layout", typeof(_Layout));
                            deniedBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(layoutBuilder =>
                            {
                                layoutBuilder.OpenComponent<Pages.Common.AccessDenied.AccessDenied>(20);
                                layoutBuilder.CloseComponent();
                            }));
                            deniedBuilder.CloseComponent();
                        }
                    }));
                    foundBuilder.CloseComponent();
                    // Rendered after the route view, so after each navigation focus goes to the
                    // first h1 on the new page.
                    foundBuilder.OpenComponent<FocusOnNavigate>(21);
                    foundBuilder.AddAttribute(22, "RouteData", routeData);
                    foundBuilder.AddAttribute(23, "Selector", "h1");
                    foundBuilder.CloseComponent();
                }));
                valueBuilder.AddAttribute(24, "NotFound", (RenderFragment)(notFoundBuilder =>
                {
                    notFoundBuilder.OpenComponent<PageTitle>(25);
                    notFoundBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(27, "Not found")));
                    notFoundBuilder.CloseComponent();
                    notFoundBuilder.OpenComponent<LayoutView>(28);
                    notFoundBuilder.AddAttribute(29, "Layout", typeof(_Layout));
                    notFoundBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(layoutBuilder =>
                        layoutBuilder.AddMarkupContent(31, "<p role=\"alert\">Sorry, there's nothing at this address.</p>")));
                    notFoundBuilder.CloseComponent();
                }));
                valueBuilder.CloseComponent();
                // A sibling of Router rather than a child, so route changes don't replace it and
                // queued toasts stay visible.
                valueBuilder.OpenComponent<ToastNotifications>(32);
                valueBuilder.AddAttribute(33, "AutoHide", true);
                valueBuilder.AddAttribute(34, "StackLength", 3);
                valueBuilder.AddAttribute(35, "Placement", Domain.Models.Toastr.ToastPlacement.TopRight);
                valueBuilder.CloseComponent();
            }));
            authBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {        
        // Subscribed before the first await, so a change raised while the profile is still loading
        // is not missed.
        adminService.OnChange += async () => await HandleOnChange();
        // A sign-in after the start loads the new user's profile too.
        authenticationStateProvider.AuthenticationStateChanged += async _ => { await GetUserProfileData(); syncUserProfileService.SyncProfile(); };
        // Initial load for a user already signed in when the app starts.
        await GetUserProfileData();
    }

    private async Task HandleOnChange()
    {
        // Reads the selection stored under the "Manager" key and replaces the cascaded value.
        managerId = await adminService.GetSelectedManager("Manager");

        // OnChange can fire outside the renderer's synchronization context. InvokeAsync moves the
        // re-render onto it.
        await InvokeAsync(StateHasChanged);
    }
    private async Task GetUserProfileData()
    {
        // For a signed-out user the id is null or empty, so no profile request is made and
        // Helper's fields keep their current values.
        var userId = await Helper.GetUserIdAsync(authenticationStateProvider);
        if(!string.IsNullOrEmpty(userId))
        {
            var response = await userProfileService.GetUserProfileAsync();
            // A null Model or a null UserProfile leaves both fields untouched. When a profile is
            // present, both fields are set together from the same response.
            if(response.Model?.UserProfile != null)
            {
                // Static fields shared by the whole app; TopBar.GetInitials reads
                // userProfileDetails.
                Helper.canEditStatus = response.Model.UserProfile.canEditStatus;
                Helper.userProfileDetails = response.Model.UserProfile;
            }


        }
    }
    /// <summary>
    /// Disposes the subscription if one was stored, then clears the manager selection and then the
    /// department, awaiting each in turn.
    /// </summary>
    public async void Dispose()
    {
        _onChangeSubscription?.Dispose();
        await adminService.ClearManagerAsync();
        await adminService.ClearDepartMentAsync();        

    }
    
}
