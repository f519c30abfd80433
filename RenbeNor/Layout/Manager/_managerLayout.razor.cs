/*
 * A page shell for signed-in staff that renders an open-leads banner hidden in print, the top bar,
 * the side menu, the page body and a footer inside a body element whose class list follows three
 * flags. OnInitializedAsync decides whether the user holds one of five roles and loads that user's
 * open-lead count, and both decide whether the banner appears inside an AuthorizeView gated by a
 * named policy. TopBar and NavMenu receive callbacks that flip the sidebar flags and re-render the
 * shell. The admin service is initialized at startup and again whenever parameters are set.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Infrastructure.Services.Admin;
using System;
using System.Threading.Tasks;

namespace RenbeNor.Layout.Manager
{
    using TopBar = RenbeNor.Layout.TopBar.TopBar;
    public class _managerLayout : LayoutComponentBase
    {
        /// <summary>
        /// Initialized in both OnInitializedAsync and OnParametersSetAsync; on first load both
        /// lifecycle methods run, so InitializeAsync is called twice.
        /// </summary>
        [Inject]
        public AdminService hODService { get; set; }

        [Inject]
        public ILeadService leadService { set; get; }

        private bool IsLoading = false;

        /// <summary>
        /// Two injected properties share this service type; the role check reads this capitalized
        /// one, and the user-id lookup receives the lowercase one.
        /// </summary>
        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        private AuthenticationStateProvider authenticationStateProvider { get; set; }

        /// <summary>
        /// True only when the user is authenticated and in one of the five roles checked in
        /// OnInitializedAsync; it adds the message_on_top class and is one of two conditions for
        /// the banner.
        /// </summary>
        private bool IsAdminUser { get; set; } = false;

        /// <summary>
        /// Stays 0 when the lead service returns no model, which keeps the banner hidden.
        /// </summary>
        private int leadsCount { get; set; } = 0;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<style>\r\n    /* Styles for print */\r\n    @media print {\r\n        .no-print {\r\n            display: none;\r\n        }\r\n    }\r\n</style>\r\n");
            __builder.OpenElement(1, "body");
            // Each flag adds its class or an empty string, so spaces may repeat; with only
            // IsSideNavbarToggle true the value is 'app sidebar-mini ltr light-mode
            // sidenav-toggled  ', which browsers read as five classes.
            __builder.AddAttribute(2, "class", "app sidebar-mini ltr light-mode " + (IsSideNavbarToggle ? "sidenav-toggled" : "") + " " + (IsHoverOnSideNavbar ? "sidenav-toggled-open" : "") + " " + (IsAdminUser ? "message_on_top" : ""));
            if (IsLoading)
            {
                __builder.AddMarkupContent(3, "<div id=\"global-load\"></div>");
            }

            // The fragment ignores its authentication-state argument and checks the layout's own
            // fields; sequence numbers 7 to 16 belong to its nested builder, not to the outer one.
            RenderFragment<AuthenticationState> leadNotification = context => __builder2 =>
            {
                if (IsAdminUser && leadsCount != 0)
                {
                    __builder2.OpenElement(7, "div");
                    __builder2.AddAttribute(8, "class", "notification_message no-print");
                    __builder2.OpenElement(9, "div");
                    __builder2.AddAttribute(10, "class", "notification_text");
                    __builder2.OpenElement(11, "span");
                    __builder2.AddMarkupContent(12, "<span class=\"icon\"><svg xmlns=\"http://www.w3.org/2000/svg\" id=\"Layer_1\" data-name=\"Layer 1\" viewBox=\"0 0 24 24\" width=\"512\" height=\"512\"><path d=\"M23.64,18.1L14.24,2.28c-.47-.8-1.3-1.28-2.24-1.28s-1.77,.48-2.23,1.28L.36,18.1h0c-.47,.82-.47,1.79,0,2.6s1.31,1.3,2.24,1.3H21.41c.94,0,1.78-.49,2.24-1.3s.46-1.78-.01-2.6Zm-10.64-.1h-2v-2h2v2Zm0-4h-2v-6h2v6Z\"></path></svg></span>There are still ");
                    __builder2.OpenElement(13, "strong");
                    __builder2.AddContent(14, leadsCount);
                    __builder2.CloseElement();
                    __builder2.AddContent(15, " open leads. Please do the needful as soon as possible.");
                    __builder2.AddMarkupContent(16, "<a href=\"/LeadsTracker\">view</a>");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
            };

            // AuthorizeView renders leadNotification only when the user satisfies the
            // IsAdminBDMTLHODPM policy, so the banner needs that policy as well as IsAdminUser and
            // a non-zero count.
            __builder.OpenComponent<AuthorizeView>(4);
            __builder.AddComponentParameter(5, "Policy", "IsAdminBDMTLHODPM");
            __builder.AddAttribute(6, "ChildContent", leadNotification);
            __builder.CloseComponent();
            __builder.AddMarkupContent(17, "\r\n    \r\n\r\n    ");
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", "page");
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "page-main");
            // TopBar raises ToggleSidenavbar to flip IsSideNavbarToggle; NavMenu raises the two
            // hover callbacks on pointer enter and leave.
            __builder.OpenComponent<TopBar>(22);
            __builder.AddComponentParameter(23, "ToggleSidenavbar", EventCallback.Factory.Create(this, ToggleSideNavBar));
            __builder.CloseComponent();
            __builder.AddMarkupContent(24, "\r\n            \r\n            \r\n            ");
            __builder.OpenComponent<NavMenu>(25);
            __builder.AddComponentParameter(26, "OpenSideNavbaronHover", EventCallback.Factory.Create(this, OpenSideNavBarOnHover));
            __builder.AddComponentParameter(27, "CollapseOutSideNavbaronHover", EventCallback.Factory.Create(this, CollapseOutSideNavbarOnHover));
            __builder.CloseComponent();
            __builder.AddMarkupContent(28, "\r\n            \r\n            \r\n            ");
            __builder.OpenElement(29, "div");
            __builder.AddAttribute(30, "class", "main-content app-content mt-0");
            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "side-app");
            __builder.OpenElement(33, "div");
            __builder.AddAttribute(34, "class", "main-container container-fluid");
            __builder.AddMarkupContent(35, "<br>\r\n                        <br>\r\n                        <br>\r\n                        ");
            // Page content goes inside the innermost container after three line breaks; the five
            // CloseElement calls below close the container, side-app, main-content, page-main and
            // page divs in that order.
            __builder.AddContent(36, Body);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(37, "\r\n    \r\n    ");
            __builder.AddMarkupContent(38, "<footer class=\"footer\"><div class=\"container\"><div class=\"row align-items-center flex-row-reverse\"><div class=\"col-md-12 col-sm-12 text-center text-muted\">\r\n                    Copyright © <span id=\"year\"></span> <a href=\"javascript:void(0)\">EL</a>. Designed with by\r\n                    <a href=\"javascript:void(0)\"> Example Labs </a> All rights reserved.\r\n                </div></div></div></footer>\r\n    \r\n    ");
            __builder.AddMarkupContent(39, "<a href=\"#top\" id=\"back-to-top\"><i class=\"fa fa-angle-up\"></i></a>");
            __builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            // The IsAuthenticated check runs first, so role names are consulted only for signed-in
            // users; roles are matched by their exact names.
            IsAdminUser = user.Identity?.IsAuthenticated == true &&
                          (user.IsInRole("Admin") || user.IsInRole("Team Lead") || user.IsInRole("HOD") || user.IsInRole("Project Manager") || user.IsInRole("BDM"));

            string userId = await Helper.GetUserIdAsync(authenticationStateProvider);
            var response = await leadService.GetLeadCountByUserId(userId);
            if (response.Model != null)
            {
                // Convert.ToInt32 turns openLeadCount into an int; a null value converts to 0.
                leadsCount = Convert.ToInt32(response.Model.openLeadCount);
            }
            await hODService.InitializeAsync();
            // LoadData runs last, so IsLoading is true only during its one-second delay, after the
            // lead count and service initialization have finished.
            await LoadData();
        }
        protected override async Task OnParametersSetAsync()
        {

            await hODService.InitializeAsync().ConfigureAwait(false);
        }

        private async Task LoadData()
        {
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
        public bool IsSideNavbarToggle = false;
        public async Task ToggleSideNavBar()
        {
            // Each call flips the flag, and StateHasChanged re-renders so the body class gains or
            // loses sidenav-toggled.
            IsSideNavbarToggle = !IsSideNavbarToggle;
            StateHasChanged();
        }
        public bool IsHoverOnSideNavbar = false;
        public async Task OpenSideNavBarOnHover()
        {
            // Open and collapse both flip the same flag instead of setting it, so it matches the
            // pointer only while enter and leave events alternate, starting from false.
            IsHoverOnSideNavbar = !IsHoverOnSideNavbar;
            StateHasChanged();
        }
        public async Task CollapseOutSideNavbarOnHover()
        {
            IsHoverOnSideNavbar = !IsHoverOnSideNavbar;
            StateHasChanged();
        }
    }
}
