/*
 * Holds helper members of the Project component: handlers that turn typed text into new technology
 * or domain entries, a technology loader, an hour formatter, a project-duplication routine and the
 * CSS class for the contract URL field. Each add handler trims the text, rejects blank input with
 * a warning toast, rejects a case-insensitive duplicate, and otherwise appends a new entry with id
 * 0 and returns it. The component subscribes to the admin service's change event, reloads its
 * lookup lists when the user passes the IsAdminPMHOD policy, and unsubscribes in Dispose.
 */
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Toastr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Infrastructure.Services.Admin;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Components.Authorization;
using RenbeNor.Application.Helpers;
using RenbeNor.Application.Interop.JsInterop;
using System.Net.Http.Json;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Common;
using RenbeNor.Layout.Manager;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Pages.Common.Project
{
    public partial class Project : IDisposable
    {
        /// <summary>
        /// Returns the new technology so the caller can select it, or null on blank or already
        /// listed text. The entry also goes into _selectedtechlist, and the error flag follows that
        /// list's size: one or two selected sets IsErrorClass and three or more clears it, so
        /// adding the third skill turns the error off.
        /// </summary>
        public Task<SelectList> SkillAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();

            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<SelectList>(null);

            }

            // The duplicate check runs against the full technology list and ignores case, so "C#"
            // and "c#" count as the same skill.
            if (!userProfileVM.Technologies.Any(t => t.Name.Equals(searchText, StringComparison.OrdinalIgnoreCase)))
            {
                var newTech = new SelectList { Id = 0, Name = searchText };
                _selectedtechlist.Add(newTech);
                userProfileVM.Technologies.Add(newTech);

                if (_selectedtechlist.Count > 0 && _selectedtechlist.Count>2)
                {
                    IsErrorClass = false;
                }
                if (_selectedtechlist.Count > 0 && _selectedtechlist.Count < 3)
                {
                    IsErrorClass = true;
                }
                StateHasChanged();

                return Task.FromResult<SelectList>(newTech);
            }
            ToastService.ShowToast("This Skill is Already Added", ToastType.Warning);
            return Task.FromResult<SelectList>(null);
        }

        /// <summary>
        /// Adds the typed domain to projectVM.DomainType with id 0. It clears IsErrorClassDomain
        /// only when the add form already has selected domain chips, and it never sets the flag.
        /// </summary>
        public Task<ProjectApplicationDomain> DomainAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);


            }

            if (!projectVM.DomainType.Any(t => t.domainType.Equals(searchText, StringComparison.OrdinalIgnoreCase)))
            {
                var newDomain = new ProjectApplicationDomain { id = 0, domainType = searchText };
                projectVM.DomainType.Add(newDomain);
               
                if (_selectedDomain.Count > 0)
                {
                    IsErrorClassDomain = false;
                }
                StateHasChanged();
                return Task.FromResult<ProjectApplicationDomain>(newDomain);
            }
            ToastService.ShowToast("This domain is already added", ToastType.Warning);
            return Task.FromResult<ProjectApplicationDomain>(null);
        }
        /// <summary>
        /// On any exception the message is shown as a danger toast and an empty list is returned,
        /// so callers get a list rather than an exception.
        /// </summary>
        private async Task<List<SelectList>> GetTechnologies()
        {
            List<SelectList> technologies = new List<SelectList>();
            try
            {
                var response = await userProfileService.GetTechnologiesAsync();
                technologies = response.Model;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.Danger);
            }

            return technologies;
        }

        /// <summary>
        /// Runs the same checks as SkillAddedMethod but only extends the shared technology list. It
        /// leaves _selectedtechlist and the error flag unchanged.
        /// </summary>
        public Task<SelectList> ItemAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<SelectList>(null);
            }

            if (!userProfileVM.Technologies.Any(t => t.Name.Equals(searchText, StringComparison.OrdinalIgnoreCase)))
            {
                var newTech = new SelectList { Id = 0, Name = searchText };
                userProfileVM.Technologies.Add(newTech);
                StateHasChanged();
                return Task.FromResult<SelectList>(newTech);
            }
            ToastService.ShowToast("This Skill is Already Added", ToastType.Warning);
            return Task.FromResult<SelectList>(null);
        }

        /// <summary>
        /// Update-form counterpart of DomainAddedMethod: it adds to the same domain list but bases
        /// the error flag on _selectedUpdDomain.
        /// </summary>
        public Task<ProjectApplicationDomain> DomainUpdAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);


            }

            if (!projectVM.DomainType.Any(t => t.domainType.Equals(searchText, StringComparison.OrdinalIgnoreCase)))
            {
                var newDomain = new ProjectApplicationDomain { id = 0, domainType = searchText };
                projectVM.DomainType.Add(newDomain);
                
                if (_selectedUpdDomain.Count > 0)
                {
                    IsErrorClassDomain = false;
                }
                StateHasChanged();
                return Task.FromResult<ProjectApplicationDomain>(newDomain);
            }
            ToastService.ShowToast("This domain is already added", ToastType.Warning);
            return Task.FromResult<ProjectApplicationDomain>(null);
        }
       
        /// <summary>
        /// Formats a number of hours as hh:mm. For example, 2.75 becomes 2:45:00 and gives "02:45",
        /// and 30.5 gives "30:30" because TotalHours is not wrapped at 24.
        /// </summary>
        private string FormatTime(double time)
        {
            try
            {
                string wholeHours = string.Empty;
                const int minimalSeconds = 30;
                const double maxTripDuration = 100000000;
                // Above 100000000 hours the value is split as text instead. For example,
                // 123456789.5 prints as "123456789.50" and yields "123456789:50", with the two
                // decimal digits after the colon. A whole part beyond the int range makes
                // int.Parse throw OverflowException, which is caught below.
                if(time>maxTripDuration)
                {
                    string[] splits = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                    string wholeHour = splits[0];
                    int wholeHoursInt = int.Parse(wholeHour);
                    string wholeHoursString = wholeHoursInt < 10 ? $"0{wholeHoursInt}" : wholeHoursInt.ToString();

                    string wholeMinute = splits.Length > 1 ? splits[1].PadRight(2, '0').Substring(0, 2) : "00";

                    wholeHours = wholeHoursString + ":" + wholeMinute;
                    return wholeHours;
                }
  
                TimeSpan timeSpanHours = TimeSpan.FromHours(time);
                if (timeSpanHours.Seconds >= minimalSeconds)
                    timeSpanHours = timeSpanHours.Add(new TimeSpan(0, 0, 0));

                // The cast to int truncates, so 1.999 hours (1:59:56) gives "01:59".
                wholeHours = String.Format("{0:D2}:{1:D2}", (int)timeSpanHours.TotalHours, timeSpanHours.Minutes);
                return wholeHours;
            }
            catch (OverflowException)
            {
                // The time span is too large to be represented
                return "Time value is too large.";
            }
            catch (Exception)
            {
                throw;
            }
        }
        [Inject]
        private AdminService adminService { get; set; }
        /// <summary>
        /// Subscribes OnAdminChange to the admin service. Dispose removes the same handler, so the
        /// two must stay paired or the service keeps a reference to this component.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// Uses async void because the event handler returns void. Exceptions from HandleOnChange
        /// are not observed by whatever raises the event.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }
        [CascadingParameter(Name = "ManagerId")] public string managerId { get; set; }

        /// <summary>
        /// While shouldRender is false, the StateHasChanged calls in this class do not re-render
        /// the component after its first render.
        /// </summary>
        protected override bool ShouldRender() { return shouldRender; }

        /// <summary>
        /// Shows the loading state, then reloads the lookup lists one after another, but only if
        /// the current user passes the IsAdminPMHOD policy. Users who fail it get no data, and
        /// IsLoading is still reset at the end.
        /// </summary>
        private async Task HandleOnChange()
        {
            IsLoading = true;
            StateHasChanged();
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {
                await GetProjectsList("createdTime", "desc");
                await GetClientsByDepartment();
                await GetProjectStatus();
                await GetHiringStatus();
                await GetHiringStatuses();
                await GetBilingStatus();
                await GetBilingType();
                await GetTeamLeadAndBDMListByDepartment();
                await GetSalesPerson();

            userProfileVM.Technologies = await GetTechnologies();

                IsLoading = false;
                // InvokeAsync runs the render on the component's dispatcher, because this code is
                // reached from the admin change event.
                await InvokeAsync(() => { StateHasChanged(); });
            }
            IsLoading = false;
        }
        /// <summary>
        /// Prefills the add-project form from an existing project. Members are rebuilt from the
        /// employee ids by looking them up in the team leader and business analyst lists combined.
        /// Name, URLs, chosen technologies and the inter-department choice are cleared. The
        /// department list is reset to the current user's department alone.
        /// </summary>
        private async Task CreateDuplicateProject(UpdateProjectVM updateProjectVM)
        {
            try
            {
                await jsInterop.CloseModal(updateProjectCanvasRef);
                var depId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetDepartmentIdAsync(authenticationStateProvider);

                var combinedTeamLeadersLists = projectVM.TeamLeadersLists.Concat(projectVM.BusinessAnalystesLists).ToList();

                // Ids with no match in the combined list get null text and are filtered out. For
                // example, ids [5, 9] where only 5 is listed yield one member, 5, with its display
                // text.
                _selectedAddMember = updateProjectVM.EmployeeList.Select(employeeId => new ListItemModel
                {
                    Value = employeeId,
                    Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == employeeId)?.Text
                }).Where(people => !string.IsNullOrEmpty(people.Text)).ToList();

                foreach (var people in _selectedAddMember)
                {
                    if (combinedTeamLeadersLists.Any(f => f.Value == people.Value))
                    {
                        people.Value = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Value;
                        people.Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Text;
                    }
                }
                projectVM.AddNewProject = updateProjectVM;
                // The domain chips of the add form hold the copied domains (AddNewProject saves from them).
                _selectedDomain = (updateProjectVM.applicationDomains ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => new ProjectApplicationDomain { domainType = s.Trim() }).ToList();
                projectVM.AddNewProject.Name = string.Empty;
                projectVM.AddNewProject.ProductionUrl = string.Empty;
                projectVM.AddNewProject.StageUrl = string.Empty;
                await GetSalesPerson();
                showMoreSalesPersons = false;
                projectVM.AddNewProject.Selectedtech?.Clear();
                projectVM.AddNewProject.InterDepartment = false;
                IsInterDepartment = false;
                projectVM.AddNewProject.departmentIds?.Clear();
                // If the department id cannot be converted to an int, the exception is caught
                // below and shown as a warning toast.
                projectVM.AddNewProject.departmentIds?.Add(Convert.ToInt32(depId));
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.Warning);
            }
        }
        /// <summary>
        /// Returns "invalid" when the contract URL is null or empty and "valid" otherwise. A filled
        /// value also clears ErrorMessage while the class is being computed.
        /// </summary>
        private string GetClassForContractUrl()
        {
            if (string.IsNullOrEmpty(projectVM.AddNewProject.ContractUrl))
            {
                return "form-control invalid";
            }
            else
            {
                ErrorMessage = string.Empty;
                return "form-control valid";
            }
        }
    }
}
