/*
 * Builds the whole employee profile page by hand with RenderTreeBuilder calls. A left column shows
 * the avatar, name, experience, badges, role-gated quick actions, contact details and skill
 * badges. A right column shows trainee feedback (only for the Trainee designation), project and
 * tool lists and a month-filtered daily status table. After the page body it emits off-canvas
 * panels and modals for the award note, profile editing, adding, updating and viewing trainee
 * feedback, password reset and image preview, followed by a delete confirmation popup and a style
 * block. State comes from fields of the partial class such as getuserProfile, userProfile, Model
 * and traineeFeedbackVM. Blazor events go through EventCallback.Factory with this component as
 * receiver, to named handlers or to lambdas that write into those fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Components.Autocomplete;
using RenbeNor.Components.CKEditor;
using RenbeNor.Components.DatePicker;
using RenbeNor.Components.Modal;
using RenbeNor.Components.Notification;
using RenbeNor.Components.Tooltip;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Tooltip;
using RenbeNor.Domain.Models.Trainee;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.MyProfile
{
    public partial class UserProfileDetail : ComponentBase
    {
        /// <summary>
        /// Injected by the Blazor container before the first render, so ProfileImageBaseUrl can
        /// read it inside BuildRenderTree.
        /// </summary>
        [Inject] private IConfiguration Configuration { get; set; }
        /// <summary>
        /// Read on every access, so a changed configuration value shows up on the next render. The
        /// value is joined to the stored image name by plain concatenation with no separator. For
        /// example, a base of ".../files/" and an image "a.png" give ".../files/a.png", so any
        /// trailing slash must be part of the configured value.
        /// </summary>
        private string ProfileImageBaseUrl => Configuration["FilesBaseUrl"];

        /// <summary>
        /// Emits the page as a flat sequence of open, attribute, content and close calls. Every
        /// OpenElement or OpenComponent must be matched by exactly one CloseElement or
        /// CloseComponent in the same branch, or the tree is left unbalanced. Blazor's diff matches
        /// frames by the integer sequence numbers, so they stay as constant literals rising through
        /// the method. Loops reuse the same numbers on each pass, which the diff accepts.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle takes its text as a ChildContent fragment and sets the browser tab title,
            // separately from the visible page heading.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(2, "Employee Profile");
            }));
            builder.CloseComponent();
            // Literal whitespace between elements is kept as markup frames so the produced HTML
            // spacing matches the template. Removing these changes only spacing, not structure.
            builder.AddMarkupContent(3, "\r\n\r\n\r\n");
            // Outermost page container. Its matching CloseElement comes after the status table
            // card, before the first off-canvas panel is opened.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "main-container container-fluid profile-page");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xxl-4 col-xl-12");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card custom-card overflow-hidden");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-body p-0");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-sm-flex align-items-top p-4 border-bottom-0 main-profile-cover");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-flex align-items-start fw-semibold");
            // Fixed 80 by 80 circular box with a white background. The image and initials branches
            // below both render inside it, so either one fills the same circle.
            builder.OpenElement(18, "span");
            builder.AddAttribute(19, "class", "avatar avatar-xxl avatar-rounded online me-3");
            builder.AddAttribute(20, "id", "userAvatar");
            builder.AddAttribute(21, "style", "overflow: hidden; border-radius: 50%; width: 80px; height: 80px; background-color: #ffffff; display: flex; justify-content: center; align-items: center;");
            // An image is shown only when the profile carries a non-empty image name. Otherwise
            // the initials branch below is tried.
            if (!string.IsNullOrEmpty(getuserProfile.ProfileImage))
            {
                builder.OpenElement(22, "img");
                builder.AddAttribute(23, "src", ProfileImageBaseUrl + getuserProfile.ProfileImage);
                // The browser's error event on the img is routed to Onerror, which is wired to the
                // ImageError flag tested a few steps below.
                builder.AddAttribute(24, "onerror", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.ErrorEventArgs>(this, Onerror));
                builder.AddAttribute(25, "alt", "User Profile Image");
                builder.AddAttribute(26, "style", "width: 100%; height: 100%; object-fit: cover; border-radius: 50%; cursor: pointer;");
                // Bootstrap opens the imagePreviewModal declared near the end of this method when
                // the avatar is clicked. No server round trip is needed, because that modal
                // already holds the same image URL.
                builder.AddAttribute(27, "data-bs-toggle", "modal");
                builder.AddAttribute(28, "data-bs-target", "#imagePreviewModal");
                builder.CloseElement();
            }
            else if (!string.IsNullOrEmpty(getuserProfile.FirstName) && !string.IsNullOrEmpty(getuserProfile.LastName))
            {
                // Initials are shown only when both names are non-empty, which guarantees that
                // Substring(0, 1) has a character to take. For "Asha" and "Rao" the span shows the
                // first letter of each, and text-transform turns them into capitals.
                char lastInitial = GetLastInitial(getuserProfile.LastName);
                builder.OpenElement(29, "span");
                builder.AddAttribute(30, "style", "font-size: 32px; color: var(--primary-bg-color); text-transform: uppercase;");
                builder.AddContent(31, getuserProfile.FirstName.Substring(0, 1));
                builder.AddContent(32, lastInitial);
                builder.CloseElement();
            }
            // This check is separate from the if/else above. When ImageError is set, this initials
            // span is emitted after whatever that branch produced, inside the same avatar circle.
            if (ImageError)
            {
                char lastInitial = GetLastInitial(getuserProfile.LastName);
                builder.OpenElement(33, "span");
                builder.AddAttribute(34, "style", "font-size: 32px; color: var(--primary-bg-color); text-transform: uppercase;");
                builder.AddContent(35, getuserProfile.FirstName.Substring(0, 1));
                builder.AddContent(36, lastInitial);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n\r\n                        ");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "flex-fill main-profile-info");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "d-flex align-items-start justify-content-between");
            builder.OpenElement(42, "h6");
            builder.AddAttribute(43, "class", "fw-semibold mb-1 text-fixed-white");
            builder.AddContent(44, getuserProfile.FirstName);
            builder.AddContent(45, " ");
            builder.AddContent(46, getuserProfile.LastName);
            builder.CloseElement();
            builder.AddMarkupContent(47, "\r\n                                ");
            // The pencil button is rendered only for users who satisfy the "IsAdminHRPMHOD"
            // authorization policy. Other users never get the element at all.
            builder.OpenComponent<AuthorizeView>(48);
            builder.AddComponentParameter(49, "Policy", "IsAdminHRPMHOD");
            builder.AddAttribute(50, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.OpenElement(51, "button");
                // One click does two things. Bootstrap opens the EditProfileModal off-canvas from
                // the data-bs attributes, while GetUserProfileById runs on the server to fill the
                // form it shows.
                content.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetUserProfileById));
                content.AddAttribute(53, "class", "btn btn-white btn-wave rounded-pill");
                content.AddAttribute(54, "data-bs-toggle", "offcanvas");
                content.AddAttribute(55, "data-bs-target", "#EditProfileModal");
                content.AddAttribute(56, "aria-controls", "EditProfileModal");
                content.AddMarkupContent(57, "<i class=\"ri-pencil-line align-middle\"></i>");
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(58, "\r\n                            ");
            builder.OpenElement(59, "p");
            builder.AddAttribute(60, "class", "mb-1 text-fixed-white op-8");
            // EmployeeNumber, Designation and Department are written as text content, so Blazor
            // HTML-encodes them. A null value renders as nothing.
            builder.AddContent(61, getuserProfile.EmployeeNumber);
            builder.CloseElement();
            builder.AddMarkupContent(62, "\r\n                            ");
            builder.OpenElement(63, "p");
            builder.AddAttribute(64, "class", "mb-1 text-fixed-white op-8");
            builder.AddContent(65, getuserProfile.Designation);
            builder.AddContent(66, " (");
            builder.AddContent(67, getuserProfile.Department);
            builder.AddContent(68, ")");
            builder.CloseElement();

            // Total experience is prior experience (stored in months) plus the whole months since
            // joining. Both parts are split into years and months, then added with a carry.
            DateTime joiningDate = getuserProfile.JoiningDate;
            DateTime today = DateTime.Today;
            // A missing value becomes 0 months. Dividing by 12 gives years and the remainder gives
            // months, so 30 months is 2 years and 6 months.
            int experienceOnJoining = getuserProfile.experienceOnJoining.GetValueOrDefault();
            int yearsOnJoining = experienceOnJoining / 12;
            int monthsOnJoining = experienceOnJoining % 12;
            int yearsSinceJoining = 0;
            int monthsSinceJoining = 0;
            // DateTime.MinValue is the default for an unset DateTime and is treated as "no joining
            // date". The time since joining then stays at 0, and the date line shows "NA".
            if (joiningDate != DateTime.MinValue)
            {
                // Only years and calendar months are compared; the day of the month is ignored. A
                // join late in a month counts as a full month once the month changes.
                yearsSinceJoining = today.Year - joiningDate.Year;
                monthsSinceJoining = today.Month - joiningDate.Month;
                // A negative month difference borrows one year. Joining in March and viewing in
                // January five calendar years later gives 5 years and -2 months, which becomes 4
                // years and 10 months.
                if (monthsSinceJoining < 0)
                {
                    yearsSinceJoining--;
                    monthsSinceJoining += 12;
                }
            }
            // Continuing the example, 2 years 6 months of prior experience plus 4 years 10 months
            // since joining gives 6 years and 16 months before the carry.
            int totalYears = yearsOnJoining + yearsSinceJoining;
            int totalMonths = monthsOnJoining + monthsSinceJoining;
            // Each month part is in 0 to 11 for non-negative input, so the sum is at most 22 and
            // needs at most one carry. The division still handles larger sums. 6 years 16 months
            // becomes 7 years 4 months.
            if (totalMonths >= 12)
            {
                totalYears += totalMonths / 12;
                totalMonths %= 12;
            }

            builder.OpenElement(69, "p");
            builder.AddAttribute(70, "class", "fs-12 mb-1 op-8 text-fixed-white");
            builder.OpenElement(71, "span");
            builder.AddAttribute(72, "class", "me-3");
            builder.AddMarkupContent(73, "\r\n                                    Date of Joining: ");
            // Formats with the current thread culture's month abbreviation. Unset dates show "NA"
            // instead of the MinValue year.
            builder.AddContent(74, joiningDate != DateTime.MinValue ? joiningDate.ToString("dd MMM yyyy") : "NA");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(75, "\r\n\r\n                            ");
            builder.OpenElement(76, "p");
            builder.AddAttribute(77, "class", "fs-12 text-fixed-white op-8");
            builder.OpenElement(78, "span");
            builder.AddAttribute(79, "class", "me-3");
            builder.AddMarkupContent(80, "\r\n                                    Total Experience: ");
            // The cast to object lets both branches of the conditional share one type for
            // AddContent. Months are appended after a dot, so 7 years 4 months prints as "7.4" and
            // 7 years 10 months as "7.10".
            builder.AddContent(81, totalYears > 0 ? (object)totalYears : "0");
            builder.AddContent(82, totalMonths > 0 ? "." + totalMonths.ToString() : "");
            builder.AddMarkupContent(83, "\r\n                                    ");
            // "Years" appears only when both parts are positive. Exactly 7 years with 0 months
            // prints "7 Year", and 0 years 5 months prints "0.5 Year".
            builder.AddContent(84, totalYears > 0 && totalMonths > 0 ? "Years" : "Year");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(85, "\r\n\r\n\r\n\r\n                            ");
            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "user_awards");
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "dashboard-awards");
            // The null and Any checks skip the badge loop, so a profile with no badges leaves the
            // dashboard-awards div empty.
            if (getuserProfile != null && getuserProfile.userBadges != null && getuserProfile.userBadges.Any())
            {
                // Badges are grouped by name, so one badge awarded three times appears once. The
                // image comes from the first badge in each group, and Count holds 3 for the badge
                // content fragment.
                var awards = getuserProfile.userBadges
                    .GroupBy(badge => badge.BadgeName)
                    .Select(group => (BadgeName: group.Key, BadgeImage: group.First().BadgeImage, Count: group.Count()));
                foreach (var award in awards)
                {
                    // The stored image is treated as raw base64 PNG data. Prefixing the data URI
                    // scheme lets the browser show it inline without another request.
                    string imagesrc = "data:image/png;base64," + award.BadgeImage;
                    if (!string.IsNullOrEmpty(imagesrc))
                    {
                        // Each badge is wrapped in a Tooltip that shows the badge name above it.
                        // AwardBadgeContent builds the inner content from the grouped tuple and
                        // the data URI.
                        builder.OpenComponent<Tooltip>(90);
                        builder.AddComponentParameter(91, "Title", award.BadgeName);
                        builder.AddComponentParameter(92, "Placement", TooltipPlacement.Top);
                        builder.AddAttribute(93, "ChildContent", AwardBadgeContent(award, imagesrc));
                        builder.CloseComponent();
                    }
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            // Profiles whose RoleName is exactly "Project Manager" (case-sensitive ordinal
            // comparison) get no performance report link. Everyone else shows it to viewers who
            // satisfy the "IsAdminPMHOD" policy.
            if (getuserProfile.RoleName != "Project Manager")
            {
                builder.OpenComponent<AuthorizeView>(104);
                builder.AddComponentParameter(105, "Policy", "IsAdminPMHOD");
                builder.AddAttribute(106, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                {
                    content.OpenElement(107, "div");
                    content.AddAttribute(108, "class", "mt-2");
                    content.OpenElement(109, "a");
                    // The link is relative to the app base and ends in the profile's EmployeeID,
                    // so the report page receives the ID through its route.
                    content.AddAttribute(110, "href", "Employee/PerformanceReport/" + getuserProfile.EmployeeID);
                    content.AddAttribute(111, "class", "btn btn-white btn-wave");
                    content.AddMarkupContent(112, "<i class=\"ri-file-chart-line me-1 align-middle\"></i> Performance Report");
                    content.CloseElement();
                    content.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(113, "\r\n                    ");
            builder.OpenElement(114, "div");
            builder.AddAttribute(115, "class", "p-4 border-bottom border-block-end-dashed");
            builder.OpenElement(116, "div");
            builder.AddMarkupContent(117, "<p class=\"fs-15 mb-2 fw-semibold\">Quick Action</p>\r\n                            ");
            builder.OpenElement(118, "div");
            builder.AddAttribute(119, "class", "mb-0 profile-action");
            // Viewers who satisfy "IsAdminHRPMHOD" get an editable status drop-down. The
            // "IsTeamLead" block below shows the same status as read-only text instead.
            builder.OpenComponent<AuthorizeView>(120);
            builder.AddComponentParameter(121, "Policy", "IsAdminHRPMHOD");
            builder.AddAttribute(122, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.OpenElement(123, "p");
                content.AddAttribute(124, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
                content.OpenElement(125, "span");
                content.AddAttribute(126, "class", "me-3");
                content.AddMarkupContent(127, "<label>Status: </label>\r\n                                            ");
                content.OpenElement(128, "select");
                // The lambda forwards the raw ChangeEventArgs, so UpdateEmployeeStatus receives
                // the selected option's value as a string and does its own parsing and saving.
                content.AddAttribute(129, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => UpdateEmployeeStatus(e)));
                // The select's initial value comes from IsActive. The browser selects the option
                // whose value attribute matches its text form, so the values in
                // employeeStatusintable must use the same representation.
                content.AddAttribute(130, "value", getuserProfile.IsActive);
                content.AddAttribute(131, "class", "form-control");
                // One option per entry in employeeStatusintable, in list order. An empty list
                // leaves a select with no options.
                foreach (ListItemModel status in employeeStatusintable)
                {
                    content.OpenElement(132, "option");
                    content.AddAttribute(133, "value", status.Value);
                    content.AddContent(134, status.Text);
                    content.CloseElement();
                }
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(135, "\r\n                                ");
            // Team leads see status and manager as plain text. GetActiveStatus turns the numeric
            // IsActive into the label shown.
            builder.OpenComponent<AuthorizeView>(136);
            builder.AddComponentParameter(137, "Policy", "IsTeamLead");
            builder.AddAttribute(138, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.OpenElement(139, "p");
                content.AddAttribute(140, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
                content.OpenElement(141, "span");
                content.AddAttribute(142, "class", "me-3");
                content.AddMarkupContent(143, "<label>Status: </label> ");
                content.AddContent(144, GetActiveStatus(getuserProfile.IsActive));
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(145, "\r\n                                    ");
                content.OpenElement(146, "p");
                content.AddAttribute(147, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
                content.OpenElement(148, "span");
                content.AddAttribute(149, "class", "me-3");
                content.AddMarkupContent(150, "<label>Manager: </label> ");
                content.AddContent(151, getuserProfile.Manager);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            // The editable manager selector follows the same "Project Manager" role rule as the
            // report link. It is shown to viewers who satisfy "IsAdminBDMPMHOD".
            if (getuserProfile.RoleName != "Project Manager")
            {
                builder.OpenComponent<AuthorizeView>(152);
                builder.AddComponentParameter(153, "Policy", "IsAdminBDMPMHOD");
                builder.AddAttribute(154, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                {
                    content.OpenElement(155, "p");
                    content.AddAttribute(156, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
                    content.OpenElement(157, "span");
                    content.AddAttribute(158, "class", "me-3");
                    content.AddMarkupContent(159, "<label>Manager: </label>\r\n                                                ");
                    // InputSelect needs a ValueExpression so it can build a FieldIdentifier for
                    // validation. Together with Value and ValueChanged, these three parameters are
                    // what @bind-Value would generate.
                    content.OpenComponent<InputSelect<string>>(160);
                    content.AddComponentParameter(161, "class", "form-control");
                    // The expression names TeamAdminId on getuserProfile, so it is the field
                    // validation messages are attached to.
                    content.AddComponentParameter(162, "ValueExpression", (Expression<Func<string>>)(() => getuserProfile.TeamAdminId));
                    content.AddComponentParameter(163, "Value", getuserProfile.TeamAdminId);
                    // A new choice is not written into getuserProfile here. It goes to
                    // UpdateManager, which decides how to apply and save it.
                    content.AddComponentParameter(164, "ValueChanged", EventCallback.Factory.Create<string>(this, value => UpdateManager(value)));
                    content.AddComponentParameter(165, "ChildContent", (RenderFragment)(options =>
                    {
                        // Each manager's Id becomes the option value and Name the visible text, so
                        // TeamAdminId must hold an Id for the current manager to appear selected.
                        foreach (SelectListManger manager in Model.MangerList)
                        {
                            options.OpenElement(166, "option");
                            options.AddAttribute(167, "value", manager.Id);
                            options.AddContent(168, manager.Name);
                            options.CloseElement();
                        }
                    }));
                    content.CloseComponent();
                    content.CloseElement();
                    content.CloseElement();
                }));
                builder.CloseComponent();
            }
            // Shown to every viewer, with no AuthorizeView around it. GetStatusText supplies the
            // text.
            builder.OpenElement(169, "p");
            builder.AddAttribute(170, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
            builder.OpenElement(171, "span");
            builder.AddAttribute(172, "class", "me-3");
            builder.AddMarkupContent(173, "<label>Status Update: </label>");
            builder.AddContent(174, GetStatusText());
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(175, "\r\n                                ");
            // The reset link exists only for viewers who satisfy "IsAdminPMHOD". Clicking it runs
            // RestPassword and also lets Bootstrap open ResetPasswordModal.
            builder.OpenComponent<AuthorizeView>(176);
            builder.AddComponentParameter(177, "Policy", "IsAdminPMHOD");
            builder.AddAttribute(178, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.OpenElement(179, "p");
                content.AddAttribute(180, "class", "fs-12 text-fixed-white mb-0 op-8 management-change");
                content.OpenElement(181, "span");
                content.AddAttribute(182, "class", "me-3");
                content.AddMarkupContent(183, "<label>Password: </label>\r\n                                            ");
                content.OpenElement(184, "a");
                content.AddAttribute(185, "data-bs-target", "#ResetPasswordModal");
                content.AddAttribute(186, "data-bs-toggle", "modal");
                content.AddAttribute(187, "href", "javascript:void();");
                // The href only stops the anchor from navigating, so the click stays with the
                // Blazor handler and the Bootstrap modal trigger.
                content.AddAttribute(188, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RestPassword));
                content.AddAttribute(189, "class", "badge bg-primary-transparent fs-12");
                content.AddMarkupContent(190, "\r\n                                                Reset\r\n                                                Here\r\n                                            ");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(191, "\r\n\r\n\r\n                    ");
            builder.OpenElement(192, "div");
            builder.AddAttribute(193, "class", "p-4 border-bottom border-block-end-dashed");
            // Email, phone and address are plain encoded text. Each sits after a fixed icon span,
            // so empty values leave just the icon.
            builder.AddMarkupContent(194, "<p class=\"fs-15 mb-2 me-4 fw-semibold\">Contact Information</p>\r\n                        ");
            builder.OpenElement(195, "div");
            builder.AddAttribute(196, "class", "text-muted");
            builder.OpenElement(197, "p");
            builder.AddAttribute(198, "class", "align-items-center d-flex mb-2");
            builder.AddMarkupContent(199, "<span class=\"avatar avatar-sm avatar-rounded me-2 bg-light text-muted\"><i class=\"ri-mail-line align-middle fs-14\"></i></span>");
            builder.AddContent(200, getuserProfile.Email);
            builder.CloseElement();
            builder.AddMarkupContent(201, "\r\n                            ");
            builder.OpenElement(202, "p");
            builder.AddAttribute(203, "class", "align-items-center d-flex mb-2");
            builder.AddMarkupContent(204, "<span class=\"avatar avatar-sm avatar-rounded me-2 bg-light text-muted\"><i class=\"ri-phone-line align-middle fs-14\"></i></span> ");
            builder.AddContent(205, getuserProfile.PhoneNumber);
            builder.CloseElement();
            builder.AddMarkupContent(206, "\r\n                            ");
            builder.OpenElement(207, "p");
            builder.AddAttribute(208, "class", "align-items-center d-flex mb-2");
            builder.AddMarkupContent(209, "<span class=\"avatar avatar-sm avatar-rounded me-2 bg-light text-muted\"><i class=\"ri-map-pin-line align-middle fs-14\"></i></span>\r\n                                ");
            builder.AddContent(210, getuserProfile.Address);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(211, "\r\n                    ");
            builder.OpenElement(212, "div");
            builder.AddAttribute(213, "class", "p-4 border-bottom border-block-end-dashed");
            builder.AddMarkupContent(214, "<p class=\"fs-15 mb-2 me-4 fw-semibold\">Skills :</p>\r\n                        ");
            builder.OpenElement(215, "div");
            // Skills are stored as one string and split here for display. A null or empty value
            // leaves the container empty.
            if (getuserProfile != null && !string.IsNullOrEmpty(getuserProfile.Skills))
            {
                // Commas and spaces both split, and empty pieces are dropped. "C#, SQL Server"
                // gives three badges: "C#", "SQL" and "Server".
                string[] skills = getuserProfile.Skills.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string skill in skills)
                {
                    // The anchor's href does nothing; it exists only to wrap the badge span.
                    builder.OpenElement(216, "a");
                    builder.AddAttribute(217, "href", "javascript:void(0);");
                    builder.OpenElement(218, "span");
                    builder.AddAttribute(219, "class", "badge bg-primary m-1");
                    builder.AddContent(220, skill);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(221, "\r\n\r\n        ");
            builder.OpenElement(222, "div");
            builder.AddAttribute(223, "class", "col-xxl-8 col-xl-12");
            builder.OpenElement(224, "div");
            builder.AddAttribute(225, "class", "row");
            builder.OpenElement(226, "div");
            builder.AddAttribute(227, "class", "col-xl-12 col-xl");
            // The whole feedback card depends on an exact, case-sensitive match of Designation
            // against "Trainee". Any other value skips it and goes straight to the project card.
            if (getuserProfile.Designation == "Trainee")
            {
                builder.OpenElement(228, "div");
                builder.AddAttribute(229, "class", "card custom-card");
                builder.OpenElement(230, "div");
                builder.AddAttribute(231, "class", "card-header justify-content-between");
                builder.AddMarkupContent(232, "<div class=\"card-title\">Monthly Trainee feedback </div>\r\n                                ");
                builder.OpenElement(233, "div");
                builder.AddAttribute(234, "class", "filter-right");
                builder.OpenElement(235, "button");
                builder.AddAttribute(236, "type", "button");
                // ResetModalofTrainee clears the add form's state on the server while Bootstrap
                // opens CreateNewFormModal from the data-bs attributes on the same button.
                builder.AddAttribute(237, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetModalofTrainee));
                builder.AddAttribute(238, "class", "btn btn-primary btn-wave");
                builder.AddAttribute(239, "data-bs-toggle", "offcanvas");
                builder.AddAttribute(240, "data-bs-target", "#CreateNewFormModal");
                builder.AddAttribute(241, "aria-controls", "CreateNewFormModal");
                builder.AddContent(242, "Add FeedBack");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(243, "\r\n                            ");
                builder.OpenElement(244, "div");
                builder.AddAttribute(245, "class", "card-body");
                builder.OpenElement(246, "div");
                builder.AddAttribute(247, "class", "table-responsive theme_table mb-0");
                builder.OpenElement(248, "div");
                builder.AddAttribute(249, "class", "table-responsive theme_table");
                builder.OpenElement(250, "table");
                builder.AddAttribute(251, "class", "table text-nowrap table-hover border table-bordered");
                builder.AddMarkupContent(252, "<thead><tr><th scope=\"col\">Assessment</th>\r\n                                                    <th scope=\"col\">Mentor</th>\r\n                                                    <th scope=\"col\">Performance</th>\r\n                                                    <th scope=\"col\">Skill Set</th>\r\n                                                    <th scope=\"col\">Actions</th></tr></thead>");
                // Rows come from monthlyTraineeFeedbacks in list order; nothing is sorted here. A
                // null or empty list shows a single "No records found" row spanning the five
                // columns.
                if (traineeFeedbackVM.monthlyTraineeFeedbacks != null && traineeFeedbackVM.monthlyTraineeFeedbacks.Any())
                {
                    foreach (TraineeFeedback feedback in traineeFeedbackVM.monthlyTraineeFeedbacks)
                    {
                        // Each feedback is wrapped in its own tbody, so the table holds one tbody
                        // per record.
                        builder.OpenElement(253, "tbody");
                        builder.OpenElement(254, "tr");
                        builder.OpenElement(255, "td");
                        // Only month and year are shown, using the current culture's month
                        // abbreviation, since each record covers one assessment month.
                        builder.AddContent(256, feedback.AssessmentMonth.ToString("MMM yyyy"));
                        builder.CloseElement();
                        builder.AddMarkupContent(257, "\r\n                                                            ");
                        builder.OpenElement(258, "td");
                        builder.AddContent(259, feedback.MentorName);
                        builder.CloseElement();
                        builder.AddMarkupContent(260, "\r\n                                                            ");
                        builder.OpenElement(261, "td");
                        // Performance codes map as 1 to "Good", 2 to "Average" and 3 to "Below
                        // Average". Any other number, including 0, shows "Unknown".
                        builder.AddContent(262, feedback.Performance == 1 ? "Good" : feedback.Performance == 2 ? "Average" : feedback.Performance == 3 ? "Below Average" : "Unknown");
                        builder.CloseElement();
                        builder.AddMarkupContent(263, "\r\n                                                            ");
                        builder.OpenElement(264, "td");
                        builder.AddContent(265, feedback.SkillSet);
                        builder.CloseElement();
                        builder.AddMarkupContent(266, "\r\n                                                            ");
                        builder.OpenElement(267, "td");
                        builder.OpenElement(268, "div");
                        builder.AddAttribute(269, "class", "align-items-start d-flex fs-15 gap-2");
                        builder.OpenElement(270, "a");
                        builder.AddAttribute(271, "aria-label", "anchor");
                        builder.AddAttribute(272, "href", "javascript:void(0);");
                        builder.AddAttribute(273, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-light");
                        // The view and edit buttons both load the same record through
                        // GetMonthlyTraineeFeedbackById. They differ only in which off-canvas
                        // Bootstrap opens. Each foreach pass has its own feedback variable, so
                        // every button passes its own FeedBackId.
                        builder.AddAttribute(274, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetMonthlyTraineeFeedbackById(feedback.FeedBackId)));
                        builder.AddAttribute(275, "data-bs-toggle", "offcanvas");
                        builder.AddAttribute(276, "data-bs-target", "#DetailsTraineeFeedbackModel");
                        builder.AddAttribute(277, "aria-controls", "DetailsTraineeFeedbackModel");
                        builder.AddMarkupContent(278, "<i class=\"ri-eye-line\"></i>");
                        builder.CloseElement();
                        builder.AddMarkupContent(279, "\r\n                                                                    ");
                        builder.OpenElement(280, "a");
                        builder.AddAttribute(281, "aria-label", "anchor");
                        builder.AddAttribute(282, "href", "javascript:void(0);");
                        builder.AddAttribute(283, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
                        // The edit panel's form binds to traineeFeedbackVM.updateMonthlyFeedback,
                        // so the loaded record must land there before the panel is used.
                        builder.AddAttribute(284, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetMonthlyTraineeFeedbackById(feedback.FeedBackId)));
                        builder.AddAttribute(285, "data-bs-toggle", "offcanvas");
                        builder.AddAttribute(286, "data-bs-target", "#UpdateTraineeFeedbackModel");
                        builder.AddAttribute(287, "aria-controls", "UpdateTraineeFeedbackModel");
                        builder.AddMarkupContent(288, "<i class=\"ri-edit-line\"></i>");
                        builder.CloseElement();
                        builder.AddMarkupContent(289, "\r\n                                                                    ");
                        builder.OpenElement(290, "a");
                        builder.AddAttribute(291, "aria-label", "anchor");
                        builder.AddAttribute(292, "href", "javascript:void(0);");
                        builder.AddAttribute(293, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                        // ConfirmDelete records which feedback to delete. The actual removal
                        // happens later in DeleteFeedbackByFeedBackId, once the
                        // DeleteConfirmationPopup reports a choice.
                        builder.AddAttribute(294, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDelete(feedback.FeedBackId)));
                        builder.AddAttribute(295, "data-bs-target", "#DeleteModal");
                        builder.AddAttribute(296, "data-bs-toggle", "modal");
                        builder.AddMarkupContent(297, "<i class=\"ri-delete-bin-line\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    // Five matches the five header columns, so the message spans the full table
                    // width.
                    builder.AddMarkupContent(298, "<tr><td colspan=\"5\" class=\"text-center\">No records found.</td></tr>");
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // The projects card is rendered for every profile, whether or not the trainee card was
            // shown above it.
            builder.OpenElement(299, "div");
            builder.AddAttribute(300, "class", "card custom-card");
            builder.OpenElement(301, "div");
            builder.AddAttribute(302, "class", "card-header justify-content-between");
            builder.OpenElement(303, "div");
            builder.AddAttribute(304, "class", "card-title");
            builder.AddContent(305, getuserProfile.FirstName);
            builder.AddContent(306, " Project Detail");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(307, "\r\n                        ");
            builder.OpenElement(308, "div");
            builder.AddAttribute(309, "class", "card-body");
            builder.AddAttribute(310, "style", "max-height: 400px; overflow-y: auto;");
            builder.OpenElement(311, "ul");
            builder.AddAttribute(312, "class", "list-group");
            // Each project becomes one list item with name, technology, three links and a
            // description. A null or empty Projects list shows the centred "No records found"
            // block instead.
            if (getuserProfile.Projects != null && getuserProfile.Projects.Any())
            {
                foreach (EmployeeProjectsViewModel userWorkedProjects in getuserProfile.Projects)
                {
                    builder.OpenElement(313, "li");
                    builder.AddAttribute(314, "class", "d-flex gap-2 justify-content-between list-group-item");
                    builder.OpenElement(315, "div");
                    builder.OpenElement(316, "div");
                    builder.AddAttribute(317, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(318, "<div class=\"me-2 fw-semibold nowrap\"> Project : </div>\r\n                                                    ");
                    builder.OpenElement(319, "span");
                    builder.AddAttribute(320, "class");
                    builder.AddContent(321, userWorkedProjects.ProjectName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(322, "\r\n                                                ");
                    builder.OpenElement(323, "div");
                    builder.AddAttribute(324, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(325, "<div class=\"me-2 fw-semibold nowrap\">Technology : </div>\r\n                                                    ");
                    builder.OpenElement(326, "span");
                    // Technology holds a key that GetTechnologyById turns into a display name. The
                    // project list and the tool list share this lookup.
                    builder.AddContent(327, GetTechnologyById(userWorkedProjects.Technology));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(328, "\r\n                                                ");
                    builder.OpenElement(329, "div");
                    builder.AddAttribute(330, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(331, "<div class=\"me-2 fw-semibold nowrap\">Production Url : </div>\r\n                                                    ");
                    builder.OpenElement(332, "span");
                    builder.AddAttribute(333, "class");
                    builder.OpenElement(334, "a");
                    builder.AddAttribute(335, "target", "_blank");
                    // A space is placed before the stored URL in the href. The link opens in a new
                    // tab because of target _blank.
                    builder.AddAttribute(336, "href", " " + userWorkedProjects.LiveURL);
                    // An empty or null URL gives an empty link text, so the row keeps its label
                    // with nothing clickable visible.
                    builder.AddContent(337, !string.IsNullOrEmpty(userWorkedProjects.LiveURL) ? userWorkedProjects.LiveURL : "");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(338, "\r\n                                                ");
                    builder.OpenElement(339, "div");
                    builder.AddAttribute(340, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(341, "<div class=\"me-2 fw-semibold nowrap\">SVN Url : </div>\r\n                                                    ");
                    builder.OpenElement(342, "span");
                    builder.AddAttribute(343, "class");
                    builder.OpenElement(344, "a");
                    builder.AddAttribute(345, "target", "_blank");
                    builder.AddAttribute(346, "href", " " + userWorkedProjects.SvnURL);
                    builder.AddContent(347, !string.IsNullOrEmpty(userWorkedProjects.SvnURL) ? userWorkedProjects.SvnURL : "");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(348, "\r\n                                                ");
                    builder.OpenElement(349, "div");
                    builder.AddAttribute(350, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(351, "<div class=\"me-2 fw-semibold nowrap\">Local Url : </div>\r\n                                                    ");
                    builder.OpenElement(352, "span");
                    builder.AddAttribute(353, "class");
                    builder.OpenElement(354, "a");
                    builder.AddAttribute(355, "target", "_blank");
                    builder.AddAttribute(356, "href", " " + userWorkedProjects.LocalURL);
                    builder.AddContent(357, !string.IsNullOrEmpty(userWorkedProjects.LocalURL) ? userWorkedProjects.LocalURL : "");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(358, "\r\n\r\n                                                ");
                    builder.OpenElement(359, "div");
                    builder.AddAttribute(360, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(361, "<div class=\"me-2 fw-semibold nowrap\">Description : </div>\r\n                                                    ");
                    builder.OpenElement(362, "span");
                    // GetTruncatedDescription receives the project name as well. The read
                    // more/read less state is keyed by project name, so the shortening can depend
                    // on whether that name is currently expanded.
                    builder.AddContent(363, GetTruncatedDescription(userWorkedProjects.Description, userWorkedProjects.ProjectName));
                    // The toggle link appears only when splitting on single spaces gives more than
                    // 10 pieces. Splitting on single spaces counts consecutive spaces as extra
                    // empty pieces.
                    if (!string.IsNullOrWhiteSpace(userWorkedProjects.Description) && userWorkedProjects.Description.Split(' ', StringSplitOptions.None).Length > 10)
                    {
                        builder.OpenElement(364, "a");
                        builder.AddAttribute(365, "class", "text-primary fs-13");
                        builder.AddAttribute(366, "style", "cursor: pointer;");
                        // ToggleDescription flips the entry for this project name in
                        // showFullDescriptions. Two projects with the same name share one entry.
                        builder.AddAttribute(367, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleDescription(userWorkedProjects.ProjectName)));
                        // The ContainsKey check comes first, so a project never toggled reads as
                        // collapsed without the indexer throwing KeyNotFoundException.
                        builder.AddContent(368, showFullDescriptions.ContainsKey(userWorkedProjects.ProjectName) && showFullDescriptions[userWorkedProjects.ProjectName] ? "read less" : "read more");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    // An empty flex div is emitted as static markup at the end of every list item.
                    builder.AddMarkupContent(369, "\r\n                                            <div class=\"align-items-start d-flex fs-15 gap-2\"></div>");
                    builder.CloseElement();
                }
            }
            else
            {
                // The same empty-state block is used by the tools card below.
                builder.AddMarkupContent(370, "<div class=\"text-center w-100\"><div class=\"py-4\">\r\n                                            No records found<i class=\"bi bi-exclamation-triangle ms-2 fw-semibold\"></i></div></div>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(371, "\r\n\r\n                    ");
            builder.OpenElement(372, "div");
            builder.AddAttribute(373, "class", "card custom-card");
            builder.OpenElement(374, "div");
            builder.AddAttribute(375, "class", "card-header justify-content-between");
            builder.OpenElement(376, "div");
            builder.AddAttribute(377, "class", "card-title");
            builder.AddContent(378, getuserProfile.FirstName);
            builder.AddContent(379, " Tools Detail");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(380, "\r\n                        ");
            builder.OpenElement(381, "div");
            builder.AddAttribute(382, "class", "card-body");
            builder.OpenElement(383, "ul");
            builder.AddAttribute(384, "class", "list-group");
            // Tools follow the same list layout as projects. A null or empty UserTools list shows
            // the "No records found" block.
            if (getuserProfile.UserTools != null && getuserProfile.UserTools.Any())
            {
                foreach (EmployeeToolsViewModel tool in getuserProfile.UserTools)
                {
                    builder.OpenElement(385, "li");
                    builder.AddAttribute(386, "class", "d-flex gap-2 justify-content-between list-group-item");
                    builder.OpenElement(387, "div");
                    builder.OpenElement(388, "div");
                    builder.AddAttribute(389, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(390, "<div class=\"me-2 fw-semibold nowrap\">Technology : </div>\r\n                                                    ");
                    builder.OpenElement(391, "span");
                    // Same GetTechnologyById lookup as in the project list.
                    builder.AddContent(392, GetTechnologyById(tool.Technology));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(393, "\r\n                                                ");
                    builder.OpenElement(394, "div");
                    builder.AddAttribute(395, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(396, "<div class=\"me-2 fw-semibold nowrap\"> Network Url : </div>\r\n                                                    ");
                    builder.OpenElement(397, "span");
                    builder.AddAttribute(398, "class");
                    builder.OpenElement(399, "a");
                    builder.AddAttribute(400, "target", "_blank");
                    builder.AddAttribute(401, "href", " " + tool.NetworkURL);
                    builder.AddContent(402, !string.IsNullOrEmpty(tool.NetworkURL) ? tool.NetworkURL : "");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(403, "\r\n                                                ");
                    builder.OpenElement(404, "div");
                    builder.AddAttribute(405, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(406, "<div class=\"me-2 fw-semibold nowrap\">Local Url : </div>\r\n                                                    ");
                    builder.OpenElement(407, "span");
                    builder.AddAttribute(408, "class");
                    builder.OpenElement(409, "a");
                    builder.AddAttribute(410, "target", "_blank");
                    builder.AddAttribute(411, "href", " " + tool.LocalURL);
                    builder.AddContent(412, !string.IsNullOrEmpty(tool.LocalURL) ? tool.LocalURL : "");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(413, "\r\n                                                ");
                    builder.OpenElement(414, "div");
                    builder.AddAttribute(415, "class", "d-flex  align-items-start line-text");
                    builder.AddMarkupContent(416, "<div class=\"me-2 fw-semibold nowrap\">Description : </div>\r\n                                                    ");
                    builder.OpenElement(417, "span");
                    builder.AddAttribute(418, "class");
                    // Tool descriptions are shown in full, with no truncation or toggle.
                    builder.AddContent(419, tool.Description);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(420, "\r\n                                            <div class=\"align-items-start d-flex fs-15 gap-2\"></div>");
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(421, "<div class=\"text-center w-100\"><div class=\"py-4\">\r\n                                            No records found<i class=\"bi bi-exclamation-triangle ms-2 fw-semibold\"></i></div></div>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(422, "\r\n\r\n                    ");
            builder.OpenElement(423, "div");
            builder.AddAttribute(424, "class", "card custom-card employee_status card_sm");
            builder.OpenElement(425, "div");
            builder.AddAttribute(426, "class", "card-header justify-content-end items-center");
            // Both this status-table picker and the add-feedback form's picker start from
            // currentMonth. A date picked here goes to HandleFromChange, which is expected to
            // reload Model.getEmployeeStatus for that month.
            builder.OpenComponent<MonthYearPicker>(427);
            builder.AddComponentParameter(428, "CurrentMonth", currentMonth);
            builder.AddComponentParameter(429, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, HandleFromChange));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(430, "\r\n\r\n\r\n                        ");
            builder.OpenElement(431, "div");
            builder.AddAttribute(432, "class", "card-body Upwork_table employee_table");
            builder.OpenElement(433, "div");
            builder.AddAttribute(434, "class", "table-responsive theme_table theme_table_sm");
            builder.OpenElement(435, "table");
            builder.AddAttribute(436, "class", "table text-nowrap table-hover border table-bordered");
            builder.AddMarkupContent(437, "<thead><tr><th class=\"project-width\">Project Name</th>\r\n                                            <th scope=\"col\">Client Name</th>\r\n                                            <th scope=\"col\" class=\"module-width\">Module</th>\r\n                                            <th scope=\"col\" class=\"profile-width\">Profile</th>\r\n                                            <th scope=\"col\" class=\"memo-width\">Memo </th>\r\n                                            <th scope=\"col\">Upwork Hours</th>\r\n                                            <th scope=\"col\">Fixed Billing Hours</th>\r\n                                            <th scope=\"col\">Non Billable Hours</th></tr></thead>");
            // Holds the date of the last row emitted, so entries that follow on the same day are
            // grouped under one date header. It is declared outside the loop so it carries across
            // iterations.
            DateTime? previousDate = null;
            builder.OpenElement(438, "tbody");
            // The Any call needs getEmployeeStatus to be non-null whenever Model is. An empty list
            // shows one "No records found" row spanning eight columns.
            if (Model != null && Model.getEmployeeStatus.Any())
            {
                // The projection pairs each status with its zero-based position. The index drives
                // row shading and the memo modal ids.
                foreach (var entry in Model.getEmployeeStatus.Select((item, index) => new { item, index }))
                {
                    // Only the Date part is compared, so times on the same day are ignored.
                    // Grouping only covers neighbouring entries: dates D1, D1, D2, D1 give three
                    // date headers. The list must already be ordered by date for one header per
                    // day.
                    bool isNewDate = !previousDate.HasValue || previousDate.Value.Date != entry.item.date.Date;
                    if (isNewDate)
                    {
                        // The first entry of a date sets previousDate. Later entries with the same
                        // date fall into the else branch.
                        previousDate = entry.item.date;
                        builder.OpenElement(439, "tr");
                        // Shading alternates by the entry's index, not by date group. Within one
                        // date, the header row and the first data row share the class of that
                        // entry.
                        builder.AddAttribute(440, "class", entry.index % 2 == 0 ? "table_alter_odd" : "table_alter_even");
                        builder.AddAttribute(441, "scope", "mainusers");
                        builder.OpenElement(442, "td");
                        builder.AddAttribute(443, "colspan", "10");
                        builder.AddAttribute(444, "class", "maindate");
                        builder.OpenElement(445, "div");
                        builder.AddAttribute(446, "class", "d-flex gap-x-2 badge align-items-center");
                        builder.OpenElement(447, "span");
                        builder.AddAttribute(448, "class", "badge bg-primary-update");
                        // Both badges show the same entry date in day/month/year form, independent
                        // of culture.
                        builder.AddContent(449, entry.item.date.ToString("dd/MM/yyyy"));
                        builder.CloseElement();
                        builder.AddMarkupContent(450, "\r\n                                                                ");
                        builder.OpenElement(451, "span");
                        builder.AddAttribute(452, "class", "badge bg-success-update");
                        builder.AddMarkupContent(453, "\r\n                                                                    Updated\r\n                                                                    on: ");
                        builder.AddContent(454, entry.item.date.ToString("dd/MM/yyyy"));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(455, "\r\n                                                    ");
                        builder.OpenElement(456, "tr");
                        builder.AddAttribute(457, "class", entry.index % 2 == 0 ? "table_alter_odd" : "table_alter_even");
                        builder.OpenElement(458, "td");
                        builder.AddContent(459, entry.item.projectName);
                        builder.CloseElement();
                        builder.AddMarkupContent(460, "\r\n                                                        ");
                        builder.OpenElement(461, "td");
                        builder.AddContent(462, entry.item.clientName);
                        builder.CloseElement();
                        builder.AddMarkupContent(463, "\r\n                                                        ");
                        builder.OpenElement(464, "td");
                        builder.AddContent(465, entry.item.moduleName);
                        builder.CloseElement();
                        builder.AddMarkupContent(466, "\r\n                                                        ");
                        builder.OpenElement(467, "td");
                        // A profileID of 1 shows an empty profile cell on the first row of a date.
                        // Continuation rows always show profileName.
                        builder.AddContent(468, entry.item.profileID == 1 ? "" : entry.item.profileName);
                        builder.CloseElement();
                        builder.AddMarkupContent(469, "\r\n                                                        ");
                        builder.OpenElement(470, "td");
                        builder.OpenElement(471, "div");
                        builder.AddAttribute(472, "class", "memo_ellipse");
                        builder.OpenElement(473, "a");
                        builder.AddAttribute(474, "class", "memo_cursor badge bg-primary-transparent fs-12 fw-normal hover-effect");
                        builder.AddAttribute(475, "data-bs-toggle", "modal");
                        // Adding one to the zero-based index gives ids starting at MemoModal_1.
                        // Each row's trigger targets the ModalPop with the same id rendered right
                        // after that row.
                        builder.AddAttribute(476, "data-bs-target", "#" + $"MemoModal_{entry.index + 1}");
                        builder.AddMarkupContent(477, "\r\n                                                                    Memo...\r\n                                                                ");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(478, "\r\n                                                        ");
                        builder.OpenElement(479, "td");
                        // The first row of each date writes the hour values as stored, while
                        // continuation rows pass them through FormatTime.
                        builder.AddContent(480, entry.item.upworkHours);
                        builder.CloseElement();
                        builder.AddMarkupContent(481, "\r\n                                                        ");
                        builder.OpenElement(482, "td");
                        builder.AddContent(483, entry.item.fixedHours);
                        builder.CloseElement();
                        builder.AddMarkupContent(484, "\r\n                                                        ");
                        builder.OpenElement(485, "td");
                        builder.AddAttribute(486, "class", "text-danger");
                        builder.AddContent(487, entry.item.offlineHours);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(488, "\r\n                                                    ");
                        // One modal per status entry carries its memo. The ModalId must match the
                        // data-bs-target built for the row above. An empty memo falls back to "No
                        // Memo", shown in a text area.
                        builder.OpenComponent<ModalPop>(489);
                        builder.AddComponentParameter(490, "ModalId", $"MemoModal_{entry.index + 1}");
                        builder.AddComponentParameter(491, "Title", "Memo");
                        builder.AddComponentParameter(492, "Content", entry.item.memo);
                        builder.AddComponentParameter(493, "DefaultMessage", "No Memo");
                        builder.AddComponentParameter(494, "IsTextArea", true);
                        builder.CloseComponent();
                    }
                    else
                    {
                        // Continuation row for an entry that shares its date with the previous
                        // entry. It has no date header and no shading class.
                        builder.OpenElement(495, "tr");
                        builder.OpenElement(496, "td");
                        builder.AddContent(497, entry.item.projectName);
                        builder.CloseElement();
                        builder.AddMarkupContent(498, "\r\n                                                        ");
                        builder.OpenElement(499, "td");
                        builder.AddContent(500, entry.item.clientName);
                        builder.CloseElement();
                        builder.AddMarkupContent(501, "\r\n                                                        ");
                        builder.OpenElement(502, "td");
                        builder.AddContent(503, entry.item.moduleName);
                        builder.CloseElement();
                        builder.AddMarkupContent(504, "\r\n                                                        ");
                        builder.OpenElement(505, "td");
                        // Continuation rows skip the profileID check that the first row of a date
                        // applies.
                        builder.AddContent(506, entry.item.profileName);
                        builder.CloseElement();
                        builder.AddMarkupContent(507, "\r\n                                                        ");
                        builder.OpenElement(508, "td");
                        builder.OpenElement(509, "div");
                        builder.AddAttribute(510, "class", "memo_ellipse");
                        builder.OpenElement(511, "a");
                        builder.AddAttribute(512, "class", "memo_cursor badge bg-primary-transparent fs-12 fw-normal hover-effect");
                        builder.AddAttribute(513, "data-bs-toggle", "modal");
                        builder.AddAttribute(514, "data-bs-target", "#" + $"MemoModal_{entry.index + 1}");
                        builder.AddMarkupContent(515, "\r\n                                                                    Memo...\r\n                                                                ");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(516, "\r\n\r\n                                                        ");
                        builder.OpenElement(517, "td");
                        // Each of the three hour values is formatted separately by FormatTime.
                        builder.AddContent(518, FormatTime(entry.item.upworkHours));
                        builder.CloseElement();
                        builder.AddMarkupContent(519, "\r\n                                                        ");
                        builder.OpenElement(520, "td");
                        builder.AddContent(521, FormatTime(entry.item.fixedHours));
                        builder.CloseElement();
                        builder.AddMarkupContent(522, "\r\n                                                        ");
                        builder.OpenElement(523, "td");
                        builder.AddAttribute(524, "class", "text-danger");
                        builder.AddContent(525, FormatTime(entry.item.offlineHours));
                        builder.CloseElement();
                        builder.CloseElement();
                        // Same memo modal as in the first-row branch, keyed by the same
                        // index-based id.
                        builder.OpenComponent<ModalPop>(526);
                        builder.AddComponentParameter(527, "ModalId", $"MemoModal_{entry.index + 1}");
                        builder.AddComponentParameter(528, "Title", "Memo");
                        builder.AddComponentParameter(529, "Content", entry.item.memo);
                        builder.AddComponentParameter(530, "DefaultMessage", "No Memo");
                        builder.AddComponentParameter(531, "IsTextArea", true);
                        builder.CloseComponent();
                    }
                }
            }
            else
            {
                // Eight columns match the status table header.
                builder.AddMarkupContent(532, "<tr><td colspan=\"8\"><div class=\"text-center p-3\"><div class=\"py-4 m-3\">\r\n                                                            No records found <i class=\"bi bi-exclamation-triangle ms-2 fw-semibold\"></i></div></div></td></tr>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // Everything from here on sits outside the visible page layout. These hidden panels
            // and modals are opened through Bootstrap data attributes elsewhere on the page.
            builder.AddMarkupContent(533, "\r\n    \r\n    ");
            builder.OpenElement(534, "div");
            builder.AddAttribute(535, "class", "offcanvas offcanvas-end ModalW500");
            builder.AddAttribute(536, "tabindex", "-1");
            builder.AddAttribute(537, "id", "NotesProjectModal");
            builder.AddAttribute(538, "aria-labelledby", "NotesProjectModal");
            builder.AddMarkupContent(539, "<div class=\"offcanvas-header\"><h5>Project Manager Appreciation Award</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
            // The award note form validates assignAwardViewModel with data annotations.
            // AddAssignAward runs only when validation passes.
            builder.OpenComponent<EditForm>(540);
            builder.AddComponentParameter(541, "Model", assignAwardViewModel);
            builder.AddComponentParameter(542, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddAssignAward));
            builder.AddAttribute(543, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenComponent<DataAnnotationsValidator>(544);
                content.CloseComponent();
                content.AddMarkupContent(545, "\r\n            ");
                content.OpenElement(546, "div");
                content.AddAttribute(547, "class", "offcanvas-body");
                content.OpenElement(548, "div");
                content.AddAttribute(549, "class", "row");
                content.OpenElement(550, "div");
                content.AddAttribute(551, "class", "col-md-12 form-group");
                // The editor is bound manually with Value, ValueChanged and ValueExpression.
                // ValueChanged writes BadgeDescription straight into the view model.
                content.OpenComponent<CKEditorBlazor>(552);
                content.AddComponentParameter(553, "Id", "editNotes");
                content.AddComponentParameter(554, "Value", assignAwardViewModel.BadgeDescription);
                content.AddComponentParameter(555, "ValueChanged", EventCallback.Factory.Create<string>(this, value => assignAwardViewModel.BadgeDescription = value));
                content.AddComponentParameter(556, "ValueExpression", (Expression<Func<string>>)(() => assignAwardViewModel.BadgeDescription));
                content.CloseComponent();
                content.AddMarkupContent(557, "\r\n                        ");
                // AddValidationMessage takes 558 and 559, which is why the next literal sequence
                // number is 560. Every call in this method leaves one gap like this, and the
                // pattern must be kept when adding fields.
                AddValidationMessage(content, 558, () => assignAwardViewModel.BadgeDescription);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(560, "\r\n            ");
                // Both buttons carry data-bs-dismiss, so the panel closes on click even when
                // validation fails and the submit handler does not run.
                content.AddMarkupContent(561, "<div class=\"offcanvas-footer text-right\"><button data-bs-dismiss=\"offcanvas\" aria-label=\"Close\" type=\"button\" class=\"btn btn-danger\">\r\n                    Cancel\r\n                </button>\r\n                <button data-bs-dismiss=\"offcanvas\" aria-label=\"Close\" type=\"submit\" class=\"btn btn-primary\">\r\n                    Submit\r\n                </button></div>");
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(562, "\r\n    \r\n    ");
            builder.OpenElement(563, "div");
            builder.AddAttribute(564, "class", "offcanvas offcanvas-end ModalW500");
            builder.AddAttribute(565, "tabindex", "-1");
            builder.AddAttribute(566, "id", "EditProfileModal");
            builder.AddAttribute(567, "aria-labelledby", "EditProfileModal");
            // The captured reference is stored in updateUserProfileRef after each render, so other
            // members of the class can pass this element to JavaScript.
            builder.AddElementReferenceCapture(568, value => updateUserProfileRef = value);
            builder.AddMarkupContent(569, "<div class=\"offcanvas-header\"><h5>Edit Profile</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
            builder.OpenElement(570, "div");
            builder.AddAttribute(571, "class", "offcanvas-body");
            // The profile edit form works on userProfile, the copy filled by GetUserProfileById,
            // not on getuserProfile shown in the page header. UpdateUserProfile runs on valid
            // submit. No DataAnnotationsValidator is added inside this form.
            builder.OpenComponent<EditForm>(572);
            builder.AddComponentParameter(573, "Model", userProfile);
            builder.AddComponentParameter(574, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateUserProfile));
            builder.AddComponentParameter(575, "class", "status-repeat-box row mt-0");
            builder.AddAttribute(576, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenElement(577, "div");
                content.AddAttribute(578, "class", "col-md-6 form-group");
                content.AddMarkupContent(579, "<label for=\"inputCity\">First Name</label>\r\n                    ");
                // Unknown parameters such as type, name and class are passed through by InputText
                // as HTML attributes on the rendered input.
                content.OpenComponent<InputText>(580);
                content.AddComponentParameter(581, "type", "text");
                content.AddComponentParameter(582, "name", "localUrl");
                content.AddComponentParameter(583, "class", "form-control");
                content.AddComponentParameter(584, "Value", userProfile.FirstName);
                content.AddComponentParameter(585, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.FirstName = value));
                content.AddComponentParameter(586, "ValueExpression", (Expression<Func<string>>)(() => userProfile.FirstName));
                content.CloseComponent();
                content.AddMarkupContent(587, "\r\n                    ");
                AddValidationMessage(content, 588, () => userProfile.FirstName);
                content.CloseElement();
                content.AddMarkupContent(590, "\r\n                ");
                content.OpenElement(591, "div");
                content.AddAttribute(592, "class", "col-md-6 form-group");
                content.AddMarkupContent(593, "<label for=\"inputCity\">Last Name</label>\r\n                    ");
                content.OpenComponent<InputText>(594);
                content.AddComponentParameter(595, "type", "text");
                content.AddComponentParameter(596, "name", "localUrl");
                content.AddComponentParameter(597, "class", "form-control");
                content.AddComponentParameter(598, "Value", userProfile.LastName);
                content.AddComponentParameter(599, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.LastName = value));
                content.AddComponentParameter(600, "ValueExpression", (Expression<Func<string>>)(() => userProfile.LastName));
                content.CloseComponent();
                content.AddMarkupContent(601, "\r\n                    ");
                AddValidationMessage(content, 602, () => userProfile.LastName);
                content.CloseElement();
                content.AddMarkupContent(604, "\r\n                ");
                content.OpenElement(605, "div");
                content.AddAttribute(606, "class", "col-md-6 form-group");
                content.AddMarkupContent(607, "<label for=\"Email\">Email</label>\r\n                    ");
                content.OpenComponent<InputText>(608);
                content.AddComponentParameter(609, "type", "text");
                content.AddComponentParameter(610, "name", "localUrl");
                content.AddComponentParameter(611, "class", "form-control");
                // The email field is shown but disabled, so a browser does not let the user edit
                // it.
                content.AddComponentParameter(612, "disabled", true);
                content.AddComponentParameter(613, "Value", userProfile.Email);
                content.AddComponentParameter(614, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.Email = value));
                content.AddComponentParameter(615, "ValueExpression", (Expression<Func<string>>)(() => userProfile.Email));
                content.CloseComponent();
                content.AddMarkupContent(616, "\r\n                    ");
                AddValidationMessage(content, 617, () => userProfile.Email);
                content.CloseElement();
                content.AddMarkupContent(619, "\r\n                ");
                content.OpenElement(620, "div");
                content.AddAttribute(621, "class", "col-md-6 form-group");
                content.AddMarkupContent(622, "<label for=\"inputState\">Skype</label>\r\n                    ");
                content.OpenComponent<InputText>(623);
                content.AddComponentParameter(624, "type", "text");
                content.AddComponentParameter(625, "name", "localUrl");
                content.AddComponentParameter(626, "class", "form-control");
                content.AddComponentParameter(627, "Value", userProfile.SkypeMail);
                content.AddComponentParameter(628, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.SkypeMail = value));
                content.AddComponentParameter(629, "ValueExpression", (Expression<Func<string>>)(() => userProfile.SkypeMail));
                content.CloseComponent();
                content.AddMarkupContent(630, "\r\n                    ");
                AddValidationMessage(content, 631, () => userProfile.SkypeMail);
                content.CloseElement();
                content.AddMarkupContent(633, "\r\n                ");
                content.OpenElement(634, "div");
                content.AddAttribute(635, "class", "col-md-6 form-group");
                content.AddMarkupContent(636, "<label for=\"inputState\">Department</label>");
                // The department drop-down and its validation message are rendered only when
                // Model.Departments has items. Otherwise a bare empty select keeps the layout.
                if (Model.Departments != null && Model.Departments.Count > 0)
                {
                    content.OpenComponent<InputSelect<string>>(637);
                    content.AddComponentParameter(638, "class", "form-control");
                    content.AddComponentParameter(639, "Value", userProfile.DepartmentId);
                    content.AddComponentParameter(640, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.DepartmentId = value));
                    content.AddComponentParameter(641, "ValueExpression", (Expression<Func<string>>)(() => userProfile.DepartmentId));
                    content.AddComponentParameter(642, "ChildContent", (RenderFragment)(options =>
                    {
                        // The first option's empty value lets the validation on DepartmentId flag
                        // a missing choice.
                        options.AddMarkupContent(643, "<option value>Select Department</option>");
                        foreach (DepartmentModel department in Model.Departments)
                        {
                            options.OpenElement(644, "option");
                            // Departments are selected by Id, so DepartmentId stores an Id, while
                            // Designation below stores a name.
                            options.AddAttribute(645, "value", department.Id);
                            options.AddContent(646, department.Name);
                            options.CloseElement();
                        }
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(647, "\r\n                        ");
                    AddValidationMessage(content, 648, () => userProfile.DepartmentId);
                }
                else
                {
                    content.AddMarkupContent(650, "<select></select>");
                }
                content.CloseElement();
                content.AddMarkupContent(651, "\r\n                ");
                content.OpenElement(652, "div");
                content.AddAttribute(653, "class", "col-md-6 form-group");
                content.AddMarkupContent(654, "<label for=\"inputState\">Designation</label>");
                // Designation has no fallback, so an empty list leaves just the label.
                if (Model.Designations != null && Model.Designations.Count > 0)
                {
                    content.OpenComponent<InputSelect<string>>(655);
                    content.AddComponentParameter(656, "class", "form-control");
                    content.AddComponentParameter(657, "Value", userProfile.Designation);
                    content.AddComponentParameter(658, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.Designation = value));
                    content.AddComponentParameter(659, "ValueExpression", (Expression<Func<string>>)(() => userProfile.Designation));
                    content.AddComponentParameter(660, "ChildContent", (RenderFragment)(options =>
                    {
                        options.AddMarkupContent(661, "<option value>Select Designation</option>");
                        foreach (DesignationModel designation in Model.Designations)
                        {
                            options.OpenElement(662, "option");
                            // Name is used both as value and text, matching the Designation string
                            // compared with "Trainee" in the page body.
                            options.AddAttribute(663, "value", designation.Name);
                            options.AddContent(664, designation.Name);
                            options.CloseElement();
                        }
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(665, "\r\n                        ");
                    AddValidationMessage(content, 666, () => userProfile.Designation);
                }
                content.CloseElement();
                content.AddMarkupContent(668, "\r\n                ");
                content.OpenElement(669, "div");
                content.AddAttribute(670, "class", "col-md-6 form-group");
                content.AddMarkupContent(671, "<label>Status</label>\r\n                    ");
                // A plain select bound by hand the same way @bind would generate it. FormatValue
                // writes the current int, and the change binder parses the chosen string back into
                // IsActive.
                content.OpenElement(672, "select");
                content.AddAttribute(673, "class", "form-control");
                content.AddAttribute(674, "value", BindConverter.FormatValue(userProfile.IsActive));
                // CreateBinder parses the posted string as int. If parsing fails, the last value
                // passed to it is kept.
                content.AddAttribute(675, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => userProfile.IsActive = value, userProfile.IsActive));
                // Tells the renderer that the onchange handler updates the value attribute, so the
                // diff does not later undo the user's choice in the DOM.
                content.SetUpdatesAttributeName("value");
                content.OpenElement(676, "option");
                // The option values "1", "0" and "2" are parsed into IsActive, which holds 1 for
                // Active, 0 for InActive and 2 for IsNewRequest.
                content.AddAttribute(677, "value", "1");
                content.AddContent(678, "Active");
                content.CloseElement();
                content.AddMarkupContent(679, "\r\n                        ");
                content.OpenElement(680, "option");
                content.AddAttribute(681, "value", "0");
                content.AddContent(682, "InActive");
                content.CloseElement();
                content.AddMarkupContent(683, "\r\n                        ");
                content.OpenElement(684, "option");
                content.AddAttribute(685, "value", "2");
                content.AddContent(686, "IsNewRequest");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(687, "\r\n                ");
                content.OpenElement(688, "div");
                content.AddAttribute(689, "class", "col-md-6 form-group");
                content.AddMarkupContent(690, "<label>Can Edit Status</label>\r\n                    ");
                // InputSelect<bool> parses the option strings "false" and "true" into
                // CanEditStatus.
                content.OpenComponent<InputSelect<bool>>(691);
                content.AddComponentParameter(692, "class", "form-control");
                content.AddComponentParameter(693, "Value", userProfile.CanEditStatus);
                content.AddComponentParameter(694, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => userProfile.CanEditStatus = value));
                content.AddComponentParameter(695, "ValueExpression", (Expression<Func<bool>>)(() => userProfile.CanEditStatus));
                content.AddComponentParameter(696, "ChildContent", (RenderFragment)(options =>
                {
                    options.AddMarkupContent(697, "<option value=\"false\">No</option>\r\n                        ");
                    options.AddMarkupContent(698, "<option value=\"true\">Yes</option>");
                }));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(699, "\r\n                ");
                content.OpenElement(700, "div");
                content.AddAttribute(701, "class", "col-md-6 form-group");
                content.AddMarkupContent(702, "<label for=\"inputState\">Phone Number</label>\r\n                    ");
                content.OpenComponent<InputText>(703);
                // Passed through as a raw HTML attribute, so the browser runs the page's
                // allowOnlyDigits script function on keydown. Blazor does not run any C# for this
                // event.
                content.AddComponentParameter(704, "onkeydown", "allowOnlyDigits(event)");
                content.AddComponentParameter(705, "type", "text");
                content.AddComponentParameter(706, "name", "localUrl");
                content.AddComponentParameter(707, "class", "form-control");
                // Caps input at 13 characters in the browser. Server-side rules, if any, come from
                // the model's annotations.
                content.AddComponentParameter(708, "maxlength", "13");
                content.AddComponentParameter(709, "Value", userProfile.PhoneNumber);
                content.AddComponentParameter(710, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.PhoneNumber = value));
                content.AddComponentParameter(711, "ValueExpression", (Expression<Func<string>>)(() => userProfile.PhoneNumber));
                content.CloseComponent();
                content.AddMarkupContent(712, "\r\n                    ");
                AddValidationMessage(content, 713, () => userProfile.PhoneNumber);
                content.CloseElement();
                content.AddMarkupContent(715, "\r\n                ");
                content.OpenElement(716, "div");
                content.AddAttribute(717, "class", "col-md-6 form-group");
                content.AddMarkupContent(718, "<label for=\"inputState\">Date Of Joining</label>\r\n                    ");
                // The onclick string is plain JavaScript that opens the native date picker on
                // click.
                content.OpenElement(719, "input");
                content.AddAttribute(720, "onclick", "this.showPicker()");
                content.AddAttribute(721, "type", "date");
                content.AddAttribute(722, "class", "form-control");
                // HTML date inputs exchange values as yyyy-MM-dd, so formatting and parsing both
                // use that pattern with the invariant culture, whatever the user's locale.
                content.AddAttribute(723, "value", BindConverter.FormatValue(userProfile.JoiningDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                content.AddAttribute(724, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => userProfile.JoiningDate = value, userProfile.JoiningDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                content.SetUpdatesAttributeName("value");
                content.CloseElement();
                content.AddMarkupContent(725, "\r\n                    ");
                AddValidationMessage(content, 726, () => userProfile.JoiningDate);
                content.CloseElement();
                content.AddMarkupContent(728, "\r\n                ");
                content.OpenElement(729, "div");
                content.AddAttribute(730, "class", "col-sm-12 mb-3");
                content.AddMarkupContent(731, "<label for=\"Experience\" class=\"form-label\">Exp On Joining (Old Exp)</label>\r\n                    ");
                content.OpenElement(732, "div");
                content.AddAttribute(733, "class", "row");
                content.OpenElement(734, "div");
                content.AddAttribute(735, "class", "col-md-6");
                // Years and months of prior experience are two separate int selects bound to
                // TotalExperienceYear and TotalExperienceMonth. Other members of the class combine
                // them into months for experienceOnJoining.
                content.OpenElement(736, "select");
                content.AddAttribute(737, "class", "form-control");
                content.AddAttribute(738, "id", "Years");
                content.AddAttribute(739, "name", "Years");
                content.AddAttribute(740, "value", BindConverter.FormatValue(TotalExperienceYear));
                content.AddAttribute(741, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => TotalExperienceYear = value, TotalExperienceYear));
                content.SetUpdatesAttributeName("value");
                // The disabled, pre-selected placeholder has an empty value and cannot be picked
                // again once a real option is chosen.
                content.OpenElement(742, "option");
                content.AddAttribute(743, "disabled");
                content.AddAttribute(744, "selected");
                content.AddAttribute(745, "value");
                content.AddContent(746, "Select Years");
                content.CloseElement();
                // Offers 0 to 15 years, with "year" for 1 and "years" otherwise.
                for (int year = 0; year <= 15; year++)
                {
                    content.OpenElement(747, "option");
                    content.AddAttribute(748, "value", year);
                    content.AddContent(749, year);
                    content.AddContent(750, " ");
                    content.AddContent(751, year == 1 ? "year" : "years");
                    content.CloseElement();
                }
                content.CloseElement();
                content.AddMarkupContent(752, "\r\n                            <small id=\"YearsError\" class=\"text-danger\" style=\"display:none;\"></small>");
                content.CloseElement();
                content.AddMarkupContent(753, "\r\n                        ");
                content.OpenElement(754, "div");
                content.AddAttribute(755, "class", "col-md-6");
                content.OpenElement(756, "select");
                content.AddAttribute(757, "class", "form-control");
                content.AddAttribute(758, "id", "Months");
                content.AddAttribute(759, "name", "Months");
                content.AddAttribute(760, "value", BindConverter.FormatValue(TotalExperienceMonth));
                content.AddAttribute(761, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => TotalExperienceMonth = value, TotalExperienceMonth));
                content.SetUpdatesAttributeName("value");
                content.OpenElement(762, "option");
                content.AddAttribute(763, "disabled");
                content.AddAttribute(764, "selected");
                content.AddAttribute(765, "value");
                content.AddContent(766, "Select Months");
                content.CloseElement();
                // Offers 0 to 11 months, the range a remainder of division by 12 can take.
                for (int month = 0; month <= 11; month++)
                {
                    content.OpenElement(767, "option");
                    content.AddAttribute(768, "value", month);
                    content.AddContent(769, month);
                    content.AddContent(770, " ");
                    content.AddContent(771, month == 1 ? "month" : "months");
                    content.CloseElement();
                }
                content.CloseElement();
                content.AddMarkupContent(772, "\r\n                            <small id=\"MonthsError\" class=\"text-danger\" style=\"display:none;\"></small>");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(773, "\r\n                ");
                content.OpenElement(774, "div");
                content.AddAttribute(775, "class", "col-md-12 form-group");
                content.AddMarkupContent(776, "<label for=\"inputState\">Skills</label>\r\n\r\n                    ");
                // Skill selection goes through a typeahead whose chosen items live in
                // _selectedtech, not in userProfile.Skills. Other members of the class are
                // expected to move them between the two.
                content.OpenComponent<Autocomplete<SelectList, SelectList>>(777);
                // GetSelectedTech is called once at least one character is typed (MinimumLength
                // 1), and also on focus, because ShowDropDownOnFocus is true.
                content.AddComponentParameter(778, "SearchMethod", (Func<string, Task<IEnumerable<SelectList>>>)GetSelectedTech);
                content.AddComponentParameter(779, "EnableDropDown", true);
                content.AddComponentParameter(780, "ShowDropDownOnFocus", (bool?)true);
                content.AddComponentParameter(781, "MinimumLength", 1);
                // When a search finds nothing, the NotFoundTemplate offers to add the text, and
                // ItemAddedMethod creates the new item to be selected.
                content.AddComponentParameter(782, "AddItemOnEmptyResultMethod", (Func<string, Task<SelectList>>)ItemAddedMethod);
                content.AddComponentParameter(783, "Placeholder", "Search by first name...");
                content.AddComponentParameter(784, "Values", _selectedtech);
                // ValuesChanged replaces the whole list with the one the component reports.
                content.AddComponentParameter(785, "ValuesChanged", EventCallback.Factory.Create<IList<SelectList>>(this, value => _selectedtech = value));
                content.AddComponentParameter(786, "ValuesExpression", (Expression<Func<IList<SelectList>>>)(() => _selectedtech));
                content.AddComponentParameter(787, "ResultTemplate", (RenderFragment<SelectList>)(selectList => items =>
                {
                    items.AddContent(788, selectList.Name);
                }));
                content.AddComponentParameter(789, "HelpTemplate", (RenderFragment)(items =>
                {
                    items.AddMarkupContent(790, "\r\n                            Please enter a minimum of 1 characters to perform a search.\r\n                        ");
                }));
                content.AddComponentParameter(791, "NotFoundTemplate", (RenderFragment<string>)(searchText => items =>
                {
                    items.AddMarkupContent(792, "\r\n                            Add \"");
                    items.AddContent(793, searchText);
                    items.AddMarkupContent(794, "\" as a new user <br>\r\n                            The newly added skill will be selected after being added.\r\n                        ");
                }));
                content.AddComponentParameter(795, "SelectedTemplate", (RenderFragment<SelectList>)(selectList => items =>
                {
                    items.AddContent(796, selectList.Name);
                }));
                content.CloseComponent();
                content.AddMarkupContent(797, "\r\n                    ");
                // The validation message is tied to userProfile.Skills even though the typeahead
                // edits _selectedtech.
                AddValidationMessage(content, 798, () => userProfile.Skills);
                content.CloseElement();
                content.AddMarkupContent(800, "\r\n                ");
                content.OpenElement(801, "div");
                content.AddAttribute(802, "class", "col-md-6 form-group");
                content.AddMarkupContent(803, "<label>Address</label>\r\n                    ");
                content.OpenComponent<InputText>(804);
                content.AddComponentParameter(805, "type", "text");
                content.AddComponentParameter(806, "class", "form-control");
                content.AddComponentParameter(807, "placeholder", "Address");
                content.AddComponentParameter(808, "Value", userProfile.Address);
                content.AddComponentParameter(809, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userProfile.Address = value));
                content.AddComponentParameter(810, "ValueExpression", (Expression<Func<string>>)(() => userProfile.Address));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(811, "\r\n                ");
                // The zip code field is static markup with no binding, so what is typed there
                // never reaches userProfile.
                content.AddMarkupContent(812, "<div class=\"col-md-6 form-group\"><label>Zip Code</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder=\"Zip Code\"></div>\r\n                ");
                content.AddMarkupContent(813, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Submit</button></div>");
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(814, "\r\n    \r\n    \r\n    ");
            builder.OpenElement(815, "div");
            builder.AddAttribute(816, "class", "offcanvas offcanvas-end ModalW500 feedback-form");
            builder.AddAttribute(817, "tabindex", "-1");
            builder.AddAttribute(818, "id", "CreateNewFormModal");
            builder.AddAttribute(819, "aria-labelledby", "CreateNewFormModalLabel");
            // Stores the add-feedback panel element in addTraineeFeedbackModelRef after each
            // render.
            builder.AddElementReferenceCapture(820, value => addTraineeFeedbackModelRef = value);
            builder.AddMarkupContent(821, "<div class=\"offcanvas-header\"><h5>Feedback form</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
            builder.OpenElement(822, "div");
            builder.AddAttribute(823, "class", "offcanvas-body");
            builder.OpenElement(824, "div");
            builder.AddAttribute(825, "class", "feedback-body m-0");
            builder.OpenElement(826, "div");
            builder.AddAttribute(827, "class", "row");
            builder.OpenElement(828, "div");
            builder.AddAttribute(829, "class", "col-sm-12 form-group");
            builder.OpenElement(830, "div");
            builder.AddAttribute(831, "class", "d-flex gap-2 align-items-center");
            builder.AddMarkupContent(832, "<label for=\"inputState\" class=\"nowrap mb-1\">Feedback Type</label>\r\n                            ");
            // The add panel offers only the "Monthly Trainee Feedback" type, while the update
            // panel below also offers "Performance Feedback".
            builder.OpenElement(833, "select");
            builder.AddAttribute(834, "id", "inputState");
            builder.AddAttribute(835, "class", "form-control w250");
            // Using oninput reports each change right away, and OnFeedBackTypeChange switches
            // ShowPerformaceFeedbackForm, which decides the form body below.
            builder.AddAttribute(836, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnFeedBackTypeChange(e)));
            builder.OpenElement(837, "option");
            builder.AddAttribute(838, "value", "1");
            builder.AddAttribute(839, "selected");
            builder.AddContent(840, "Monthly Trainee Feedback");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(841, "\r\n\r\n                \r\n\r\n                ");
            builder.OpenElement(842, "div");
            builder.AddAttribute(843, "class", "status-repeat-box row m-0 p-0");
            builder.AddMarkupContent(844, "<div class=\"card-header\"><div class=\"card-title\">Trainee Performance Evaluation</div></div>\r\n                    ");
            builder.OpenElement(845, "div");
            builder.AddAttribute(846, "class", "card-body");
            builder.OpenElement(847, "div");
            // The add form validates traineeFeedbackVM.addMonthlyFeedback with data annotations
            // and calls AddTraineeFeedbackByTL only when it is valid.
            builder.OpenComponent<EditForm>(848);
            builder.AddComponentParameter(849, "Model", traineeFeedbackVM.addMonthlyFeedback);
            builder.AddComponentParameter(850, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddTraineeFeedbackByTL));
            builder.AddComponentParameter(851, "class", "row");
            builder.AddAttribute(852, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenComponent<DataAnnotationsValidator>(853);
                content.CloseComponent();
                content.AddMarkupContent(854, "\r\n                                ");
                content.OpenElement(855, "div");
                content.AddAttribute(856, "class", "col-md-6 form-group");
                content.AddMarkupContent(857, "<label>Name of the Trainee</label>\r\n                                    ");
                content.OpenComponent<InputText>(858);
                content.AddComponentParameter(859, "class", "form-control");
                content.AddComponentParameter(860, "disabled", true);
                // The trainee's name, department and designation come from traineeProfileDetails
                // and are shown disabled. The bindings still write back if a value changes.
                content.AddComponentParameter(861, "Value", traineeFeedbackVM.traineeProfileDetails.FirstName);
                content.AddComponentParameter(862, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.traineeProfileDetails.FirstName = value));
                content.AddComponentParameter(863, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.traineeProfileDetails.FirstName));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(864, "\r\n                                ");
                content.OpenElement(865, "div");
                content.AddAttribute(866, "class", "col-md-6 form-group");
                content.AddMarkupContent(867, "<label>Department</label>\r\n                                    ");
                content.OpenComponent<InputText>(868);
                content.AddComponentParameter(869, "class", "form-control");
                content.AddComponentParameter(870, "disabled", true);
                content.AddComponentParameter(871, "Value", traineeFeedbackVM.traineeProfileDetails.Department);
                content.AddComponentParameter(872, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.traineeProfileDetails.Department = value));
                content.AddComponentParameter(873, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.traineeProfileDetails.Department));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(874, "\r\n                                ");
                content.OpenElement(875, "div");
                content.AddAttribute(876, "class", "col-md-6 form-group");
                content.AddMarkupContent(877, "<label>Designation</label>\r\n                                    ");
                content.OpenComponent<InputText>(878);
                content.AddComponentParameter(879, "class", "form-control");
                content.AddComponentParameter(880, "disabled", true);
                content.AddComponentParameter(881, "Value", traineeFeedbackVM.traineeProfileDetails.Designation);
                content.AddComponentParameter(882, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.traineeProfileDetails.Designation = value));
                content.AddComponentParameter(883, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.traineeProfileDetails.Designation));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(884, "\r\n                                ");
                content.OpenElement(885, "div");
                content.AddAttribute(886, "class", "col-md-6 form-group");
                content.AddMarkupContent(887, "<label>Date of Joining</label>\r\n                                    ");
                content.OpenElement(888, "div");
                content.AddAttribute(889, "class", "input-group");
                content.OpenElement(890, "input");
                content.AddAttribute(891, "id", "traineeJoiningDate");
                content.AddAttribute(892, "type", "date");
                content.AddAttribute(893, "onclick", "this.showPicker()");
                content.AddAttribute(894, "class", "form-control");
                content.AddAttribute(895, "value", BindConverter.FormatValue(traineeFeedbackVM.traineeProfileDetails.JoiningDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                content.AddAttribute(896, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => traineeFeedbackVM.traineeProfileDetails.JoiningDate = value, traineeFeedbackVM.traineeProfileDetails.JoiningDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                content.SetUpdatesAttributeName("value");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(897, "\r\n                                ");
                content.OpenElement(898, "div");
                content.AddAttribute(899, "class", "col-md-6 form-group");
                content.AddMarkupContent(900, "<label>Assessment Month <span class=\"astrisk\">*</span></label>\r\n                                    ");
                // The assessment month starts at currentMonth, the same field as the status
                // table's picker. A new choice goes to HandleFromChangeAssessment.
                content.OpenComponent<MonthYearPicker>(901);
                content.AddComponentParameter(902, "CurrentMonth", currentMonth);
                content.AddComponentParameter(903, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, HandleFromChangeAssessment));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(904, "\r\n                                ");
                content.OpenElement(905, "div");
                content.AddAttribute(906, "class", "col-md-6 form-group");
                content.AddMarkupContent(907, "<label for=\"inputState\">Name of Immediate Mentor <span class=\"astrisk\">*</span></label>\r\n                                    ");
                content.OpenComponent<InputText>(908);
                content.AddComponentParameter(909, "class", "form-control");
                content.AddComponentParameter(910, "Value", traineeFeedbackVM.addMonthlyFeedback.MentorName);
                content.AddComponentParameter(911, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.addMonthlyFeedback.MentorName = value));
                content.AddComponentParameter(912, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.addMonthlyFeedback.MentorName));
                content.CloseComponent();
                content.AddMarkupContent(913, "\r\n                                    ");
                AddValidationMessage(content, 914, () => traineeFeedbackVM.addMonthlyFeedback.MentorName);
                content.CloseElement();
                // The two branches exclude each other. When the flag is false the mentor feedback
                // fields and Save button are shown; when true, static performance markup.
                if (!ShowPerformaceFeedbackForm)
                {
                    content.OpenElement(916, "div");
                    content.OpenElement(917, "div");
                    content.AddAttribute(918, "class", "status-repeat-box row  p-0");
                    content.AddMarkupContent(919, "<div class=\"card-header\"><div class=\"card-title\">Feedback Form Immediate Mentor </div></div>\r\n                                            ");
                    content.OpenElement(920, "div");
                    content.AddAttribute(921, "class", "card-body");
                    content.OpenElement(922, "div");
                    content.AddAttribute(923, "class", "row");
                    content.OpenElement(924, "div");
                    content.AddAttribute(925, "class", "col-md-12 form-group");
                    content.AddMarkupContent(926, "<label>Performance <span class=\"astrisk\">*</span></label>\r\n                                                        ");
                    content.OpenElement(927, "div");
                    content.AddAttribute(928, "class", "d-flex performance-content");
                    // Performance is chosen through checkboxes built from performanceList, whose
                    // Selected flags drive the checked state. The lambda captures the loop
                    // variable, so each box reports its own item.
                    foreach (ListItemModel model in traineeFeedbackVM.performanceList)
                    {
                        content.OpenElement(929, "label");
                        content.AddAttribute(930, "class", "performance-label bg-transparent");
                        content.OpenElement(931, "input");
                        content.AddAttribute(932, "type", "checkbox");
                        content.AddAttribute(933, "value", traineeFeedbackVM.addMonthlyFeedback.Performance);
                        content.AddAttribute(934, "checked", model.Selected);
                        // The true argument marks the add form. The update form passes false to
                        // the same OnCheckboxChanged handler.
                        content.AddAttribute(935, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckboxChanged(e, model, true)));
                        content.CloseElement();
                        content.AddContent(936, " ");
                        content.AddContent(937, model.Text);
                        content.CloseElement();
                    }
                    content.CloseElement();
                    content.AddMarkupContent(938, "\r\n                                                        ");
                    // Validation reads addMonthlyFeedback.Performance, so OnCheckboxChanged must
                    // copy the chosen item's value there for this rule to pass.
                    AddValidationMessage(content, 939, () => traineeFeedbackVM.addMonthlyFeedback.Performance);
                    content.CloseElement();
                    content.AddMarkupContent(941, "\r\n                                                    ");
                    content.OpenElement(942, "div");
                    content.AddAttribute(943, "class", "col-md-12 form-group");
                    content.AddMarkupContent(944, "<label>Skill Set <span class=\"astrisk\">*</span></label>\r\n                                                        ");
                    content.OpenComponent<InputText>(945);
                    content.AddComponentParameter(946, "class", "form-control");
                    content.AddComponentParameter(947, "Value", traineeFeedbackVM.addMonthlyFeedback.SkillSet);
                    content.AddComponentParameter(948, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.addMonthlyFeedback.SkillSet = value));
                    content.AddComponentParameter(949, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.addMonthlyFeedback.SkillSet));
                    content.CloseComponent();
                    content.AddMarkupContent(950, "\r\n                                                        ");
                    AddValidationMessage(content, 951, () => traineeFeedbackVM.addMonthlyFeedback.SkillSet);
                    content.CloseElement();
                    content.AddMarkupContent(953, "\r\n                                                    ");
                    content.OpenElement(954, "div");
                    content.AddAttribute(955, "class", "col-md-12 form-group");
                    content.AddMarkupContent(956, "<label>Comments <span class=\"astrisk\">*</span></label>\r\n                                                        ");
                    content.OpenComponent<InputTextArea>(957);
                    content.AddComponentParameter(958, "class", "form-control");
                    content.AddComponentParameter(959, "style", "height: 61px;");
                    content.AddComponentParameter(960, "Value", traineeFeedbackVM.addMonthlyFeedback.Comments);
                    content.AddComponentParameter(961, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.addMonthlyFeedback.Comments = value));
                    content.AddComponentParameter(962, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.addMonthlyFeedback.Comments));
                    content.CloseComponent();
                    content.AddMarkupContent(963, "\r\n                                                        ");
                    AddValidationMessage(content, 964, () => traineeFeedbackVM.addMonthlyFeedback.Comments);
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(966, "\r\n                                            ");
                    content.AddMarkupContent(967, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Save</button></div>");
                    content.CloseElement();
                    content.CloseElement();
                }
                else if (ShowPerformaceFeedbackForm)
                {
                    // This block is fixed markup with no bindings or handlers. Its Save button
                    // submits the surrounding EditForm, so validation still runs on
                    // addMonthlyFeedback.
                    content.AddMarkupContent(968, "<div><div class=\"status-repeat-box row  p-0\"><div class=\"card-header\"><div class=\"card-title\">Performance for April</div></div>\r\n                                            <div class=\"input-group date-selectbox\"><input type=\"text\" class=\"form-control\" value=\"Feb 2024\">\r\n                                                <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div>\r\n                                            <div class=\"card-body\"><div class=\"row\"><div class=\"col-sm-12\"><p class=\"small mb-5\"><i><b>Note:</b> Most of the calculations are done on\r\n                                                                automated algorithm based on daily status added by you and\r\n                                                                your team in 3T along with manager and client feedback.\r\n                                                            </i></p></div></div>\r\n                                                <div class=\"row\"><div class=\"col-md-6 form-group\"><div class=\"input-group\"><div class=\"input-group-text fs-12\">To</div>\r\n                                                            <input type=\"text\" class=\"form-control\" placeholder></div></div>\r\n                                                    <div class=\"col-md-6 form-group\"><div class=\"input-group\"><div class=\"input-group-text fs-12\">CC</div>\r\n                                                            <input type=\"text\" class=\"form-control\" placeholder></div></div>\r\n                                                    <div class=\"col-md-12 form-group mb-2\"><div class=\"d-flex justify-content-start gap-2\"><label>\r\n                                                                Overall Rating <span class=\"small\">\r\n                                                                    (For April\r\n                                                                    /2024)\r\n                                                                </span></label>\r\n                                                            <div class=\"feedbackRating star_rating\"><i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i></div></div></div>\r\n                                                    <div class=\"col-md-12 form-group\"><div class=\"d-flex justify-content-start gap-2\"><label>Manager Feedback Rating</label>\r\n                                                            <div class=\"feedbackRating star_rating\"><i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i></div></div>\r\n                                                        <textarea id=\"inputState\" class=\"form-control\" style=\"height: 100px;\"></textarea></div>\r\n                                                    <div class=\"col-md-12 form-group mb-0\"><div class=\"d-flex justify-content-start gap-2\"><label>Client's Feedback Rating </label>\r\n                                                            <div class=\"feedbackRating star_rating\"><i class=\"ri-star-fill color_star\"></i>\r\n                                                                <i class=\"ri-star-fill color_star\"></i>\r\n                                                                <i class=\"ri-star-fill color_star\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i></div></div>\r\n                                                        <textarea id=\"inputState\" class=\"form-control\" style=\"height: 100px;\"></textarea></div></div></div></div>\r\n                                        <div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Save</button></div></div>");
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(969, "\r\n\r\n    ");
            builder.OpenElement(970, "div");
            builder.AddAttribute(971, "class", "offcanvas offcanvas-end ModalW500 feedback-form");
            builder.AddAttribute(972, "tabindex", "-1");
            builder.AddAttribute(973, "id", "UpdateTraineeFeedbackModel");
            builder.AddAttribute(974, "aria-labelledby", "UpdateTraineeFeedbackModelLabel");
            // Stores the update panel element in updateTraineeFeedbackModel after each render.
            builder.AddElementReferenceCapture(975, value => updateTraineeFeedbackModel = value);
            builder.AddMarkupContent(976, "<div class=\"offcanvas-header\"><h5>Update Feedback form</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
            builder.OpenElement(977, "div");
            builder.AddAttribute(978, "class", "offcanvas-body");
            builder.OpenElement(979, "div");
            builder.AddAttribute(980, "class", "feedback-body m-0");
            builder.OpenElement(981, "div");
            builder.AddAttribute(982, "class", "row");
            builder.OpenElement(983, "div");
            builder.AddAttribute(984, "class", "col-sm-12 form-group");
            builder.OpenElement(985, "div");
            builder.AddAttribute(986, "class", "d-flex gap-2 align-items-center");
            builder.AddMarkupContent(987, "<label for=\"inputState\" class=\"nowrap mb-1\">Feedback Type</label>\r\n                            ");
            builder.OpenElement(988, "select");
            builder.AddAttribute(989, "id", "inputState");
            builder.AddAttribute(990, "class", "form-control w250");
            // Choosing option "2" through OnFeedBackTypeChange is how the update panel reaches the
            // performance markup branch.
            builder.AddAttribute(991, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnFeedBackTypeChange(e)));
            builder.OpenElement(992, "option");
            builder.AddAttribute(993, "value", "1");
            builder.AddAttribute(994, "selected");
            builder.AddContent(995, "Monthly Trainee Feedback");
            builder.CloseElement();
            builder.AddMarkupContent(996, "\r\n                                ");
            builder.OpenElement(997, "option");
            builder.AddAttribute(998, "value", "2");
            builder.AddContent(999, "Performance Feedback");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1000, "\r\n\r\n                \r\n\r\n                ");
            builder.OpenElement(1001, "div");
            builder.AddAttribute(1002, "class", "status-repeat-box row m-0 p-0");
            builder.AddMarkupContent(1003, "<div class=\"card-header\"><div class=\"card-title\">Trainee Performance Evaluation</div></div>\r\n                    ");
            builder.OpenElement(1004, "div");
            builder.AddAttribute(1005, "class", "card-body");
            builder.OpenElement(1006, "div");
            // The update form works on traineeFeedbackVM.updateMonthlyFeedback, which the edit
            // button loads through GetMonthlyTraineeFeedbackById. UpdateMonthlyFeedbackByTL runs
            // on valid submit.
            builder.OpenComponent<EditForm>(1007);
            builder.AddComponentParameter(1008, "Model", traineeFeedbackVM.updateMonthlyFeedback);
            builder.AddComponentParameter(1009, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateMonthlyFeedbackByTL));
            builder.AddComponentParameter(1010, "class", "row");
            builder.AddAttribute(1011, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenComponent<DataAnnotationsValidator>(1012);
                content.CloseComponent();
                content.AddMarkupContent(1013, "\r\n                                ");
                content.OpenElement(1014, "div");
                content.AddAttribute(1015, "class", "col-md-6 form-group");
                content.AddMarkupContent(1016, "<label>Name of the Trainee</label>\r\n                                    ");
                content.OpenComponent<InputText>(1017);
                content.AddComponentParameter(1018, "class", "form-control");
                content.AddComponentParameter(1019, "disabled", true);
                content.AddComponentParameter(1020, "Value", traineeFeedbackVM.traineeProfileDetails.FirstName);
                content.AddComponentParameter(1021, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.traineeProfileDetails.FirstName = value));
                content.AddComponentParameter(1022, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.traineeProfileDetails.FirstName));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(1023, "\r\n                                ");
                content.OpenElement(1024, "div");
                content.AddAttribute(1025, "class", "col-md-6 form-group");
                content.AddMarkupContent(1026, "<label>Department</label>\r\n                                    ");
                content.OpenComponent<InputText>(1027);
                content.AddComponentParameter(1028, "class", "form-control");
                content.AddComponentParameter(1029, "disabled", true);
                content.AddComponentParameter(1030, "Value", traineeFeedbackVM.traineeProfileDetails.Department);
                content.AddComponentParameter(1031, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.traineeProfileDetails.Department = value));
                content.AddComponentParameter(1032, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.traineeProfileDetails.Department));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(1033, "\r\n                                ");
                content.OpenElement(1034, "div");
                content.AddAttribute(1035, "class", "col-md-6 form-group");
                content.AddMarkupContent(1036, "<label>Designation</label>\r\n                                    ");
                content.OpenComponent<InputText>(1037);
                content.AddComponentParameter(1038, "class", "form-control");
                content.AddComponentParameter(1039, "disabled", true);
                content.AddComponentParameter(1040, "Value", traineeFeedbackVM.traineeProfileDetails.Designation);
                content.AddComponentParameter(1041, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.traineeProfileDetails.Designation = value));
                content.AddComponentParameter(1042, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.traineeProfileDetails.Designation));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(1043, "\r\n                                ");
                content.OpenElement(1044, "div");
                content.AddAttribute(1045, "class", "col-md-6 form-group");
                content.AddMarkupContent(1046, "<label>Date of Joining</label>\r\n                                    ");
                content.OpenElement(1047, "div");
                content.AddAttribute(1048, "class", "input-group");
                content.OpenElement(1049, "input");
                content.AddAttribute(1050, "id", "traineeJoiningDate");
                content.AddAttribute(1051, "type", "date");
                content.AddAttribute(1052, "onclick", "this.showPicker()");
                content.AddAttribute(1053, "class", "form-control");
                content.AddAttribute(1054, "value", BindConverter.FormatValue(traineeFeedbackVM.traineeProfileDetails.JoiningDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                content.AddAttribute(1055, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => traineeFeedbackVM.traineeProfileDetails.JoiningDate = value, traineeFeedbackVM.traineeProfileDetails.JoiningDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                content.SetUpdatesAttributeName("value");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1056, "\r\n                                ");
                content.OpenElement(1057, "div");
                content.AddAttribute(1058, "class", "col-md-6 form-group");
                content.AddMarkupContent(1059, "<label>Assessment Month <span class=\"astrisk\">*</span></label>\r\n                                    ");
                content.OpenElement(1060, "div");
                content.AddAttribute(1061, "class", "input-group");
                content.OpenComponent<MonthYearPicker>(1062);
                // The picker starts from assessmentMonth, not currentMonth, so it can open on the
                // loaded record's month. Changes go to HandleFromChangeAssessmentUpd.
                content.AddComponentParameter(1063, "CurrentMonth", assessmentMonth);
                content.AddComponentParameter(1064, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, HandleFromChangeAssessmentUpd));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1065, "\r\n                                ");
                content.OpenElement(1066, "div");
                content.AddAttribute(1067, "class", "col-md-6 form-group");
                content.AddMarkupContent(1068, "<label for=\"inputState\">Name of Immediate Mentor <span class=\"astrisk\">*</span></label>\r\n                                    ");
                content.OpenComponent<InputText>(1069);
                content.AddComponentParameter(1070, "class", "form-control");
                content.AddComponentParameter(1071, "Value", traineeFeedbackVM.updateMonthlyFeedback.MentorName);
                content.AddComponentParameter(1072, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.updateMonthlyFeedback.MentorName = value));
                content.AddComponentParameter(1073, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.updateMonthlyFeedback.MentorName));
                content.CloseComponent();
                content.AddMarkupContent(1074, "\r\n                                    ");
                AddValidationMessage(content, 1075, () => traineeFeedbackVM.updateMonthlyFeedback.MentorName);
                content.CloseElement();
                if (!ShowPerformaceFeedbackForm)
                {
                    content.OpenElement(1077, "div");
                    content.OpenElement(1078, "div");
                    content.AddAttribute(1079, "class", "status-repeat-box row  p-0");
                    content.AddMarkupContent(1080, "<div class=\"card-header\"><div class=\"card-title\">Feedback Form Immediate Mentor </div></div>\r\n                                            ");
                    content.OpenElement(1081, "div");
                    content.AddAttribute(1082, "class", "card-body");
                    content.OpenElement(1083, "div");
                    content.AddAttribute(1084, "class", "row");
                    content.OpenElement(1085, "div");
                    content.AddAttribute(1086, "class", "col-md-12 form-group");
                    content.AddMarkupContent(1087, "<label>Performance <span class=\"astrisk\">*</span></label>\r\n                                                        ");
                    content.OpenElement(1088, "div");
                    content.AddAttribute(1089, "class", "d-flex performance-content");
                    foreach (ListItemModel model in traineeFeedbackVM.performanceList)
                    {
                        content.OpenElement(1090, "label");
                        content.AddAttribute(1091, "class", "performance-label bg-transparent");
                        content.OpenElement(1092, "input");
                        content.AddAttribute(1093, "type", "checkbox");
                        // Each box carries its item's own value. The checked state still comes
                        // from model.Selected.
                        content.AddAttribute(1094, "value", model.Value);
                        content.AddAttribute(1095, "checked", model.Selected);
                        // false marks the update form, so OnCheckboxChanged applies the choice to
                        // updateMonthlyFeedback.
                        content.AddAttribute(1096, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckboxChanged(e, model, false)));
                        content.CloseElement();
                        content.AddContent(1097, " ");
                        content.AddContent(1098, model.Text);
                        content.CloseElement();
                    }
                    // This message for updateMonthlyFeedback.Performance is placed inside the
                    // checkbox row, after the last label.
                    AddValidationMessage(content, 1099, () => traineeFeedbackVM.updateMonthlyFeedback.Performance);
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(1101, "\r\n                                                    ");
                    content.OpenElement(1102, "div");
                    content.AddAttribute(1103, "class", "col-md-12 form-group");
                    content.AddMarkupContent(1104, "<label>Skill Set <span class=\"astrisk\">*</span></label>\r\n                                                        ");
                    content.OpenComponent<InputText>(1105);
                    content.AddComponentParameter(1106, "class", "form-control");
                    content.AddComponentParameter(1107, "Value", traineeFeedbackVM.updateMonthlyFeedback.SkillSet);
                    content.AddComponentParameter(1108, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.updateMonthlyFeedback.SkillSet = value));
                    content.AddComponentParameter(1109, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.updateMonthlyFeedback.SkillSet));
                    content.CloseComponent();
                    content.AddMarkupContent(1110, "\r\n                                                        ");
                    AddValidationMessage(content, 1111, () => traineeFeedbackVM.updateMonthlyFeedback.SkillSet);
                    content.CloseElement();
                    content.AddMarkupContent(1113, "\r\n                                                    ");
                    content.OpenElement(1114, "div");
                    content.AddAttribute(1115, "class", "col-md-12 form-group");
                    content.AddMarkupContent(1116, "<label>Comments <span class=\"astrisk\">*</span></label>\r\n                                                        ");
                    content.OpenComponent<InputTextArea>(1117);
                    content.AddComponentParameter(1118, "class", "form-control");
                    content.AddComponentParameter(1119, "style", "height: 61px;");
                    content.AddComponentParameter(1120, "Value", traineeFeedbackVM.updateMonthlyFeedback.Comments);
                    content.AddComponentParameter(1121, "ValueChanged", EventCallback.Factory.Create<string>(this, value => traineeFeedbackVM.updateMonthlyFeedback.Comments = value));
                    content.AddComponentParameter(1122, "ValueExpression", (Expression<Func<string>>)(() => traineeFeedbackVM.updateMonthlyFeedback.Comments));
                    content.CloseComponent();
                    content.AddMarkupContent(1123, "\r\n                                                        ");
                    AddValidationMessage(content, 1124, () => traineeFeedbackVM.updateMonthlyFeedback.Comments);
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(1126, "\r\n                                            ");
                    content.AddMarkupContent(1127, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Update</button></div>");
                    content.CloseElement();
                    content.CloseElement();
                }
                else if (ShowPerformaceFeedbackForm)
                {
                    content.AddMarkupContent(1128, "<div><div class=\"status-repeat-box row  p-0\"><div class=\"card-header\"><div class=\"card-title\">Performance for April</div></div>\r\n                                            <div class=\"input-group date-selectbox\"><input type=\"text\" class=\"form-control\" value=\"Feb 2024\">\r\n                                                <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div>\r\n                                            <div class=\"card-body\"><div class=\"row\"><div class=\"col-sm-12\"><p class=\"small mb-5\"><i><b>Note:</b> Most of the calculations are done on\r\n                                                                automated algorithm based on daily status added by you and\r\n                                                                your team in 3T along with manager and client feedback.\r\n                                                            </i></p></div></div>\r\n                                                <div class=\"row\"><div class=\"col-md-6 form-group\"><div class=\"input-group\"><div class=\"input-group-text fs-12\">To</div>\r\n                                                            <input type=\"text\" class=\"form-control\" placeholder></div></div>\r\n                                                    <div class=\"col-md-6 form-group\"><div class=\"input-group\"><div class=\"input-group-text fs-12\">CC</div>\r\n                                                            <input type=\"text\" class=\"form-control\" placeholder></div></div>\r\n                                                    <div class=\"col-md-12 form-group mb-2\"><div class=\"d-flex justify-content-start gap-2\"><label>\r\n                                                                Overall Rating <span class=\"small\">\r\n                                                                    (For April\r\n                                                                    /2024)\r\n                                                                </span></label>\r\n                                                            <div class=\"feedbackRating star_rating\"><i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i></div></div></div>\r\n                                                    <div class=\"col-md-12 form-group\"><div class=\"d-flex justify-content-start gap-2\"><label>Manager Feedback Rating</label>\r\n                                                            <div class=\"feedbackRating star_rating\"><i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i></div></div>\r\n                                                        <textarea id=\"inputState\" class=\"form-control\" style=\"height: 100px;\"></textarea></div>\r\n                                                    <div class=\"col-md-12 form-group mb-0\"><div class=\"d-flex justify-content-start gap-2\"><label>Client's Feedback Rating </label>\r\n                                                            <div class=\"feedbackRating star_rating\"><i class=\"ri-star-fill color_star\"></i>\r\n                                                                <i class=\"ri-star-fill color_star\"></i>\r\n                                                                <i class=\"ri-star-fill color_star\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i>\r\n                                                                <i class=\"ri-star-fill\"></i></div></div>\r\n                                                        <textarea id=\"inputState\" class=\"form-control\" style=\"height: 100px;\"></textarea></div></div></div></div>\r\n                                        <div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Update</button></div></div>");
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1129, "\r\n    ");
            builder.OpenElement(1130, "div");
            builder.AddAttribute(1131, "class", "offcanvas offcanvas-end ModalW500 feedback-form");
            builder.AddAttribute(1132, "tabindex", "-1");
            builder.AddAttribute(1133, "id", "DetailsTraineeFeedbackModel");
            builder.AddAttribute(1134, "aria-labelledby", "DetailsTraineeFeedbackModelLabel");
            builder.AddElementReferenceCapture(1135, value => DetailsTraineeFeedbackModel = value);
            builder.AddMarkupContent(1136, "<div class=\"offcanvas-header\"><h5></h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
            builder.OpenElement(1137, "div");
            builder.AddAttribute(1138, "class", "offcanvas-body");
            // The details panel reuses EditForm only as a wrapper around updateMonthlyFeedback. It
            // has no submit handler and no validator, and every value is plain text.
            builder.OpenComponent<EditForm>(1139);
            builder.AddComponentParameter(1140, "Model", traineeFeedbackVM.updateMonthlyFeedback);
            builder.AddComponentParameter(1141, "class", "feedback-body m-0");
            builder.AddAttribute(1142, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenElement(1143, "div");
                content.AddAttribute(1144, "class", "print_form");
                content.AddAttribute(1145, "id", "print_form");
                content.OpenElement(1146, "div");
                content.AddAttribute(1147, "class", "status-repeat-box row m-0 p-0");
                content.AddMarkupContent(1148, "<div class=\"card-header\"><div class=\"card-title\">Trainee Performance Evaluation</div></div>\r\n                        ");
                content.OpenElement(1149, "div");
                content.AddAttribute(1150, "class", "card-body");
                content.OpenElement(1151, "div");
                content.AddAttribute(1152, "class", "row");
                content.OpenElement(1153, "div");
                content.AddAttribute(1154, "class", "col-md-6 form-group");
                content.AddMarkupContent(1155, "<label>Name of the Trainee</label>\r\n                                    ");
                content.OpenElement(1156, "span");
                content.AddAttribute(1157, "class", "form-control-plaintext");
                content.AddContent(1158, traineeFeedbackVM.traineeProfileDetails.FirstName);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1159, "\r\n                                ");
                content.OpenElement(1160, "div");
                content.AddAttribute(1161, "class", "col-md-6 form-group");
                content.AddMarkupContent(1162, "<label>Department</label>\r\n                                    ");
                content.OpenElement(1163, "span");
                content.AddAttribute(1164, "class", "form-control-plaintext");
                content.AddContent(1165, traineeFeedbackVM.traineeProfileDetails.Department);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1166, "\r\n                                ");
                content.OpenElement(1167, "div");
                content.AddAttribute(1168, "class", "col-md-6 form-group");
                content.AddMarkupContent(1169, "<label>Designation</label>\r\n                                    ");
                content.OpenElement(1170, "span");
                content.AddAttribute(1171, "class", "form-control-plaintext");
                content.AddContent(1172, traineeFeedbackVM.traineeProfileDetails.Designation);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1173, "\r\n                                ");
                content.OpenElement(1174, "div");
                content.AddAttribute(1175, "class", "col-md-6 form-group");
                content.AddMarkupContent(1176, "<label>Date of Joining</label>\r\n                                    ");
                content.OpenElement(1177, "span");
                content.AddAttribute(1178, "class", "form-control-plaintext");
                // Dates are shown in fixed numeric patterns, yyyy-MM-dd for joining and yyyy-MM
                // for the assessment month, independent of culture.
                content.AddContent(1179, traineeFeedbackVM.traineeProfileDetails.JoiningDate.ToString("yyyy-MM-dd"));
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1180, "\r\n                                ");
                content.OpenElement(1181, "div");
                content.AddAttribute(1182, "class", "col-md-6 form-group");
                content.AddMarkupContent(1183, "<label>Assessment Month</label>\r\n                                    ");
                content.OpenElement(1184, "span");
                content.AddAttribute(1185, "class", "form-control-plaintext");
                content.AddContent(1186, traineeFeedbackVM.updateMonthlyFeedback.AssessmentMonth.ToString("yyyy-MM"));
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1187, "\r\n                                ");
                content.OpenElement(1188, "div");
                content.AddAttribute(1189, "class", "col-md-6 form-group");
                content.AddMarkupContent(1190, "<label for=\"inputState\">Name of Immediate Mentor</label>\r\n                                    ");
                content.OpenElement(1191, "span");
                content.AddAttribute(1192, "class", "form-control-plaintext");
                content.AddContent(1193, traineeFeedbackVM.updateMonthlyFeedback.MentorName);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1194, "\r\n                    ");
                content.OpenElement(1195, "div");
                content.AddAttribute(1196, "class", "status-repeat-box row p-0");
                content.AddMarkupContent(1197, "<div class=\"card-header\"><div class=\"card-title\">Feedback Form Immediate Mentor </div></div>\r\n                        ");
                content.OpenElement(1198, "div");
                content.AddAttribute(1199, "class", "card-body");
                content.OpenElement(1200, "div");
                content.AddAttribute(1201, "class", "row");
                content.OpenElement(1202, "div");
                content.AddAttribute(1203, "class", "col-md-12 form-group");
                content.AddMarkupContent(1204, "<label>Performance</label>\r\n                                    ");
                content.OpenElement(1205, "div");
                content.AddAttribute(1206, "class", "d-flex performance-content");
                // Only performance items whose Selected flag is set are listed. With none selected
                // the row stays empty.
                foreach (ListItemModel performance in traineeFeedbackVM.performanceList)
                {
                    if (performance.Selected)
                    {
                        content.OpenElement(1207, "span");
                        content.AddAttribute(1208, "class", "performance-label bg-transparent");
                        content.AddContent(1209, performance.Text);
                        content.CloseElement();
                    }
                }
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1210, "\r\n                                ");
                content.OpenElement(1211, "div");
                content.AddAttribute(1212, "class", "col-md-12 form-group");
                content.AddMarkupContent(1213, "<label>Skill Set</label>\r\n                                    ");
                content.OpenElement(1214, "span");
                content.AddAttribute(1215, "class", "form-control-plaintext");
                content.AddContent(1216, traineeFeedbackVM.updateMonthlyFeedback.SkillSet);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1217, "\r\n                                ");
                content.OpenElement(1218, "div");
                content.AddAttribute(1219, "class", "col-md-12 form-group");
                content.AddMarkupContent(1220, "<label>Comments</label>\r\n                                    ");
                content.OpenElement(1221, "span");
                content.AddAttribute(1222, "class", "form-control-plaintext");
                content.AddContent(1223, traineeFeedbackVM.updateMonthlyFeedback.Comments);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1224, "\r\n                ");
                content.OpenElement(1225, "div");
                content.AddAttribute(1226, "class", "offcanvas-footer text-right");
                content.AddMarkupContent(1227, "<button data-bs-dismiss=\"offcanvas\" aria-label=\"Close\" type=\"button\" class=\"btn btn-danger\">\r\n                        Cancel\r\n                    </button>\r\n                    ");
                content.OpenElement(1228, "button");
                content.AddAttribute(1229, "type", "button");
                content.AddAttribute(1230, "class", "btn btn-primary btn-wave");
                // The printable content is the print_form div above. PrintButtonClicked does the
                // printing.
                content.AddAttribute(1231, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrintButtonClicked));
                content.AddMarkupContent(1232, "<i class=\"ri-printer-line me-2 align-middle\"></i>Print\r\n                    ");
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1233, "\r\n\r\n");
            builder.OpenElement(1234, "div");
            builder.AddAttribute(1235, "class", "modal fade");
            builder.AddAttribute(1236, "id", "ResetPasswordModal");
            // The reset password modal element is stored in ChangePasswordClose after each render.
            builder.AddElementReferenceCapture(1237, value => ChangePasswordClose = value);
            builder.OpenElement(1238, "div");
            builder.AddAttribute(1239, "class", "modal-dialog modal-dialog-centered");
            builder.AddAttribute(1240, "role", "document");
            builder.OpenElement(1241, "div");
            builder.AddAttribute(1242, "class", "modal-content tx-size-sm");
            builder.OpenElement(1243, "div");
            builder.AddAttribute(1244, "class", "modal-header");
            builder.OpenElement(1245, "h5");
            builder.AddAttribute(1246, "class", "mb-0");
            builder.AddContent(1247, "Reset Password of ");
            builder.AddContent(1248, getuserProfile.FirstName);
            builder.AddContent(1249, " ");
            builder.AddContent(1250, getuserProfile.LastName);
            builder.CloseElement();
            builder.AddMarkupContent(1251, "\r\n                ");
            builder.AddMarkupContent(1252, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>");
            builder.CloseElement();
            builder.AddMarkupContent(1253, "\r\n            ");
            // The reset form validates resetPassword with data annotations. ChangePassword runs
            // only when it is valid, for example when both password fields pass their rules.
            builder.OpenComponent<EditForm>(1254);
            builder.AddComponentParameter(1255, "Model", resetPassword);
            builder.AddComponentParameter(1256, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ChangePassword));
            builder.AddAttribute(1257, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenComponent<DataAnnotationsValidator>(1258);
                content.CloseComponent();
                content.AddMarkupContent(1259, "\r\n                ");
                content.OpenElement(1260, "div");
                content.AddAttribute(1261, "class", "modal-body p-4 pb-5");
                content.OpenElement(1262, "div");
                content.AddAttribute(1263, "class", "row");
                content.OpenElement(1264, "div");
                content.AddAttribute(1265, "class", "col-md-12 form-group");
                content.AddMarkupContent(1266, "<label>Email</label>\r\n                            ");
                content.OpenComponent<InputText>(1267);
                content.AddComponentParameter(1268, "disabled", true);
                content.AddComponentParameter(1269, "type", "email");
                content.AddComponentParameter(1270, "class", "form-control");
                content.AddComponentParameter(1271, "placeholder", "Email");
                content.AddComponentParameter(1272, "Value", getuserProfile.Email);
                // The email is from getuserProfile, the profile on the page, and is disabled so
                // only the password fields can be edited.
                content.AddComponentParameter(1273, "ValueChanged", EventCallback.Factory.Create<string>(this, value => getuserProfile.Email = value));
                content.AddComponentParameter(1274, "ValueExpression", (Expression<Func<string>>)(() => getuserProfile.Email));
                content.CloseComponent();
                content.AddMarkupContent(1275, "\r\n                            ");
                AddValidationMessage(content, 1276, () => getuserProfile.Email);
                content.CloseElement();
                content.AddMarkupContent(1278, "\r\n                        ");
                content.OpenElement(1279, "div");
                content.AddAttribute(1280, "class", "col-md-12 form-group");
                content.AddMarkupContent(1281, "<label>New Password</label>\r\n                            ");
                content.OpenElement(1282, "div");
                content.AddAttribute(1283, "class", "password-wrapper");
                content.OpenComponent<InputText>(1284);
                content.AddComponentParameter(1285, "autocomplete", "new-password");
                content.AddComponentParameter(1286, "id", "password");
                // FieldToToggle holds one character, 'p' for the new password and 'c' for the
                // confirmation. At most one of the two fields is shown as plain text at a time,
                // and only while ShowPassword is set.
                content.AddComponentParameter(1287, "type", FieldToToggle == 'p' && ShowPassword ? "text" : "password");
                content.AddComponentParameter(1288, "class", "form-control");
                content.AddComponentParameter(1289, "Value", resetPassword.Password);
                content.AddComponentParameter(1290, "ValueChanged", EventCallback.Factory.Create<string>(this, value => resetPassword.Password = value));
                content.AddComponentParameter(1291, "ValueExpression", (Expression<Func<string>>)(() => resetPassword.Password));
                content.CloseComponent();
                content.AddMarkupContent(1292, "\r\n                                ");
                content.OpenElement(1293, "i");
                content.AddAttribute(1294, "id", "toggle-password");
                // The eye icon swaps to eye-slash under the same condition that reveals its field,
                // so icon and field state match.
                content.AddAttribute(1295, "class", "fa " + (FieldToToggle == 'p' && ShowPassword ? "fa-eye-slash" : "fa-eye") + " password-toggle-icon");
                // TogglePasswordVisibility receives which field was clicked. It sets FieldToToggle
                // and ShowPassword for the next render.
                content.AddAttribute(1296, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => TogglePasswordVisibility('p')));
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1297, "\r\n                            ");
                AddValidationMessage(content, 1298, () => resetPassword.Password);
                content.CloseElement();
                content.AddMarkupContent(1300, "\r\n                        ");
                content.OpenElement(1301, "div");
                content.AddAttribute(1302, "class", "col-md-12 form-group");
                content.AddMarkupContent(1303, "<label>Confirm Password</label>\r\n                            ");
                content.OpenElement(1304, "div");
                content.AddAttribute(1305, "class", "password-wrapper");
                content.OpenComponent<InputText>(1306);
                content.AddComponentParameter(1307, "autocomplete", "new-password");
                content.AddComponentParameter(1308, "id", "confirmPassword");
                content.AddComponentParameter(1309, "type", FieldToToggle == 'c' && ShowPassword ? "text" : "password");
                content.AddComponentParameter(1310, "class", "form-control");
                content.AddComponentParameter(1311, "Value", resetPassword.ConfirmPassword);
                content.AddComponentParameter(1312, "ValueChanged", EventCallback.Factory.Create<string>(this, value => resetPassword.ConfirmPassword = value));
                content.AddComponentParameter(1313, "ValueExpression", (Expression<Func<string>>)(() => resetPassword.ConfirmPassword));
                content.CloseComponent();
                content.AddMarkupContent(1314, "\r\n                                ");
                content.OpenElement(1315, "i");
                content.AddAttribute(1316, "id", "toggle-password");
                content.AddAttribute(1317, "class", "fa " + (FieldToToggle == 'c' && ShowPassword ? "fa-eye-slash" : "fa-eye") + " password-toggle-icon");
                content.AddAttribute(1318, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => TogglePasswordVisibility('c')));
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1319, "\r\n                            ");
                AddValidationMessage(content, 1320, () => resetPassword.ConfirmPassword);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(1322, "\r\n                    ");
                content.AddMarkupContent(1323, "<div class=\"offcanvas-footer text-right\"><button aria-label=\"Close\" data-bs-dismiss=\"modal\" type=\"button\" class=\"btn btn-danger\">\r\n                            Cancel\r\n                        </button>\r\n                        <button type=\"submit\" class=\"btn btn-primary\">\r\n                            Submit\r\n                        </button></div>");
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1324, "\r\n\r\n");
            builder.OpenElement(1325, "div");
            builder.AddAttribute(1326, "class", "modal fade");
            builder.AddAttribute(1327, "id", "imagePreviewModal");
            builder.AddAttribute(1328, "tabindex", "-1");
            builder.AddAttribute(1329, "aria-labelledby", "imagePreviewModalLabel");
            builder.AddAttribute(1330, "aria-hidden", "true");
            builder.OpenElement(1331, "div");
            builder.AddAttribute(1332, "class", "modal-dialog modal-dialog-centered");
            builder.OpenElement(1333, "div");
            builder.AddAttribute(1334, "class", "modal-content ");
            builder.AddMarkupContent(1335, "<div class=\"modal-header\"><h5 class=\"modal-title\" id=\"imagePreviewModalLabel\">Image Preview</h5>\r\n                <button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\" aria-label=\"Close\"></button></div>\r\n            ");
            builder.OpenElement(1336, "div");
            builder.AddAttribute(1337, "class", "modal-body text-center");
            builder.OpenElement(1338, "img");
            // The preview is always rendered and reuses the avatar's URL. It is reachable only
            // through the avatar image, which appears only when ProfileImage is set.
            builder.AddAttribute(1339, "src", ProfileImageBaseUrl + getuserProfile.ProfileImage);
            builder.AddAttribute(1340, "alt", "User Profile Preview");
            builder.AddAttribute(1341, "style", "width: 90%; height: auto; border-radius: 10px;");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1342, "\r\n\r\n\r\n");
            // The popup's visibility comes from ShowDeleteConfirmationModal. Its confirm and close
            // outcomes go to DeleteFeedbackByFeedBackId and OnCloseClick.
            builder.OpenComponent<DeleteConfirmationPopup>(1343);
            builder.AddComponentParameter(1344, "ShowConfirmation", ShowDeleteConfirmationModal);
            builder.AddComponentParameter(1345, "OnConfirmationDelete", EventCallback.Factory.Create<bool>(this, DeleteFeedbackByFeedBackId));
            builder.AddComponentParameter(1346, "OnConfirmationClosed", EventCallback.Factory.Create<bool>(this, OnCloseClick));
            builder.CloseComponent();
            builder.AddMarkupContent(1347, "\r\n");
            // Positions the eye icon inside the password wrapper: relative wrapper, icon
            // absolutely placed 10px from the right edge.
            builder.AddMarkupContent(1348, "<style>\r\n    .password-wrapper {\r\n        position: relative;\r\n        display: flex;\r\n        align-items: center;\r\n    }\r\n\r\n    .password-input {\r\n        width: 100%;\r\n        padding-right: 40px;\r\n    }\r\n\r\n    .password-toggle-icon {\r\n        position: absolute;\r\n        right: 10px;\r\n        cursor: pointer;\r\n        font-size: 18px;\r\n        color: #000;\r\n    }\r\n</style>");
        }

        /// <summary>
        /// Adds a ValidationMessage for one model field. Its For expression must point at a
        /// property of the enclosing EditForm's model, or the message stays empty.
        /// </summary>
        private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(sequence);
            // The parameter frame uses sequence + 1, so each call occupies two sequence numbers.
            // Callers must not give the next literal that second number.
            builder.AddComponentParameter(sequence + 1, "For", field);
            builder.CloseComponent();
        }
    }
}
