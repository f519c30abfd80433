/*
 * Builds the whole profile page's markup in code through BuildRenderTree, for the UserProfile
 * component whose state fields and event handlers live in its other partial parts. While IsLoading
 * is set only a loader appears. Once loaded, the page shows the profile summary and the project
 * and tool cards behind authorization policies, then a set of offcanvas panels whose forms bind
 * two-way to models in userProfileVM and submit through async handlers. Small helpers open their
 * own render-tree regions, so repeated blocks can number their inner frames from zero. Most
 * buttons pair a C# handler that loads or clears data with Bootstrap data attributes that open a
 * panel by id, so trigger targets and panel ids must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Application.ProjectAssigned.Commands.AddUserTool;
using RenbeNor.Application.ProjectAssigned.Commands.AddUserWorked;
using RenbeNor.Application.ProjectAssigned.Commands.DeleteProject;
using RenbeNor.Application.ProjectAssigned.Commands.DeleteTool;
using RenbeNor.Application.ProjectAssigned.Commands.UpdateUserTool;
using RenbeNor.Application.ProjectAssigned.Commands.UpdateUserWorked;
using RenbeNor.Application.ProjectAssigned.Queries.AllProjects.UserWorkedProject;
using RenbeNor.Application.ProjectAssigned.Queries.AllProjectWorked.UserWorkedProject;
using RenbeNor.Application.ProjectAssigned.Queries.AllTools.UserTool;
using RenbeNor.Application.ProjectAssigned.Queries.ProjectsAssigned.ProjectsAssigned;
using RenbeNor.Application.UserProfile.Queries.GetMonthlyTraineeFeedbackDetails;
using RenbeNor.Application.UserProfile.Queries.GetUserBadge;
using RenbeNor.Application.UserProfile.Queries.GetUserDetails;
using RenbeNor.Components.Autocomplete;
using RenbeNor.Components.Notification;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Trainee;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Layout.Manager;
using RenbeNor.Models.TechnologyVM;
using RenbeNor.Pages.Manager.Designations;
using TechnologyItem = RenbeNor.Domain.Models.Technology.SelectList;

namespace RenbeNor.Pages.Common.MyProfile
{
    public partial class UserProfile : ComponentBase
    {
        /// <summary>
        /// Injected configuration; only the FilesBaseUrl key is read, to build image addresses.
        /// </summary>
        [Inject] private IConfiguration Configuration { get; set; }
        /// <summary>
        /// Read again on every access. The stored file name is appended directly, so the configured
        /// value has to end with whatever separator the names need. If the key is missing, C#
        /// concatenates the null prefix as an empty string and the src becomes the bare file name.
        /// </summary>
        private string ProfileImageBaseUrl => Configuration["FilesBaseUrl"];

        /// <summary>
        /// Shared by every offcanvas panel; the trainee feedback panel appends feedback-form to it.
        /// </summary>
        private const string OffcanvasClass = "offcanvas offcanvas-end ModalW500";

        /// <summary>
        /// Guards the technology selects: a null or empty list suppresses the InputSelect and its
        /// message, so TechnologyOptions never loops over a null list.
        /// </summary>
        private bool HasTechnologies => userProfileVM.Technologies != null && userProfileVM.Technologies.Any();

        /// <summary>
        /// Sequence numbers here rise in bands that the helpers fill: 6–210 for the summary,
        /// 211–429 for projects and tools, and 430 onward for panels. Blazor's diff matches frames
        /// by these numbers, so a new frame needs an unused number inside its band, or a region of
        /// its own. The page title is set in both the loading and the loaded state.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // PageTitle's ChildContent fragment supplies the document title text.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "My Profile")));
            builder.CloseComponent();

            // While loading, the panels and forms are not in the DOM, so nothing can open them
            // until the data has arrived.
            if (IsLoading)
            {
                builder.AddMarkupContent(3, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
            }
            else
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row profile-page");
                // The summary and the projects column are gated by different policies. No
                // NotAuthorized content is given, so a user who fails a policy sees nothing for
                // that block.
                RenderAuthorizeView(builder, 6, "IsAllIncludeHR", "Authorized", RenderProfileSummary);
                RenderAuthorizeView(builder, 211, "IsAll", "Authorized", RenderProjectsAndTools);
                builder.CloseElement();

                // Each panel's id must match the data-bs-target of its trigger, for example
                // #AddProjectModal on the Add Your Project button. The captured ElementReference
                // is stored in a field such as addProjectCanvasRef. The body is an EditForm over a
                // userProfileVM model whose valid submit calls the given async handler.
                RenderOffcanvas(builder, 430, "AddProjectModal", "AddProjectModalLabel", OffcanvasClass, "Add Project You Have Done Or Doing ",
                    value => addProjectCanvasRef = value,
                    body => RenderEditForm(body, 439, userProfileVM.UserWorkedProject, AddNewProjectAsync, "add-user-project", RenderAddProjectFields));
                // The update forms bind to models separate from the add forms (UpdateWorkedProject
                // and UpdateUserTool), so loading a row for editing does not touch a half-filled
                // add form.
                RenderOffcanvas(builder, 541, "UpdateUserProjectModal", "UpdateUserProjectModalLabel", OffcanvasClass, "Update Project You Have Done Or Doing ",
                    value => updateProjectCanvasRef = value,
                    body => RenderEditForm(body, 550, userProfileVM.UpdateWorkedProject, UpdateUserProjectAsync, "update-user-project", RenderUpdateProjectFields));
                // The tool forms pass a null id, so RenderEditForm adds no id parameter to their
                // EditForm.
                RenderOffcanvas(builder, 651, "AddToolModal", "AddToolModalLabel", OffcanvasClass, "Add Your Tool",
                    value => addToolCanvasRef = value,
                    body => RenderEditForm(body, 660, userProfileVM.UserTool, AddToolAsync, null, RenderAddToolFields));
                RenderOffcanvas(builder, 728, "UpdateToolModal", "UpdateToolModalLabel", OffcanvasClass, "Update Your Tool",
                    value => addUpdateToolCanvasRef = value,
                    body => RenderEditForm(body, 737, userProfileVM.UpdateUserTool, UpdateUserToolAsync, null, RenderUpdateToolFields));
                // The edit-profile panel uses the same policy as the summary that holds its pencil
                // trigger, so the trigger and the panel appear together.
                RenderAuthorizeView(builder, 807, "IsAllIncludeHR", "Authorized", RenderEditProfileCanvas);
                // The feedback panel has an empty title and shows read-only details instead of a
                // form. Its contents come from the traineeFeedbackVM state that the eye button's
                // handler loads.
                RenderOffcanvas(builder, 1050, "DetailsTraineeFeedbackModel", "DetailsTraineeFeedbackModelLabel", OffcanvasClass + " feedback-form", "",
                    value => DetailsTraineeFeedbackModel = value,
                    RenderTraineeFeedbackDetails);
                RenderResetPasswordModal(builder);
            }

            // The image preview modal and the delete popup render even while loading. The preview
            // reads UserDetailsResponse.UserProfile, so that object must exist before the first
            // render.
            RenderImagePreviewModal(builder);

            // One popup serves both project and tool deletes. ConfirmDeleteProjectOrTool records
            // which kind was chosen, and the popup reports the answer through YesButtonClick or
            // OnCloseClick.
            builder.OpenComponent<DeleteConfirmationPopup>(1250);
            builder.AddComponentParameter(1251, "ShowConfirmation", ShowDeleteConfirmationModal);
            builder.AddComponentParameter(1252, "OnConfirmationDelete", EventCallback.Factory.Create<bool>(this, YesButtonClick));
            builder.AddComponentParameter(1253, "OnConfirmationClosed", EventCallback.Factory.Create<bool>(this, OnCloseClick));
            builder.CloseComponent();

            // Styles the wrapper and eye icon built by RenderPasswordField. The 40px right padding
            // and the icon placed absolutely 10px from the right keep the icon inside the input's
            // right edge.
            builder.AddMarkupContent(1255, "<style>\r\n\t.password-wrapper {\r\n\t\tposition: relative;\r\n\t\tdisplay: flex;\r\n\t\talign-items: center;\r\n\t}\r\n\r\n\t.password-input {\r\n\t\twidth: 100%;\r\n\t\tpadding-right: 40px;\r\n\t}\r\n\r\n\t.password-toggle-icon {\r\n\t\tposition: absolute;\r\n\t\tright: 10px;\r\n\t\tcursor: pointer;\r\n\t\tfont-size: 18px;\r\n\t\tcolor: #000;\r\n\t}\r\n</style>");
        }

        /// <summary>
        /// Builds the left card from sequences 9–210. The quick-actions call at 119 consumes
        /// 119–121 through RenderAuthorizeView, which is why RenderQuickActions starts at 122.
        /// </summary>
        private void RenderProfileSummary(RenderTreeBuilder builder)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-xxl-4 col-xl-12");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card custom-card overflow-hidden");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "card-body p-0");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "d-sm-flex align-items-top p-4 border-bottom-0 main-profile-cover");
            RenderProfilePicture(builder);
            RenderMainProfileInfo(builder);
            builder.CloseElement();

            // Quick actions use their own policy and the ChildContent slot; like the Authorized
            // slot, it renders only for users who pass the policy.
            RenderAuthorizeView(builder, 119, "IsEmployeeBDMTLHR", "ChildContent", RenderQuickActions);
            RenderContactInformation(builder);
            RenderSkills(builder);

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Shows exactly one of four states, in priority order: a spinner while profilepicLoading
        /// is set, the stored image, the initials, or a dash when either name is missing. For
        /// example, FirstName "abc" and LastName "xyz" with no image produce "ax", displayed as AX
        /// through the text-transform style.
        /// </summary>
        private void RenderProfilePicture(RenderTreeBuilder builder)
        {
            var profile = UserDetailsResponse.UserProfile;

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "profile_pic");
            builder.AddAttribute(19, "id", "userAvatar");
            if (profilepicLoading)
            {
                builder.AddMarkupContent(20, "<div class=\"spinner-border text-primary\" role=\"status\" style=\"width: 50px; height: 50px;\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            else if (!string.IsNullOrEmpty(profile.ProfileImage))
            {
                // Clicking the image opens the preview modal through Bootstrap's data attributes;
                // no C# handler runs.
                builder.OpenElement(21, "img");
                // The stored file name is appended to the image base URL, so ProfileImage
                // must be a relative name, not a full URL.
                builder.AddAttribute(22, "src", ProfileImageBaseUrl + profile.ProfileImage);
                builder.AddAttribute(23, "alt", "User Profile Image");
                builder.AddAttribute(24, "style", "width: 100%; height: 100%; object-fit: cover; border-radius: 50%; cursor: pointer;");
                builder.AddAttribute(25, "data-bs-toggle", "modal");
                builder.AddAttribute(26, "data-bs-target", "#imagePreviewModal");
                // If the file fails to load, the browser swaps in the default picture. Clearing
                // onerror first stops an endless retry loop if the default is missing too.
                builder.AddAttribute(27, "onerror", "this.onerror=null; this.src='/assets/images/images.png';");
                builder.CloseElement();
            }
            else if (!string.IsNullOrEmpty(profile.FirstName) && !string.IsNullOrEmpty(profile.LastName))
            {
                builder.OpenElement(28, "span");
                builder.AddAttribute(29, "style", "font-size: 32px; color: var(--primary-bg-color); text-transform: uppercase;");
                builder.AddContent(30, GetInitial(profile.FirstName));
                builder.AddContent(31, GetInitial(profile.LastName));
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(32, "<span style=\"font-size: 32px; color: var(--primary-bg-color);\">-</span>");
            }

            // The camera icon calls UpdateProfilePhoto. The hidden InputFile below raises
            // HandleFileSelected once a file is actually chosen.
            builder.OpenElement(33, "i");
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateProfilePhoto));
            builder.AddAttribute(35, "class", "ri-camera-2-line");
            builder.CloseElement();

            // InputFile passes unmatched parameters such as id, class and accept on to its input
            // element, so the id fileInput and the d-none class reach the DOM. The accept list
            // only filters the browser's picker; HandleFileSelected receives whatever file
            // arrives.
            builder.OpenComponent<InputFile>(37);
            builder.AddComponentParameter(38, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelected));
            builder.AddComponentParameter(39, "id", "fileInput");
            builder.AddComponentParameter(40, "type", "file");
            builder.AddComponentParameter(41, "class", "d-none");
            builder.AddComponentParameter(42, "data-bs-height", "120");
            builder.AddComponentParameter(43, "accept", ".jpeg, .jpg, .png, .gif");
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Returns the first ASCII letter of the name, or an empty string when there is none. For
        /// example, "3d-Max" becomes "dMax" after the regex, giving "d", while "123" gives "".
        /// Regex.Replace rejects null, so callers check that the name is not null or empty first.
        /// </summary>
        private static string GetInitial(string name)
        {
            string letters = Regex.Replace(name, "[^a-zA-Z]", "");
            return letters.Length == 0 ? "" : letters.Substring(0, 1);
        }

        /// <summary>
        /// Renders the name, designation, employee id, joining date, total experience, awards and
        /// report link. The pencil button does two things at once: GetUserProfileById runs in C#
        /// while Bootstrap opens #EditProfileModal.
        /// </summary>
        private void RenderMainProfileInfo(RenderTreeBuilder builder)
        {
            var profile = UserDetailsResponse.UserProfile;

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "flex-fill main-profile-info");

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "d-flex align-items-center justify-content-between");
            builder.OpenElement(49, "h6");
            builder.AddAttribute(50, "class", "fw-semibold mb-1 text-fixed-white");
            builder.AddContent(51, profile.FirstName);
            builder.AddContent(52, " ");
            builder.AddContent(53, profile.LastName);
            builder.CloseElement();
            builder.OpenElement(55, "button");
            builder.AddAttribute(56, "class", "btn btn-white btn-wave rounded-pill");
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetUserProfileById));
            builder.AddAttribute(58, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(59, "data-bs-target", "#EditProfileModal");
            builder.AddAttribute(60, "aria-controls", "EditProfileModal");
            builder.AddMarkupContent(61, "<i class=\"ri-pencil-line align-middle\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(63, "p");
            builder.AddAttribute(64, "class", "mb-1 text-fixed-white op-8");
            // Designation may be null; the ?. operator then yields null, which renders as nothing.
            builder.AddContent(65, profile.Designation?.ToUpper());
            builder.CloseElement();

            builder.OpenElement(67, "p");
            builder.AddAttribute(68, "class", "fs-12 mb-1 op-8 text-fixed-white");
            builder.OpenElement(69, "span");
            builder.AddAttribute(70, "class", "me-3");
            builder.AddContent(71, "Employee Id: ");
            builder.AddContent(72, profile.EmployeeNumber);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(74, "p");
            builder.AddAttribute(75, "class", "fs-12 mb-2 op-8 text-fixed-white");
            builder.OpenElement(76, "span");
            builder.AddAttribute(77, "class", "me-3");
            builder.AddMarkupContent(78, "Date of Joining: ");
            // A missing joining date shows N/A. The format gives a two-digit day, the short month
            // name and a four-digit year.
            builder.AddContent(79, profile.JoiningDate?.ToString("dd MMM yyyy") ?? "N/A");
            builder.CloseElement();
            builder.CloseElement();

            // Total experience adds the months of experience held at joining to the whole months
            // since joining; the day of the month is ignored. For example, ExperienceOnJoining 30
            // gives 2 years 6 months. Joining in month 9 three calendar years ago, with today in
            // month 3, gives 3 years and −6 months, which the borrow turns into 2 years 6 months.
            // The sum, 4 years 12 months, is then normalized to 5 years 0 months.
            var joinedOn = profile.JoiningDate;
            var today = DateTime.Today;
            // A null prior experience counts as zero months.
            int experienceOnJoining = profile.ExperienceOnJoining.GetValueOrDefault();
            int years = experienceOnJoining / 12;
            int months = experienceOnJoining % 12;
            if (joinedOn.HasValue)
            {
                int yearsSinceJoining = today.Year - joinedOn.Value.Year;
                int monthsSinceJoining = today.Month - joinedOn.Value.Month;
                // A negative month gap borrows one year, which keeps monthsSinceJoining within
                // 0–11.
                if (monthsSinceJoining < 0)
                {
                    yearsSinceJoining--;
                    monthsSinceJoining += 12;
                }
                years += yearsSinceJoining;
                months += monthsSinceJoining;
            }
            // Both month parts lie in 0–11, so their sum is at most 22 and at most one year
            // carries; the division form handles that case as well.
            if (months >= 12)
            {
                years += months / 12;
                months %= 12;
            }

            builder.OpenElement(80, "p");
            builder.AddAttribute(81, "class", "fs-12 text-fixed-white op-8");
            builder.OpenElement(82, "span");
            builder.AddAttribute(83, "class", "me-3");
            builder.AddMarkupContent(84, "Total Experience: ");
            // Shown as years.months, not as a decimal fraction. So 4 years 6 months prints 4.6
            // Years and 4 years 10 months prints 4.10 Years. The plural appears only when both
            // parts are non-zero: 5 years 0 months prints 5 Year, and 0 years 5 months prints 0.5
            // Year.
            builder.AddContent(85, years > 0 ? years.ToString() : "0");
            builder.AddContent(86, months > 0 ? "." + months : "");
            builder.AddMarkupContent(87, " ");
            builder.AddContent(88, years > 0 && months > 0 ? "Years" : "Year");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", "user_awards");
            builder.OpenElement(92, "div");
            builder.AddAttribute(93, "class", "dashboard-awards");
            // RenderAuthorizeView consumes sequences 94–96 here and 114–116 for the report link,
            // so both blocks are gated by the same policy.
            RenderAuthorizeView(builder, 94, "IsEmployeeBDMTL", "ChildContent", RenderAwards);
            builder.CloseElement();
            builder.CloseElement();

            // The report link is plain markup with a relative href, so the browser navigates it
            // without a C# handler.
            RenderAuthorizeView(builder, 114, "IsEmployeeBDMTL", "ChildContent", report =>
                report.AddMarkupContent(117, "<div class=\"mt-2\"><a href=\"Employee/PerformanceReport\" class=\"btn btn-white btn-wave\"><i class=\"ri-file-chart-line me-1 align-middle\"></i> Performance Report</a></div>"));

            builder.CloseElement();
        }

        /// <summary>
        /// Badges can repeat under one name. Grouping by BadgeName shows each award once, using the
        /// image of the first badge in each group. The image is base64 data embedded as a PNG data
        /// URI, so no extra request is made.
        /// </summary>
        private void RenderAwards(RenderTreeBuilder builder)
        {
            var badges = UserDetailsResponse.UserBadges;
            // A null or empty badge list leaves the awards container empty.
            if (badges == null || !badges.Any())
            {
                return;
            }

            var awards = badges
                .GroupBy(badge => badge.BadgeName)
                .Select(group => new { BadgeName = group.Key, group.First().BadgeImage });

            foreach (var award in awards)
            {
                string imageSource = "data:image/png;base64," + award.BadgeImage;
                // Each award reuses sequences 97–105. Blazor matches the repeated numbers by their
                // position across loop iterations.
                builder.OpenComponent<RenbeNor.Components.Tooltip.Tooltip>(97);
                builder.AddComponentParameter(98, "Title", award.BadgeName);
                builder.AddComponentParameter(99, "Placement", RenbeNor.Domain.Models.Tooltip.TooltipPlacement.Top);
                builder.AddComponentParameter(100, "class", "dashboard-awards");
                builder.AddComponentParameter(101, "style", "z-index: 1000;");
                // award and imageSource are captured fresh for each iteration, so every tooltip
                // keeps its own image and alt text.
                builder.AddAttribute(102, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(103, "img");
                    content.AddAttribute(104, "src", imageSource);
                    content.AddAttribute(105, "alt", award.BadgeName);
                    content.CloseElement();
                }));
                builder.CloseComponent();
            }
        }

        private void RenderQuickActions(RenderTreeBuilder builder)
        {
            // IsActive is numeric: 1 shows Active, 0 shows Inactive, and any other value shows
            // Unknown.
            string status = UserDetailsResponse.UserProfile.IsActive switch
            {
                1 => "Active",
                0 => "Inactive",
                _ => "Unknown"
            };

            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "p-4 border-bottom border-block-end-dashed");
            builder.OpenElement(124, "div");
            builder.AddMarkupContent(125, "<p class=\"fs-15 mb-2 fw-semibold\">Quick Action</p>");
            builder.OpenElement(126, "div");
            builder.AddAttribute(127, "class", "mb-0 profile-action");

            builder.OpenElement(128, "p");
            builder.AddAttribute(129, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
            builder.OpenElement(130, "span");
            builder.AddAttribute(131, "class", "me-2");
            builder.AddMarkupContent(132, "<label>Status:</label>");
            builder.AddContent(133, status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(135, "p");
            builder.AddAttribute(136, "class", "fs-12 text-fixed-white mb-3 op-8 management-change");
            builder.OpenElement(137, "span");
            builder.AddAttribute(138, "class", "me-3");
            builder.AddMarkupContent(139, "<label>Manager:</label>");
            builder.AddContent(140, UserDetailsResponse.UserProfile.Manager);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(142, "p");
            builder.AddAttribute(143, "class", "fs-12 text-fixed-white mb-0 op-8 management-change");
            builder.OpenElement(144, "span");
            builder.AddAttribute(145, "class", "me-3");
            builder.AddMarkupContent(146, "<label>Password: </label> ");
            // The Reset Here link both calls RestPassword and opens #ResetPasswordModal through
            // Bootstrap data attributes.
            builder.OpenElement(147, "a");
            builder.AddAttribute(148, "data-bs-target", "#ResetPasswordModal");
            builder.AddAttribute(149, "data-bs-toggle", "modal");
            builder.AddAttribute(150, "href", "javascript:void();");
            builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RestPassword));
            builder.AddAttribute(152, "class", "badge bg-primary-transparent fs-12");
            builder.AddMarkupContent(153, " Reset Here ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Contact block. The email line switches on isEditingEmail. In view mode it shows the text
        /// and a pencil that calls UpdateEmail. In edit mode it shows an input bound to
        /// updatedEmail, a confirm icon calling UpdateUserEmail and a cancel icon calling
        /// CancelEdit. Phone and address are display-only.
        /// </summary>
        private void RenderContactInformation(RenderTreeBuilder builder)
        {
            var profile = UserDetailsResponse.UserProfile;

            builder.OpenElement(155, "div");
            builder.AddAttribute(156, "class", "p-4 border-bottom border-block-end-dashed");
            builder.AddMarkupContent(157, "<p class=\"fs-15 mb-2 me-4 fw-semibold\">Contact Information</p>");
            builder.OpenElement(158, "div");
            builder.AddAttribute(159, "class", "text-muted");

            builder.OpenElement(160, "p");
            builder.AddAttribute(161, "class", "align-items-center d-flex mb-2");
            builder.AddMarkupContent(162, "<span class=\"avatar avatar-sm avatar-rounded me-2 bg-light text-muted\"><i class=\"ri-mail-line align-middle fs-14\"></i></span>");
            builder.OpenElement(163, "span");
            builder.AddAttribute(164, "class", "fs-13 d-flex gap-x-2 align-items-center editable_box");
            if (!isEditingEmail)
            {
                builder.AddContent(165, profile.Email);
                builder.OpenElement(166, "span");
                builder.AddAttribute(167, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateEmail));
                builder.AddAttribute(168, "class", "email_edit");
                builder.AddMarkupContent(169, "<i class=\"ri-pencil-line align-middle\"></i>");
                builder.CloseElement();
            }
            else
            {
                // The input writes only to updatedEmail. The displayed email is read from
                // profile.Email, which this input does not change.
                RenderTextInput<InputText>(builder, 170, updatedEmail, value => updatedEmail = value, () => updatedEmail,
                    ("type", "text"), ("class", "form-control"));
                builder.OpenElement(177, "div");
                builder.AddAttribute(178, "class", "action_btns");
                builder.OpenElement(179, "i");
                builder.AddAttribute(180, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateUserEmail));
                builder.AddAttribute(181, "class", "ri-checkbox-circle-line");
                builder.CloseElement();
                builder.AddMarkupContent(182, " ");
                builder.OpenElement(183, "i");
                builder.AddAttribute(184, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEdit));
                builder.AddAttribute(185, "class", "ri-close-circle-line");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(187, "p");
            builder.AddAttribute(188, "class", "align-items-center d-flex mb-2");
            builder.AddMarkupContent(189, "<span class=\"avatar avatar-sm avatar-rounded me-2 bg-light text-muted\"><i class=\"ri-phone-line align-middle fs-14\"></i></span>");
            builder.OpenElement(190, "span");
            builder.AddAttribute(191, "class", "fs-13");
            builder.AddContent(192, profile.PhoneNumber);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(194, "p");
            builder.AddAttribute(195, "class", "align-items-center d-flex mb-2");
            builder.AddMarkupContent(196, "<span class=\"avatar avatar-sm avatar-rounded me-2 bg-light text-muted\"><i class=\"ri-map-pin-line align-middle fs-14\"></i></span>");
            builder.OpenElement(197, "span");
            builder.AddAttribute(198, "class", "fs-13 word-break");
            builder.AddContent(199, profile.Address);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderSkills(RenderTreeBuilder builder)
        {
            builder.OpenElement(201, "div");
            builder.AddAttribute(202, "class", "p-4 border-bottom border-block-end-dashed");
            builder.AddMarkupContent(203, "<p class=\"fs-15 mb-2 me-4 fw-semibold\">Skills :</p>");
            builder.OpenElement(204, "div");
            // One badge per entry in userProfileVM.Skills; foreach needs Skills to be non-null.
            foreach (string skill in userProfileVM.Skills)
            {
                builder.OpenElement(205, "a");
                builder.AddAttribute(206, "href", "javascript:void(0);");
                builder.OpenElement(207, "span");
                builder.AddAttribute(208, "class", "badge bg-primary m-1");
                builder.AddContent(209, skill);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Right column. The feedback card appears only when the designation is exactly "Trainee",
        /// compared case-sensitively. Designations are stored by name through
        /// RenderDesignationOptions, which is what makes this text match work. The surrounding
        /// column is rendered in every case.
        /// </summary>
        private void RenderProjectsAndTools(RenderTreeBuilder builder)
        {
            builder.OpenElement(214, "div");
            builder.AddAttribute(215, "class", "col-xxl-8 col-xl-12");
            builder.OpenElement(216, "div");
            builder.AddAttribute(217, "class", "row");

            builder.OpenElement(218, "div");
            builder.AddAttribute(219, "class", "col-xl-12 col-xl");
            if (UserDetailsResponse.UserProfile.Designation == "Trainee")
            {
                RenderTraineeFeedbackTable(builder);
            }
            builder.CloseElement();

            builder.OpenElement(260, "div");
            builder.AddAttribute(261, "class", "col-xl-12 col-xl-");
            RenderProjectList(builder);
            RenderToolList(builder);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Monthly feedback table with five columns. Each row holds the month, mentor, performance
        /// label and skill set, plus an eye button that loads that feedback and opens the details
        /// panel.
        /// </summary>
        private void RenderTraineeFeedbackTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(220, "div");
            builder.AddAttribute(221, "class", "card custom-card");
            builder.AddMarkupContent(222, "<div class=\"card-header justify-content-between\"><div class=\"card-title\">Monthly Trainee feedback </div></div>");
            builder.OpenElement(223, "div");
            builder.AddAttribute(224, "class", "card-body");
            builder.OpenElement(225, "div");
            builder.AddAttribute(226, "class", "table-responsive theme_table mb-0");
            builder.OpenElement(227, "div");
            builder.AddAttribute(228, "class", "table-responsive theme_table");
            builder.OpenElement(229, "table");
            builder.AddAttribute(230, "class", "table text-nowrap table-hover border table-bordered");
            builder.AddMarkupContent(231, "<thead><tr><th scope=\"col\">Assessment</th><th scope=\"col\">Mentor</th><th scope=\"col\">Performance</th><th scope=\"col\">Skill Set</th><th scope=\"col\">Actions</th></tr></thead>");

            // A null or empty list produces a single "No records found" row spanning all five
            // columns.
            var feedbacks = traineeFeedbackVM.monthlyTraineeFeedbacks;
            if (feedbacks != null && feedbacks.Any())
            {
                foreach (var feedback in feedbacks)
                {
                    builder.OpenElement(232, "tbody");
                    builder.OpenElement(233, "tr");
                    builder.OpenElement(234, "td");
                    builder.AddContent(235, feedback.AssessmentMonth.ToString("MMM yyyy"));
                    builder.CloseElement();
                    builder.OpenElement(237, "td");
                    builder.AddContent(238, feedback.MentorName);
                    builder.CloseElement();
                    builder.OpenElement(240, "td");
                    // Performance codes map as 1 Good, 2 Average and 3 Below Average; any other
                    // number shows Unknown.
                    builder.AddContent(241, feedback.Performance switch
                    {
                        1 => "Good",
                        2 => "Average",
                        3 => "Below Average",
                        _ => "Unknown"
                    });
                    builder.CloseElement();
                    builder.OpenElement(243, "td");
                    builder.AddContent(244, feedback.SkillSet);
                    builder.CloseElement();
                    builder.OpenElement(246, "td");
                    builder.OpenElement(247, "div");
                    builder.AddAttribute(248, "class", "align-items-start d-flex fs-15 gap-2");
                    builder.OpenElement(249, "a");
                    builder.AddAttribute(250, "aria-label", "anchor");
                    builder.AddAttribute(251, "href", "javascript:void(0);");
                    builder.AddAttribute(252, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-light");
                    // The foreach variable is a fresh copy per iteration, so each button's lambda
                    // passes its own FeedBackId. The handler runs while Bootstrap opens the panel
                    // at the same time.
                    builder.AddAttribute(253, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetMonthlyTraineeFeedbackById(feedback.FeedBackId)));
                    builder.AddAttribute(254, "data-bs-toggle", "offcanvas");
                    builder.AddAttribute(255, "data-bs-target", "#DetailsTraineeFeedbackModel");
                    builder.AddAttribute(256, "aria-controls", "DetailsTraineeFeedbackModel");
                    builder.AddMarkupContent(257, "<i class=\"ri-eye-line\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(258, "<tr><td colspan=\"5\" class=\"text-center\">No records found.</td></tr>");
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Projects card. The Add button runs AddProjectModal and opens #AddProjectModal together.
        /// Each row lists its details through RenderDetailLine and has edit and delete buttons
        /// keyed by the project's Id.
        /// </summary>
        private void RenderProjectList(RenderTreeBuilder builder)
        {
            builder.OpenElement(262, "div");
            builder.AddAttribute(263, "class", "card custom-card");
            builder.OpenElement(264, "div");
            builder.AddAttribute(265, "class", "card-header justify-content-between");
            builder.AddMarkupContent(266, "<div class=\"card-title\">Your Projects</div>");
            builder.OpenElement(267, "div");
            builder.AddAttribute(268, "class", "btn-list");
            builder.OpenElement(269, "button");
            builder.AddAttribute(270, "type", "button");
            builder.AddAttribute(271, "class", "btn btn-primary btn-wave");
            builder.AddAttribute(272, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(273, "data-bs-target", "#AddProjectModal");
            builder.AddAttribute(274, "aria-controls", "AddProjectModal");
            builder.AddAttribute(275, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddProjectModal));
            builder.AddMarkupContent(276, "<i class=\"bx bx-briefcase-alt-2 me-2 align-middle\"></i>Add Your Project");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(278, "div");
            builder.AddAttribute(279, "class", "card-body");
            builder.OpenElement(280, "ul");
            builder.AddAttribute(281, "class", "list-group");
            if (userProfileVM.UserWorked != null && userProfileVM.UserWorked.Any())
            {
                foreach (var userWorkedProject in userProfileVM.UserWorked)
                {
                    builder.OpenElement(282, "li");
                    builder.AddAttribute(283, "class", "d-flex gap-2 justify-content-between list-group-item");
                    builder.OpenElement(284, "div");
                    // Each detail line takes its own outer sequence (285, 292, 298…).
                    // RenderDetailLine opens a region, so its inner frames never collide with
                    // these numbers.
                    RenderDetailLine(builder, 285, " Project : ", true, TextFragment(userWorkedProject.ProjectName));
                    // Technology is stored as an id and shown as a name through GetTechnologyById.
                    // This line passes false, so its span gets no class attribute.
                    RenderDetailLine(builder, 292, "Technology : ", false, TextFragment(GetTechnologyById(userWorkedProject.Technology)));
                    // LinkFragment takes the href first and the text second. Here the href gets a
                    // leading space and the visible text is the raw URL; the link opens in a new
                    // tab.
                    RenderDetailLine(builder, 298, "Production Url : ", true, LinkFragment(" " + userWorkedProject.LiveUrl, userWorkedProject.LiveUrl));
                    RenderDetailLine(builder, 308, "SVN Url : ", true, LinkFragment(" " + userWorkedProject.SvnUrl, userWorkedProject.SvnUrl));
                    RenderDetailLine(builder, 318, "Local Url : ", true, LinkFragment(" " + userWorkedProject.LocalUrl, userWorkedProject.LocalUrl));
                    RenderDetailLine(builder, 328, "Description : ", true, TextFragment(userWorkedProject.Description));
                    builder.CloseElement();

                    builder.OpenElement(335, "div");
                    builder.AddAttribute(336, "class", "align-items-start d-flex fs-15 gap-2");
                    builder.OpenElement(337, "a");
                    builder.AddAttribute(338, "aria-label", "anchor");
                    builder.AddAttribute(339, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light btn-sm-badge");
                    // The edit button loads the row through GetUserProjectAsync while Bootstrap
                    // opens the update panel. EventCallback re-renders the component after the
                    // handler's task completes, so the panel then reflects UpdateWorkedProject.
                    builder.AddAttribute(340, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetUserProjectAsync(userWorkedProject.Id)));
                    builder.AddAttribute(341, "data-bs-target", "#UpdateUserProjectModal");
                    builder.AddAttribute(342, "data-bs-toggle", "offcanvas");
                    builder.AddMarkupContent(343, "<i class=\"ri-edit-line\"></i>");
                    builder.CloseElement();
                    builder.OpenElement(345, "a");
                    builder.AddAttribute(346, "aria-label", "anchor");
                    builder.AddAttribute(347, "href", "javascript:void(0);");
                    builder.AddAttribute(348, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                    // Delete only records the target: ConfirmDeleteProjectOrTool receives the Id
                    // and the kind string "DeleteProject". The DeleteConfirmationPopup rendered in
                    // BuildRenderTree then asks for confirmation.
                    builder.AddAttribute(349, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteProjectOrTool(userWorkedProject.Id, "DeleteProject")));
                    builder.AddAttribute(350, "data-bs-target", "#DeleteProjectConfirmationModel");
                    builder.AddAttribute(351, "data-bs-toggle", "modal");
                    builder.AddMarkupContent(352, "<i class=\"ri-delete-bin-line\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(353, "<span class=\"text-center\">No records found.</span>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Tools card, laid out like the projects card. Add Tool calls ClearToolModalDetail while
        /// opening #AddToolModal, and each row gets an edit button (GetUserToolAsync) and a delete
        /// button (kind "DeleteTool").
        /// </summary>
        private void RenderToolList(RenderTreeBuilder builder)
        {
            builder.OpenElement(355, "div");
            builder.AddAttribute(356, "class", "card custom-card");
            builder.OpenElement(357, "div");
            builder.AddAttribute(358, "class", "card-header justify-content-between");
            builder.AddMarkupContent(359, "<div class=\"card-title\">Your Tools</div>");
            builder.OpenElement(360, "div");
            builder.AddAttribute(361, "class", "btn-list");
            builder.OpenElement(362, "button");
            builder.AddAttribute(363, "type", "button");
            builder.AddAttribute(364, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearToolModalDetail));
            builder.AddAttribute(365, "class", "btn btn-primary btn-wave");
            builder.AddAttribute(366, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(367, "data-bs-target", "#AddToolModal");
            builder.AddAttribute(368, "aria-controls", "AddToolModal");
            builder.AddMarkupContent(369, "<i class=\"ri-draft-line me-2 align-middle\"></i>Add Tool");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(371, "div");
            builder.AddAttribute(372, "class", "card-body");
            builder.OpenElement(373, "ul");
            builder.AddAttribute(374, "class", "list-group");
            if (userProfileVM.UserTools != null && userProfileVM.UserTools.Any())
            {
                foreach (var userTool in userProfileVM.UserTools)
                {
                    builder.OpenElement(375, "li");
                    builder.AddAttribute(376, "class", "d-flex gap-2 justify-content-between list-group-item");
                    builder.OpenElement(377, "div");
                    RenderDetailLine(builder, 378, "Technology : ", false, TextFragment(GetTechnologyById(userTool.Technology)));
                    // Tool links get two leading spaces in the href; the visible text is the raw
                    // URL.
                    RenderDetailLine(builder, 384, "Network Url : ", true, LinkFragment("  " + userTool.NetworkUrl, userTool.NetworkUrl));
                    RenderDetailLine(builder, 394, "Local Url : ", true, LinkFragment("  " + userTool.LocalUrl, userTool.LocalUrl));
                    RenderDetailLine(builder, 404, "Description : ", true, TextFragment(userTool.Description));
                    builder.CloseElement();

                    builder.OpenElement(411, "div");
                    builder.AddAttribute(412, "class", "align-items-start d-flex fs-15 gap-2");
                    builder.OpenElement(413, "a");
                    builder.AddAttribute(414, "aria-label", "anchor");
                    builder.AddAttribute(415, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
                    builder.AddAttribute(416, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetUserToolAsync(userTool.Id)));
                    builder.AddAttribute(417, "data-bs-target", "#UpdateToolModal");
                    builder.AddAttribute(418, "data-bs-toggle", "offcanvas");
                    builder.AddMarkupContent(419, "<i class=\"ri-edit-line\"></i>");
                    builder.CloseElement();
                    builder.OpenElement(421, "a");
                    builder.AddAttribute(422, "aria-label", "anchor");
                    builder.AddAttribute(423, "href", "javascript:void(0);");
                    builder.AddAttribute(424, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent");
                    builder.AddAttribute(425, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteProjectOrTool(userTool.Id, "DeleteTool")));
                    builder.AddAttribute(426, "data-bs-target", "#DeleteToolConfirmationModel");
                    builder.AddAttribute(427, "data-bs-toggle", "modal");
                    builder.AddMarkupContent(428, "<i class=\"ri-delete-bin-line\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(429, "<span class=\"text-center\">No records found.</span>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes one label/value row inside a region, so its inner sequences start again at 0. The
        /// label is inserted as markup, unencoded, so callers pass fixed strings. The value
        /// fragment is added as content.
        /// </summary>
        private static void RenderDetailLine(RenderTreeBuilder builder, int sequence, string label, bool emptyClass, RenderFragment value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex  align-items-start line-text");
            builder.AddMarkupContent(2, "<div class=\"me-2 fw-semibold nowrap\">" + label + "</div>");
            builder.OpenElement(3, "span");
            // With emptyClass set, the span gets a class attribute with no value; AddAttribute
            // called with only a name adds a boolean-true attribute.
            if (emptyClass)
            {
                builder.AddAttribute(4, "class");
            }
            builder.AddContent(5, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps any value as HTML-encoded text; null adds empty text. The fragment runs in its own
        /// frame, so sequence 0 cannot collide with the caller's numbers.
        /// </summary>
        private static RenderFragment TextFragment(object text) => builder => builder.AddContent(0, text);

        /// <summary>
        /// Builds an anchor that opens in a new tab. The href and the text arrive separately, so
        /// callers can make them differ.
        /// </summary>
        private static RenderFragment LinkFragment(string href, string text) => builder =>
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "target", "_blank");
            builder.AddAttribute(2, "href", href);
            builder.AddContent(3, text);
            builder.CloseElement();
        };

        /// <summary>
        /// Add-project fields, bound to userProfileVM.UserWorkedProject. DataAnnotationsValidator
        /// comes first so the model's attributes are checked before OnValidSubmit can fire. Each
        /// field pairs its input with a ValidationMessage built from the same expression.
        /// </summary>
        private void RenderAddProjectFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(445);
            builder.CloseComponent();

            RenderFormGroup(builder, 447, "col-md-12 form-group", "<label for=\"inputCity\">Project <span class=\"astrisk\">*</span></label>", group =>
            {
                // The Project select writes ProjectsId as text, and its extra attribute gives the
                // select the id Project.
                RenderInputSelect(group, 450, "id", "Project", userProfileVM.UserWorkedProject.ProjectsId,
                    value => userProfileVM.UserWorkedProject.ProjectsId = value, () => userProfileVM.UserWorkedProject.ProjectsId, RenderProjectOptions);
                RenderValidationMessage(group, 462, () => userProfileVM.UserWorkedProject.ProjectsId);
            });

            RenderFormGroup(builder, 465, "col-md-12 form-group", "<label for=\"inputState\">Technology</label>", group =>
            {
                // With no technologies, the add-project form still shows an empty, unbound select
                // so the layout stays the same. The tool forms show nothing in that case.
                if (HasTechnologies)
                {
                    RenderInputSelect(group, 468, "id", "Technology", userProfileVM.UserWorkedProject.Technology,
                        value => userProfileVM.UserWorkedProject.Technology = value, () => userProfileVM.UserWorkedProject.Technology, TechnologyOptions(true));
                    RenderValidationMessage(group, 480, () => userProfileVM.UserWorkedProject.Technology);
                }
                else
                {
                    group.AddMarkupContent(482, "<select id=\"Technology\" class=\"form-control\"></select>");
                }
            });

            RenderTextField<InputText>(builder, 484, "col-md-12 form-group", "<label for=\"inputState\">SVN Url</label>",
                userProfileVM.UserWorkedProject.SvnUrl, value => userProfileVM.UserWorkedProject.SvnUrl = value, () => userProfileVM.UserWorkedProject.SvnUrl,
                ("type", "text"), ("name", "svnUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 498, "col-md-12 form-group", "<label for=\"inputState\">Live Ur</label>",
                userProfileVM.UserWorkedProject.LiveUrl, value => userProfileVM.UserWorkedProject.LiveUrl = value, () => userProfileVM.UserWorkedProject.LiveUrl,
                ("type", "text"), ("name", "liveUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 512, "col-md-12 form-group", "<label for=\"inputState\">Local Url</label>",
                userProfileVM.UserWorkedProject.LocalUrl, value => userProfileVM.UserWorkedProject.LocalUrl = value, () => userProfileVM.UserWorkedProject.LocalUrl,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputTextArea>(builder, 526, "col-md-12 form-group", "<label for=\"inputState\">Description</label>",
                userProfileVM.UserWorkedProject.Description, value => userProfileVM.UserWorkedProject.Description = value, () => userProfileVM.UserWorkedProject.Description,
                ("name", "Description"), ("class", "form-control h100"));

            // A plain submit button. EditForm catches the submit and calls AddNewProjectAsync only
            // when validation passes.
            builder.AddMarkupContent(539, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Add</button></div>");
        }

        /// <summary>
        /// Update-project fields over userProfileVM.UpdateWorkedProject. The project list here is a
        /// raw select element bound through CreateBinder rather than an InputSelect component.
        /// </summary>
        private void RenderUpdateProjectFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(556);
            builder.CloseComponent();

            RenderFormGroup(builder, 558, "col-md-12 form-group", "<label for=\"inputCity\">Project <span class=\"astrisk\">*</span></label>", group =>
            {
                group.OpenElement(561, "select");
                group.AddAttribute(562, "id", "inputState");
                group.AddAttribute(563, "class", "form-control");
                // The value is formatted through BindConverter and written back on change.
                // SetUpdatesAttributeName tells the renderer that the browser itself updates
                // value, so the diff compares against the user's current choice.
                group.AddAttribute(564, "value", BindConverter.FormatValue(userProfileVM.UpdateWorkedProject.ProjectsId));
                group.AddAttribute(565, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => userProfileVM.UpdateWorkedProject.ProjectsId = value, userProfileVM.UpdateWorkedProject.ProjectsId));
                group.SetUpdatesAttributeName("value");
                group.OpenElement(566, "option");
                // The first option has an empty value, so leaving the project unselected gives an
                // empty ProjectsId.
                group.AddAttribute(567, "value");
                group.AddContent(568, "Select Project");
                group.CloseElement();
                foreach (var project in userProfileVM.Projects)
                {
                    group.OpenElement(569, "option");
                    group.AddAttribute(570, "value", project.Id);
                    group.AddContent(571, project.Name);
                    group.CloseElement();
                }
                group.CloseElement();
                RenderValidationMessage(group, 573, () => userProfileVM.UpdateWorkedProject.ProjectsId);
            });

            RenderFormGroup(builder, 576, "col-md-12 form-group", "<label for=\"inputState\">Technology</label>", group =>
            {
                if (HasTechnologies)
                {
                    // TechnologyOptions(false) shows full technology names here; the add and tool
                    // forms cut them to 50 characters.
                    RenderInputSelect(group, 579, "id", "inputState", userProfileVM.UpdateWorkedProject.Technology,
                        value => userProfileVM.UpdateWorkedProject.Technology = value, () => userProfileVM.UpdateWorkedProject.Technology, TechnologyOptions(false));
                    RenderValidationMessage(group, 591, () => userProfileVM.UpdateWorkedProject.Technology);
                }
            });

            RenderTextField<InputText>(builder, 594, "col-md-12 form-group", "<label for=\"inputState\">SVN Url</label>",
                userProfileVM.UpdateWorkedProject.SvnUrl, value => userProfileVM.UpdateWorkedProject.SvnUrl = value, () => userProfileVM.UpdateWorkedProject.SvnUrl,
                ("type", "text"), ("name", "svnUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 608, "col-md-12 form-group", "<label for=\"inputState\">Live Url</label>",
                userProfileVM.UpdateWorkedProject.LiveUrl, value => userProfileVM.UpdateWorkedProject.LiveUrl = value, () => userProfileVM.UpdateWorkedProject.LiveUrl,
                ("type", "text"), ("name", "liveUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 622, "col-md-12 form-group", "<label for=\"inputState\">Local Url</label>",
                userProfileVM.UpdateWorkedProject.LocalUrl, value => userProfileVM.UpdateWorkedProject.LocalUrl = value, () => userProfileVM.UpdateWorkedProject.LocalUrl,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputTextArea>(builder, 636, "col-md-12 form-group", "<label for=\"inputState\">Description</label>",
                userProfileVM.UpdateWorkedProject.Description, value => userProfileVM.UpdateWorkedProject.Description = value, () => userProfileVM.UpdateWorkedProject.Description,
                ("name", "Description"), ("class", "form-control h100"));

            builder.AddMarkupContent(649, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Update</button></div>");
        }

        /// <summary>
        /// Add-tool fields over userProfileVM.UserTool. Technology and Description carry the
        /// required asterisk, and validation comes from the model's annotations.
        /// </summary>
        private void RenderAddToolFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(665);
            builder.CloseComponent();

            RenderFormGroup(builder, 667, "col-md-12 form-group", "<label for=\"inputState\">Technology <span class=\"astrisk\">*</span></label>", group =>
            {
                if (HasTechnologies)
                {
                    RenderInputSelect(group, 670, "id", "inputState", userProfileVM.UserTool.Technology,
                        value => userProfileVM.UserTool.Technology = value, () => userProfileVM.UserTool.Technology, TechnologyOptions(true));
                    RenderValidationMessage(group, 682, () => userProfileVM.UserTool.Technology);
                }
            });

            RenderTextField<InputText>(builder, 685, "col-md-12 form-group", "<label for=\"inputState\">Network Url</label>",
                userProfileVM.UserTool.NetworkUrl, value => userProfileVM.UserTool.NetworkUrl = value, () => userProfileVM.UserTool.NetworkUrl,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 699, "col-md-12 form-group", "<label for=\"inputState\">Local Url</label>",
                userProfileVM.UserTool.LocalUrl, value => userProfileVM.UserTool.LocalUrl = value, () => userProfileVM.UserTool.LocalUrl,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputTextArea>(builder, 713, "col-md-12 form-group", "<label for=\"inputState\">Description <span class=\"astrisk\">*</span></label>",
                userProfileVM.UserTool.Description, value => userProfileVM.UserTool.Description = value, () => userProfileVM.UserTool.Description,
                ("name", "Description"), ("class", "form-control h100"));

            builder.AddMarkupContent(726, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Add</button></div>");
        }

        /// <summary>
        /// Update-tool fields over userProfileVM.UpdateUserTool. The technology group passes no
        /// label, so RenderFormGroup emits only the select and its message.
        /// </summary>
        private void RenderUpdateToolFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(742);
            builder.CloseComponent();

            RenderFormGroup(builder, 744, "col-md-12 form-group", null, group =>
            {
                if (HasTechnologies)
                {
                    RenderInputSelect(group, 746, "id", "inputState", userProfileVM.UpdateUserTool.Technology,
                        value => userProfileVM.UpdateUserTool.Technology = value, () => userProfileVM.UpdateUserTool.Technology, TechnologyOptions(true));
                    RenderValidationMessage(group, 758, () => userProfileVM.UpdateUserTool.Technology);
                }
            });

            // The extra attributes are passed as given to InputText, which places parameters it
            // does not recognize on its input element.
            RenderTextField<InputText>(builder, 761, "col-md-12 form-group", "<label for=\"inputState\">Network Url</label>",
                userProfileVM.UpdateUserTool.NetworkUrl, value => userProfileVM.UpdateUserTool.NetworkUrl = value, () => userProfileVM.UpdateUserTool.NetworkUrl,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"), ("_bl_6", true), ("aria-invalid", "true"));
            RenderTextField<InputText>(builder, 777, "col-md-12 form-group", "<label for=\"inputState\">Local Url</label>",
                userProfileVM.UpdateUserTool.LocalUrl, value => userProfileVM.UpdateUserTool.LocalUrl = value, () => userProfileVM.UpdateUserTool.LocalUrl,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputTextArea>(builder, 791, "col-md-12 form-group", "<label for=\"inputState\">Description</label>",
                userProfileVM.UpdateUserTool.Description, value => userProfileVM.UpdateUserTool.Description = value, () => userProfileVM.UpdateUserTool.Description,
                ("type", "text"), ("name", "Description"), ("class", "form-control h100"));

            builder.AddMarkupContent(805, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Update</button></div>");
        }

        /// <summary>
        /// Edit-profile panel; its form submits userProfileVM.UserProfile through
        /// UpdateUserProfile.
        /// </summary>
        private void RenderEditProfileCanvas(RenderTreeBuilder builder)
        {
            RenderOffcanvas(builder, 810, "EditProfileModal", "EditProfileModal", OffcanvasClass, "Edit Profile",
                value => updateUserProfileCanvasRef = value,
                body => RenderEditForm(body, 819, userProfileVM.UserProfile, UpdateUserProfile, null, RenderEditProfileFields));
        }

        /// <summary>
        /// Edit-profile fields over userProfileVM.UserProfile. Some inputs call page scripts by
        /// name, validateInput on the name fields and allowOnlyDigits on the phone, which the host
        /// page has to define. Email, Department and Employee Number are disabled, so they display
        /// values without being edited.
        /// </summary>
        private void RenderEditProfileFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(824);
            builder.CloseComponent();

            RenderTextField<InputText>(builder, 826, "col-md-6 form-group", "<label for=\"inputCity\">First Name <span class=\"astrisk\">*</span></label>",
                userProfileVM.UserProfile.FirstName, value => userProfileVM.UserProfile.FirstName = value, () => userProfileVM.UserProfile.FirstName,
                ("id", "projectName"), ("onkeypress", "return validateInput(event)"), ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 842, "col-md-6 form-group", "<label for=\"inputCity\">Last Name <span class=\"astrisk\">*</span></label>",
                userProfileVM.UserProfile.LastName, value => userProfileVM.UserProfile.LastName = value, () => userProfileVM.UserProfile.LastName,
                ("id", "projectName"), ("onkeypress", "return validateInput(event)"), ("type", "text"), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 858, "col-md-6 form-group", "<label for=\"Email\">Email <span class=\"astrisk\">*</span></label>",
                userProfileVM.UserProfile.Email, value => userProfileVM.UserProfile.Email = value, () => userProfileVM.UserProfile.Email,
                ("type", "text"), ("disabled", true), ("name", "localUrl"), ("class", "form-control"));
            RenderTextField<InputText>(builder, 873, "col-md-6 form-group", "<label for=\"inputState\">Skype</label>",
                userProfileVM.UserProfile.SkypeMail, value => userProfileVM.UserProfile.SkypeMail = value, () => userProfileVM.UserProfile.SkypeMail,
                ("type", "text"), ("name", "localUrl"), ("class", "form-control"));

            RenderFormGroup(builder, 887, "col-md-6 form-group", "<label for=\"inputState\">Department <span class=\"astrisk\">*</span></label>", group =>
            {
                // RenderInputSelect's single attribute slot carries disabled=true here instead of
                // an id.
                RenderInputSelect(group, 890, "disabled", true, userProfileVM.UserProfile.DepartmentId,
                    value => userProfileVM.UserProfile.DepartmentId = value, () => userProfileVM.UserProfile.DepartmentId, RenderDepartmentOptions);
                RenderValidationMessage(group, 902, () => userProfileVM.UserProfile.DepartmentId);
            });

            RenderFormGroup(builder, 905, "col-md-6 form-group", "<label for=\"inputState\">Designation <span class=\"astrisk\">*</span></label>", group =>
            {
                // No extra attribute is passed; designations bind by name, not by id.
                RenderInputSelect(group, 908, null, null, userProfileVM.UserProfile.Designation,
                    value => userProfileVM.UserProfile.Designation = value, () => userProfileVM.UserProfile.Designation, RenderDesignationOptions);
                RenderValidationMessage(group, 919, () => userProfileVM.UserProfile.Designation);
            });

            RenderFormGroup(builder, 922, "col-md-6 form-group", "<label>Address</label>", group =>
                RenderTextInput<InputText>(group, 925, userProfileVM.UserProfile.Address,
                    value => userProfileVM.UserProfile.Address = value, () => userProfileVM.UserProfile.Address,
                    ("class", "form-control")));

            RenderFormGroup(builder, 931, "col-md-6 form-group", "<label for=\"inputState\">Date Of Joining <span class=\"astrisk\">*</span></label>", group =>
            {
                // InputDate<DateTime> binds to the non-nullable joiningDate field, so the picker
                // always holds some date.
                group.OpenComponent<InputDate<DateTime>>(934);
                group.AddComponentParameter(935, "class", "form-control");
                // The date picker binds to the joiningDate field. Its ValueChanged handler copies it
                // into the model as a string, and the validation message below checks that string.
                group.AddComponentParameter(937, "Value", joiningDate);
                group.AddComponentParameter(938, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value =>
                {
                    joiningDate = value;
                    // ToString() uses the current culture, so the stored string's format follows
                    // the runtime's culture settings.
                    userProfileVM.UserProfile.joiningDate = value.ToString();
                }));
                group.AddComponentParameter(939, "ValueExpression", (Expression<Func<DateTime>>)(() => joiningDate));
                group.CloseComponent();
                // Points the message at the model's string copy, so errors reported for that
                // property appear under the picker.
                RenderValidationMessage(group, 941, () => userProfileVM.UserProfile.joiningDate);
            });

            // maxlength 10 caps the typed length in the browser; filtering to digits relies on
            // allowOnlyDigits.
            RenderTextField<InputText>(builder, 944, "col-md-6 form-group", "<label for=\"inputState\">Phone Number<span class=\"astrisk\">*</span></label>",
                userProfileVM.UserProfile.PhoneNumber, value => userProfileVM.UserProfile.PhoneNumber = value, () => userProfileVM.UserProfile.PhoneNumber,
                ("onkeydown", "allowOnlyDigits(event)"), ("id", "phoneInput"), ("type", "tel"), ("name", "localUrl"), ("class", "form-control"), ("maxlength", "10"));
            RenderTextField<InputText>(builder, 961, "col-md-6 form-group", "<label for=\"inputState\">Employee Number</label>",
                userProfileVM.UserProfile.EmployeeNumber, value => userProfileVM.UserProfile.EmployeeNumber = value, () => userProfileVM.UserProfile.EmployeeNumber,
                ("disabled", true), ("maxlength", "15"), ("name", "localUrl"), ("class", "form-control"));

            builder.OpenElement(976, "div");
            builder.AddAttribute(977, "class", "col-sm-12 mb-3");
            builder.AddMarkupContent(978, "<label for=\"Experience\" class=\"form-label\">Exp On Joining (Old Exp)</label>");
            builder.OpenElement(979, "div");
            builder.AddAttribute(980, "class", "row");
            // Prior experience is split into two selects, years 0–15 and months 0–11. They bind to
            // TotalExperienceYear and TotalExperienceMonth, not to the model.
            RenderExperienceSelect(builder, 981, "Years", "Select Years", 15, "year", "years", TotalExperienceYear, value => TotalExperienceYear = value);
            RenderExperienceSelect(builder, 1001, "Months", "Select Months", 11, "month", "months", TotalExperienceMonth, value => TotalExperienceMonth = value);
            builder.CloseElement();
            builder.CloseElement();

            RenderFormGroup(builder, 1021, "col-md-12 form-group", "<label for=\"inputState\">Skills</label>", group =>
            {
                // Skills use an Autocomplete whose selection lives in _selectedtech. Searching
                // calls GetSelectedTech once at least one character is typed. When nothing
                // matches, ItemAddedMethod can create an item from the typed text.
                group.OpenComponent<Autocomplete<TechnologyItem, TechnologyItem>>(1024);
                group.AddComponentParameter(1025, "SearchMethod", new Func<string, Task<IEnumerable<TechnologyItem>>>(GetSelectedTech));
                group.AddComponentParameter(1026, "EnableDropDown", true);
                group.AddComponentParameter(1027, "ShowDropDownOnFocus", (bool?)true);
                group.AddComponentParameter(1028, "MinimumLength", 1);
                group.AddComponentParameter(1029, "AddItemOnEmptyResultMethod", new Func<string, Task<TechnologyItem>>(ItemAddedMethod));
                group.AddComponentParameter(1030, "placeholder", "Search by first name...");
                group.AddComponentParameter(1031, "Values", _selectedtech);
                // Values, ValuesChanged and ValuesExpression form the two-way list binding; each
                // change replaces _selectedtech as a whole.
                group.AddComponentParameter(1032, "ValuesChanged", EventCallback.Factory.Create<IList<TechnologyItem>>(this, value => _selectedtech = value));
                group.AddComponentParameter(1033, "ValuesExpression", (Expression<Func<IList<TechnologyItem>>>)(() => _selectedtech));
                // Search results and selected items both show the technology's Name.
                group.AddComponentParameter(1034, "ResultTemplate", (RenderFragment<TechnologyItem>)(technology => template => template.AddContent(0, technology.Name)));
                group.AddComponentParameter(1036, "HelpTemplate", (RenderFragment)(template =>
                    template.AddMarkupContent(0, "Please enter a minimum of 1 characters to perform a search.")));
                group.AddComponentParameter(1038, "NotFoundTemplate", (RenderFragment<string>)(searchText => template =>
                {
                    template.AddMarkupContent(0, "Add \"");
                    template.AddContent(1, searchText);
                    template.AddMarkupContent(2, "\" as a new user <br>The newly added skill will be selected after being added.");
                }));
                group.AddComponentParameter(1042, "SelectedTemplate", (RenderFragment<TechnologyItem>)(technology => template => template.AddContent(0, technology.Name)));
                group.CloseComponent();
                // The message checks userProfileVM.UserProfile.Skills rather than _selectedtech,
                // so it reports on the model's Skills rules.
                RenderValidationMessage(group, 1045, () => userProfileVM.UserProfile.Skills);
            });

            builder.AddMarkupContent(1048, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Submit</button></div>");
        }

        /// <summary>
        /// Renders one select with a disabled placeholder and options from 0 to maximum inclusive.
        /// A maximum of 15 gives 16 year options, and 11 gives 12 month options. The singular label
        /// is used only for 1, giving "0 years", "1 year" and "2 years".
        /// </summary>
        private void RenderExperienceSelect(RenderTreeBuilder builder, int sequence, string name, string placeholder, int maximum, string singular, string plural, int? value, Action<int?> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-6");
            builder.OpenElement(2, "select");
            builder.AddAttribute(3, "class", "form-control");
            builder.AddAttribute(4, "id", name);
            builder.AddAttribute(5, "name", name);
            // The int? value is formatted into the value attribute. CreateBinder parses the chosen
            // option back into int? and calls setValue, while a null value leaves the placeholder
            // selected.
            builder.AddAttribute(6, "value", BindConverter.FormatValue(value));
            builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
            builder.SetUpdatesAttributeName("value");
            builder.OpenElement(8, "option");
            // The placeholder has an empty value and is disabled, so once a number is picked it
            // cannot be chosen again.
            builder.AddAttribute(9, "disabled");
            builder.AddAttribute(10, "selected");
            builder.AddAttribute(11, "value");
            builder.AddContent(12, placeholder);
            builder.CloseElement();
            for (int count = 0; count <= maximum; count++)
            {
                builder.OpenElement(13, "option");
                builder.AddAttribute(14, "value", count);
                builder.AddContent(15, count);
                builder.AddContent(16, " ");
                builder.AddContent(17, count == 1 ? singular : plural);
                builder.CloseElement();
            }
            builder.CloseElement();
            // A hidden error slot whose id is built from name, such as YearsError; it starts with
            // display:none.
            builder.AddMarkupContent(18, "<small id=\"" + name + "Error\" class=\"text-danger\" style=\"display:none;\"></small>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Read-only trainee evaluation shown in the feedback panel. It reads
        /// traineeFeedbackVM.traineeProfileDetails and updateMonthlyFeedback, so both must be set
        /// before the panel renders.
        /// </summary>
        private void RenderTraineeFeedbackDetails(RenderTreeBuilder builder)
        {
            var traineeProfile = traineeFeedbackVM.traineeProfileDetails;
            var monthlyFeedback = traineeFeedbackVM.updateMonthlyFeedback;

            builder.OpenElement(1059, "div");
            builder.AddAttribute(1060, "class", "print_form");
            builder.AddAttribute(1061, "id", "print_form");

            builder.OpenElement(1062, "div");
            builder.AddAttribute(1063, "class", "status-repeat-box row m-0 p-0");
            builder.AddMarkupContent(1064, "<div class=\"card-header\"><div class=\"card-title\">Trainee Performance Evaluation</div></div>");
            builder.OpenElement(1065, "div");
            builder.AddAttribute(1066, "class", "card-body");
            builder.OpenElement(1067, "div");
            builder.AddAttribute(1068, "class", "row");
            RenderReadOnlyField(builder, 1069, "col-md-6 form-group", "Name of the Trainee", traineeProfile.FirstName);
            RenderReadOnlyField(builder, 1076, "col-md-6 form-group", "Department", traineeProfile.Department);
            RenderReadOnlyField(builder, 1083, "col-md-6 form-group", "Designation", traineeProfile.Designation);
            // The joining date is shown as year-month-day and the assessment month as year-month.
            RenderReadOnlyField(builder, 1090, "col-md-6 form-group", "Date of Joining", traineeProfile.JoiningDate.ToString("yyyy-MM-dd"));
            RenderReadOnlyField(builder, 1097, "col-md-6 form-group", "Assessment Month", monthlyFeedback.AssessmentMonth.ToString("yyyy-MM"));
            RenderReadOnlyField(builder, 1104, "col-md-6 form-group", "Name of Immediate Mentor", monthlyFeedback.MentorName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(1111, "div");
            builder.AddAttribute(1112, "class", "status-repeat-box row p-0");
            builder.AddMarkupContent(1113, "<div class=\"card-header\"><div class=\"card-title\">Feedback Form Immediate Mentor </div></div>");
            builder.OpenElement(1114, "div");
            builder.AddAttribute(1115, "class", "card-body");
            builder.OpenElement(1116, "div");
            builder.AddAttribute(1117, "class", "row");

            builder.OpenElement(1118, "div");
            builder.AddAttribute(1119, "class", "col-md-12 form-group");
            builder.AddMarkupContent(1120, "<label>Performance</label>");
            builder.OpenElement(1121, "div");
            builder.AddAttribute(1122, "class", "d-flex performance-content");
            // Only performance entries whose Selected flag is true appear; when several are
            // selected, they all show side by side.
            foreach (var performance in traineeFeedbackVM.performanceList)
            {
                if (performance.Selected)
                {
                    builder.OpenElement(1123, "span");
                    builder.AddAttribute(1124, "class", "performance-label bg-transparent");
                    builder.AddContent(1125, performance.Text);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();

            RenderReadOnlyField(builder, 1127, "col-md-12 form-group", "Skill Set", monthlyFeedback.SkillSet);
            RenderReadOnlyField(builder, 1134, "col-md-12 form-group", "Comments", monthlyFeedback.Comments);

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Cancel closes the panel through Bootstrap alone; no C# handler runs.
            builder.AddMarkupContent(1141, "<div class=\"offcanvas-footer text-right\"><button data-bs-dismiss=\"offcanvas\" aria-label=\"Close\" type=\"button\" class=\"btn btn-danger\">\r\n\t\t\t\t\tCancel\r\n\t\t\t\t</button></div>");
        }

        /// <summary>
        /// Writes a labelled read-only value inside a region. The label goes in as unencoded markup
        /// while the value is encoded text, so callers pass fixed labels and put data only in the
        /// value.
        /// </summary>
        private static void RenderReadOnlyField(RenderTreeBuilder builder, int sequence, string cssClass, string label, object value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddMarkupContent(2, "<label>" + label + "</label>");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "form-control-plaintext");
            builder.AddContent(5, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Reset-password modal. Its ElementReference goes to ChangePasswordClose, and the EditForm
        /// binds resetPassword and calls ChangePassword on a valid submit.
        /// </summary>
        private void RenderResetPasswordModal(RenderTreeBuilder builder)
        {
            builder.OpenElement(1142, "div");
            builder.AddAttribute(1143, "class", "modal fade");
            builder.AddAttribute(1144, "id", "ResetPasswordModal");
            builder.AddElementReferenceCapture(1145, value => ChangePasswordClose = value);
            builder.OpenElement(1146, "div");
            builder.AddAttribute(1147, "class", "modal-dialog modal-dialog-centered");
            builder.AddAttribute(1148, "role", "document");
            builder.OpenElement(1149, "div");
            builder.AddAttribute(1150, "class", "modal-content tx-size-sm");

            builder.OpenElement(1151, "div");
            builder.AddAttribute(1152, "class", "modal-header");
            builder.OpenElement(1153, "h5");
            builder.AddAttribute(1154, "class", "mb-0");
            builder.AddContent(1155, "Reset Password of ");
            // The title names the user from UserDetailsResponse, not from the edit-profile model.
            builder.AddContent(1156, UserDetailsResponse.UserProfile.FirstName);
            builder.AddContent(1157, " ");
            builder.AddContent(1158, UserDetailsResponse.UserProfile.LastName);
            builder.CloseElement();
            builder.AddMarkupContent(1160, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>");
            builder.CloseElement();

            builder.OpenComponent<EditForm>(1162);
            builder.AddComponentParameter(1163, "Model", resetPassword);
            builder.AddComponentParameter(1164, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ChangePassword));
            // The EditContext argument is ignored; the fields bind to resetPassword directly.
            builder.AddAttribute(1165, "ChildContent", (RenderFragment<EditContext>)(context => RenderResetPasswordFields));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Form body: a validator, the disabled email, then the New Password and Confirm Password
        /// fields with toggle keys 'p' and 'c'. Submit goes through the EditForm to ChangePassword,
        /// and Cancel closes the modal on the client.
        /// </summary>
        private void RenderResetPasswordFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(1166);
            builder.CloseComponent();

            builder.OpenElement(1168, "div");
            builder.AddAttribute(1169, "class", "modal-body p-4 pb-5");
            builder.OpenElement(1170, "div");
            builder.AddAttribute(1171, "class", "row");
            // The email input is disabled but still bound to
            // UserDetailsResponse.UserProfile.Email, so it shows the current address.
            RenderTextField<InputText>(builder, 1172, "col-md-12 form-group", "<label>Email</label>",
                UserDetailsResponse.UserProfile.Email, value => UserDetailsResponse.UserProfile.Email = value, () => UserDetailsResponse.UserProfile.Email,
                ("disabled", true), ("type", "email"), ("class", "form-control"), ("placeholder", "Email"));
            RenderPasswordField(builder, 1187, "New Password", "password", 'p',
                resetPassword.Password, value => resetPassword.Password = value, () => resetPassword.Password);
            RenderPasswordField(builder, 1209, "Confirm Password", "confirmPassword", 'c',
                resetPassword.ConfirmPassword, value => resetPassword.ConfirmPassword = value, () => resetPassword.ConfirmPassword);
            builder.CloseElement();

            builder.AddMarkupContent(1231, "<div class=\"offcanvas-footer text-right\"><button aria-label=\"Close\" data-bs-dismiss=\"modal\" type=\"button\" class=\"btn btn-danger\">\r\n\t\t\t\t\t\t\t\tCancel\r\n\t\t\t\t\t\t\t</button>\r\n\t\t\t\t\t\t\t<button type=\"submit\" class=\"btn btn-primary\">\r\n\t\t\t\t\t\t\t\tSubmit\r\n\t\t\t\t\t\t\t</button></div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one password input with an eye icon. The input shows as text only when
        /// FieldToToggle equals this field's char and ShowPassword is true. With FieldToToggle 'c'
        /// and ShowPassword true, for example, only Confirm Password is visible. Clicking the icon
        /// calls TogglePasswordVisibility with this field's char.
        /// </summary>
        private void RenderPasswordField(RenderTreeBuilder builder, int sequence, string label, string inputId, char field, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            bool visible = FieldToToggle == field && ShowPassword;
            RenderFormGroup(builder, sequence, "col-md-12 form-group", "<label>" + label + "</label>", group =>
            {
                group.OpenElement(0, "div");
                group.AddAttribute(1, "class", "password-wrapper");
                // autocomplete=new-password asks browsers not to fill in a saved password here.
                RenderTextInput<InputText>(group, 2, value, setValue, valueExpression,
                    ("autocomplete", "new-password"), ("id", inputId), ("type", visible ? "text" : "password"), ("class", "form-control"));
                group.OpenElement(3, "i");
                group.AddAttribute(4, "id", "toggle-password");
                // The eye-slash icon marks a visible password and the plain eye a hidden one.
                group.AddAttribute(5, "class", "fa " + (visible ? "fa-eye-slash" : "fa-eye") + " password-toggle-icon");
                group.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => TogglePasswordVisibility(field)));
                group.CloseElement();
                group.CloseElement();
                RenderValidationMessage(group, 7, valueExpression);
            });
        }

        /// <summary>
        /// Modal opened by clicking the profile image. Its src is built the same way as the
        /// avatar's; with an empty ProfileImage it is just the base URL.
        /// </summary>
        private void RenderImagePreviewModal(RenderTreeBuilder builder)
        {
            builder.OpenElement(1232, "div");
            builder.AddAttribute(1233, "class", "modal fade");
            builder.AddAttribute(1234, "id", "imagePreviewModal");
            builder.AddAttribute(1235, "tabindex", "-1");
            builder.AddAttribute(1236, "aria-labelledby", "imagePreviewModalLabel");
            builder.AddAttribute(1237, "aria-hidden", "true");
            builder.OpenElement(1238, "div");
            builder.AddAttribute(1239, "class", "modal-dialog modal-dialog-centered");
            builder.OpenElement(1240, "div");
            builder.AddAttribute(1241, "class", "modal-content ");
            builder.AddMarkupContent(1242, "<div class=\"modal-header\"><h5 class=\"modal-title\" id=\"imagePreviewModalLabel\">Image Preview</h5>\r\n\t\t\t\t<button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\" aria-label=\"Close\"></button></div>");
            builder.OpenElement(1243, "div");
            builder.AddAttribute(1244, "class", "modal-body text-center");
            builder.OpenElement(1245, "img");
            builder.AddAttribute(1246, "src", ProfileImageBaseUrl + UserDetailsResponse.UserProfile.ProfileImage);
            builder.AddAttribute(1247, "alt", "User Profile Preview");
            builder.AddAttribute(1248, "style", "width: 90%; height: auto; border-radius: 10px;");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Options for the add-project select, starting with an empty-valued placeholder. Project
        /// Ids become the option values, so ProjectsId holds the Id as text. foreach needs Projects
        /// to be non-null.
        /// </summary>
        private void RenderProjectOptions(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<option value>Select Project</option>");
            foreach (var project in userProfileVM.Projects)
            {
                builder.OpenElement(1, "option");
                builder.AddAttribute(2, "value", project.Id);
                builder.AddContent(3, project.Name);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Returns a fragment rather than markup so each form can choose whether to shorten names.
        /// Callers check HasTechnologies first, because the loop needs a non-null list.
        /// </summary>
        private RenderFragment TechnologyOptions(bool shorten) => builder =>
        {
            builder.AddMarkupContent(0, "<option value>Select Technology</option>");
            foreach (var technology in userProfileVM.Technologies)
            {
                builder.OpenElement(1, "option");
                builder.AddAttribute(2, "value", technology.Id);
                builder.AddContent(3, shorten ? ShortenName(technology.Name) : technology.Name);
                builder.CloseElement();
            }
        };

        /// <summary>
        /// Names longer than 50 characters are cut to their first 50 plus three dots, so a
        /// 60-character name shows as 53 characters. Null or empty gives "".
        /// </summary>
        private static string ShortenName(string name) =>
            string.IsNullOrEmpty(name) ? "" : name.Length > 50 ? name.Substring(0, 50) + "..." : name;

        /// <summary>
        /// A null Departments list leaves only the placeholder. Department ids become the option
        /// values, so DepartmentId holds the id as text.
        /// </summary>
        private void RenderDepartmentOptions(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<option value>Select Department</option>");
            if (userProfileVM.Departments != null)
            {
                foreach (var department in userProfileVM.Departments)
                {
                    builder.OpenElement(1, "option");
                    builder.AddAttribute(2, "value", department.Id);
                    builder.AddContent(3, department.Name);
                    builder.CloseElement();
                }
            }
        }

        /// <summary>
        /// Designations use the Name as the option value, so the profile stores the designation as
        /// text. This is the same text compared with "Trainee" in RenderProjectsAndTools.
        /// </summary>
        private void RenderDesignationOptions(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<option value>Select Designation</option>");
            foreach (var designation in userProfileVM.Designations)
            {
                builder.OpenElement(1, "option");
                builder.AddAttribute(2, "value", designation.Name);
                builder.AddContent(3, designation.Name);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Wraps content in an AuthorizeView with a named policy. The fragment goes into the slot
        /// named by fragmentName, Authorized or ChildContent, and ignores the AuthenticationState.
        /// It uses sequence through sequence+2 without a region, so callers leave gaps of at least
        /// three; the summary call at 6, for example, is followed by 9.
        /// </summary>
        private static void RenderAuthorizeView(RenderTreeBuilder builder, int sequence, string policy, string fragmentName, RenderFragment content)
        {
            builder.OpenComponent<AuthorizeView>(sequence);
            builder.AddComponentParameter(sequence + 1, "Policy", policy);
            builder.AddAttribute(sequence + 2, fragmentName, (RenderFragment<AuthenticationState>)(state => content));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a Bootstrap offcanvas panel inside a region; triggers reference the panel as #id.
        /// The title is spliced into the header markup unencoded, so it must be fixed text. The
        /// body fragment fills offcanvas-body.
        /// </summary>
        private static void RenderOffcanvas(RenderTreeBuilder builder, int sequence, string id, string labelledBy, string cssClass, string title, Action<ElementReference> captureReference, RenderFragment body)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "tabindex", "-1");
            builder.AddAttribute(3, "id", id);
            builder.AddAttribute(4, "aria-labelledby", labelledBy);
            // Blazor calls captureReference with the element's reference after rendering; the
            // callers store it in a field.
            builder.AddElementReferenceCapture(5, captureReference);
            builder.AddMarkupContent(6, "<div class=\"offcanvas-header\"><h5>" + title + "</h5>\r\n\t\t\t<button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "offcanvas-body");
            builder.AddContent(9, body);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a body in an EditForm over model, whose OnValidSubmit runs onValidSubmit only
        /// after validation passes. A null id skips sequence 3, which is allowed because sequences
        /// only need to rise. The EditContext from ChildContent is ignored, and the body binds
        /// directly to the model's fields.
        /// </summary>
        private void RenderEditForm(RenderTreeBuilder builder, int sequence, object model, Func<Task> onValidSubmit, string id, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<EditForm>(0);
            builder.AddComponentParameter(1, "Model", model);
            builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, onValidSubmit));
            if (id != null)
            {
                builder.AddComponentParameter(3, "id", id);
            }
            builder.AddComponentParameter(4, "class", "status-repeat-box row mt-0");
            builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => content));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps content in a classed div inside a region, with optional label markup. A null label
        /// skips sequence 2, and a non-null one is inserted unencoded.
        /// </summary>
        private static void RenderFormGroup(RenderTreeBuilder builder, int sequence, string cssClass, string labelMarkup, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            if (labelMarkup != null)
            {
                builder.AddMarkupContent(2, labelMarkup);
            }
            builder.AddContent(3, content);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// An input plus its validation message in one form group. Both use the same
        /// valueExpression, so the message always refers to the input's field.
        /// </summary>
        private void RenderTextField<TInput>(RenderTreeBuilder builder, int sequence, string cssClass, string labelMarkup, string value, Action<string> setValue, Expression<Func<string>> valueExpression, params (string Name, object Value)[] attributes)
            where TInput : IComponent
        {
            RenderFormGroup(builder, sequence, cssClass, labelMarkup, group =>
            {
                RenderTextInput<TInput>(group, 0, value, setValue, valueExpression, attributes);
                RenderValidationMessage(group, 1, valueExpression);
            });
        }

        /// <summary>
        /// Renders an input component inside a region. Extra attributes take sequences 1 upward and
        /// Value, ValueChanged and ValueExpression take 100–102, so up to 99 extras keep the
        /// numbers rising. ValueExpression tells the input which field it is bound to, which is how
        /// validation finds its messages.
        /// </summary>
        private void RenderTextInput<TInput>(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression, params (string Name, object Value)[] attributes)
            where TInput : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TInput>(0);
            for (int index = 0; index < attributes.Length; index++)
            {
                builder.AddComponentParameter(1 + index, attributes[index].Name, attributes[index].Value);
            }
            builder.AddComponentParameter(100, "Value", value);
            builder.AddComponentParameter(101, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(102, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// InputSelect&lt;string&gt; inside a region, with at most one extra attribute. Binding is
        /// two-way through Value, ValueChanged and ValueExpression, and options supplies the option
        /// elements.
        /// </summary>
        private void RenderInputSelect(RenderTreeBuilder builder, int sequence, string attributeName, object attributeValue, string value, Action<string> setValue, Expression<Func<string>> valueExpression, RenderFragment options)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<InputSelect<string>>(0);
            if (attributeName != null)
            {
                builder.AddComponentParameter(1, attributeName, attributeValue);
            }
            builder.AddComponentParameter(2, "class", "form-control");
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(5, "ValueExpression", valueExpression);
            builder.AddComponentParameter(6, "ChildContent", options);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// ValidationMessage for one field. It uses sequence and sequence+1 without a region, so
        /// callers leave a gap of two. TValue is inferred from the expression.
        /// </summary>
        private static void RenderValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(sequence);
            builder.AddComponentParameter(sequence + 1, "For", field);
            builder.CloseComponent();
        }
    }
}
