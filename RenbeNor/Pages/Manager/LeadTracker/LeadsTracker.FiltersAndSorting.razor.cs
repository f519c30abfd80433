/*
 * Drives the lead tracker page's filter dropdowns, filter reset, Excel export, inline lead status
 * changes and column sorting. Each dropdown handler sets page 1, stores its choice in a shared
 * filter field and calls GetLeadData, which reads those fields to reload the grid. A department
 * change also reloads the sales person and team lead lists first. A status change keeps the chosen
 * status and grid row in fields until SaveComment sends them. Picking the same sort column again
 * flips the direction.
 */
#region Namespaces
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Application.Enums.AssignedProject;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Helpers.Excel;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
#endregion

namespace RenbeNor.Pages.Manager.LeadTracker
{
    public partial class LeadsTracker
    {
        #region Page Functions
        #region Select Events

        /// <summary>
        /// Convert.ToInt32 throws on a non-numeric value; the catch shows it as a toast, and
        /// LeadStatusId keeps its old value even though currentPage is already 1.
        /// </summary>
        private async void OnChangeLeadStatus(ChangeEventArgs args)
        {
            try
            {
                // The page goes back to 1 before the reload, so the new filter's results start at
                // their first page rather than at the page the previous filter was on.
                currentPage = 1;
                var status = Convert.ToInt32(args.Value);
                LeadStatusId = status;
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        private async void OnChangeSalePerson(ChangeEventArgs args)
        {
            try
            {
                currentPage = 1;
                // A null args.Value throws here and is reported as a toast; an empty string is
                // stored as is and passed on to GetLeadData.
                var status = args.Value.ToString();
                SalePersonId = status;
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        private async void OnChangeAssignee(ChangeEventArgs args)
        {
            try
            {
                currentPage = 1;
                var status = args.Value.ToString();
                TeamLeadId = status;
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        private async void OnChangeHiringPlatform(ChangeEventArgs args)
        {
            try
            {
                currentPage = 1;
                var status = Convert.ToInt32(args.Value);
                HiringPlatformId = status;
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        private async void OnChangeDepartment(ChangeEventArgs args)
        {
            try
            {
                currentPage = 1;
                int status = Convert.ToInt32(args.Value);
                DepartmentId = status;
                // userId is read again from the authentication state because the sales person
                // lookup needs both the user id and the department id as a string.
                userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                // Get sales person based on department change
                var responseSalesPersonListForAddLeadList = await LeadService.GetLeadSalePersonAsync(userId, DepartmentId.ToString());
                // If Model is null, OrderBy throws, so the team lead lists and the grid are not
                // reloaded and only the toast appears.
                leadVM.LeadSalesPersonList = responseSalesPersonListForAddLeadList.Model.OrderBy(s => s.SalePersonName).ToList();
                // The dropdown lists are rebuilt for the new department before GetLeadData reloads
                // the rows.
                await GetTeamLeadByDepartmentId();
                await GetTeamLeadAndBDMDropdownListByDepartment();
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Wraps the single DepartmentId in a list for the multi-department call, flattens every
        /// department's teamLead entries, drops nulls and builds unselected list items. If Model is
        /// null, the earlier lists stay. StateHasChanged runs either way.
        /// </summary>
        private async Task GetTeamLeadByDepartmentId()
        {
            List<int> DepartmentIds = new() { DepartmentId };
            ResponseModel1<List<AllDepartmentAssignedPersons>> response = await projectdetailService.GetTeamLeadAndBDMListByDepartments(DepartmentIds);
            if (response.Model != null)
            {
                leadVM.allDepartmentAssignedPersons = response.Model;

                leadVM.TeamLeadersByDepId = leadVM.allDepartmentAssignedPersons
                    .SelectMany(dep => dep.teamLead)
                    .Where(tl => tl != null)
                    .Select(tl => new ListItemModel
                    {
                        Text = tl.name,
                        Value = tl.id,
                        Selected = false
                    }).ToList();
            }


            StateHasChanged();
        }


        #endregion
        /// <summary>
        /// StartDate becomes null while EndDate becomes today, and the department falls back to
        /// DepId. Only the team lead list is rebuilt here before the grid reloads.
        /// </summary>
        private async void ClearFilters()
        {
            try
            {
                StartDate = null;
                EndDate = DateTime.Today;
                LeadStatusId = 0;
                SalePersonId = string.Empty;
                TeamLeadId = string.Empty;
                HiringPlatformId = 0;
                DepartmentId = Convert.ToInt32(DepId);
                await GetTeamLeadByDepartmentId();
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Exports only the rows now held in leadMainGridModel. Each row is fetched again by id,
        /// one awaited call after another. Sales person and assignee names come from the grid row,
        /// and the other columns come from the fetched record.
        /// </summary>
        private async Task ExportDataAsync()
        {
            try
            {
                List<string> sheetHeaders = new List<string>
                {
                    "Leads Date",
                    "Lead Title",
                    "Lead Link",
                    "Client Name",
                    "Department Name",
                    "Lead Platform",
                    "Sale Person",
                    "Assigned To"
                };

                // The exporter gets the JS runtime before ExportToExcelAsync is called.
                ExportExcelFile.Initialize(jSRuntime);

                List<object[]> leadDataList = new List<object[]>();
                foreach (var lead in leadVM.LeadDataGet.leadMainGridModel)
                {
                    // Any failed fetch, or a null CreatedDate reached through .Value, throws. The
                    // catch below then shows a toast and no file is produced.
                    var leadData = await LeadService.GetLeadDataByIdAsync(lead.leadId.ToString());


                    // The order of values must match sheetHeaders. For example, the fifth header
                    // "Department Name" lines up with the names of the lead's departments.
                    object[] row = new object[]
                    {
                leadData.Model.CreatedDate.Value.ToString(),
                leadData.Model.LeadTitle,
                leadData.Model.LeadLink,
                leadData.Model.ClientName,
                string.Join(", ", departments.Where(d => leadData.Model.DepartmentIds.Contains(d.Id)).Select(d => d.Name)),
                GetleadPlatform(leadData.Model.HiringPlatform),
                lead.salesPersonName,
                lead.assignedToNames


                    };
                    leadDataList.Add(row);
                }

                // The workbook is built from the headers and the rows, in the same column order.
                await ExportExcelFile.ExportToExcelAsync("LeadTracker", sheetHeaders, leadDataList);
            }
            catch (Exception ex)
            {
                // Handle exceptions
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }

        /// <summary>
        /// Matches the platform value's string form against the Value of the HiringStatusList
        /// items. "All" becomes empty, the two Upwork entries are shortened, other matches keep
        /// their Text, no match gives "Unknown" and null gives empty. For example, an item with
        /// Value "3" and Text "Upwork Agency" turns platform 3 into "Upwork(A)".
        /// </summary>
        private string GetleadPlatform(object? leadPlatform)
        {
            try
            {
                if (leadPlatform is null)
                    return string.Empty;
                var leadPlatformstr = leadPlatform.ToString();
                var item = leadVM.HiringStatusList.FirstOrDefault(x => x.Value == leadPlatformstr);
                if (item is not null)
                {
                    if (item.Text == "All")
                        return "";
                    else if (item.Text == "Upwork Freelancer")
                        return "Upwork(F)";
                    else if (item.Text == "Upwork Agency")
                        return "Upwork(A)";
                    else
                        return item.Text;
                }

                return "Unknown";
            }
            catch (Exception)
            {
                // Any failure here, such as a null HiringStatusList, gives an empty cell so one
                // platform lookup does not stop the export.
                return string.Empty;
            }
        }
        /// <summary>
        /// Clears both validation error flags and puts a new, empty LeadModel in place of the old
        /// one.
        /// </summary>
        private void ResetModal()
        {
            this.IsErrorClassDomain = false;
            this.IsErrorClass = false;
            leadVM.LeadModel = new LeadModel();
        }

        /// <summary>
        /// An empty skillNames leaves the earlier SkillSets text and does not re-render.
        /// </summary>
        private void ShowSkillSets(LeadMainGridModel leadModel)
        {
            if (!string.IsNullOrEmpty(leadModel.skillNames))
            {
                SkillSets = leadModel.skillNames;
                StateHasChanged();
            }
        }
        #region Status Update Functionality 

        /// <summary>
        /// SelectedStatus and the row are stored before the check, so they are set even when the
        /// modal stays closed. A value that is not numeric throws in Convert.ToInt32 before
        /// TryParse runs.
        /// </summary>
        private void OpenCommentModal(ChangeEventArgs args, LeadMainGridModel leadMainGridModel)
        {
            try
            {
                Comment = string.Empty;
                SelectedStatus = Convert.ToInt32(args.Value);
                LeadDetailsOfOpenedCommentModal = leadMainGridModel;
                if (int.TryParse(args.Value?.ToString(), out int _selectedOption))
                {
                    // For RejectDBUpdate, NotPlatformProfile and RejectedOnCall the comment modal
                    // is not opened here. Every other status opens it.
                    if (!(Equals(_selectedOption, (int)LeadStateValues.RejectDBUpdate)
                        || Equals(_selectedOption, (int)LeadStateValues.NotPlatformProfile)
                        || Equals(_selectedOption, (int)LeadStateValues.RejectedOnCall))
                   )
                    {
                        jsInterop.OpenUpSertStatusModal("addcommentModal");
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }

        /// <summary>
        /// Sends the row and status stored by OpenCommentModal with the typed comment. If
        /// OpenCommentModal never ran, the null row throws and is shown as a toast.
        /// </summary>
        private async void SaveComment()
        {
            try
            {
                var userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                var updateLeadStatus = new UpdateLeadStatus
                {
                    LeadId = LeadDetailsOfOpenedCommentModal.leadId,
                    LeadComment = Comment,
                    LeadStatus = SelectedStatus
                };
                var response = await LeadService.UpdateLeadStatus(updateLeadStatus);
                // Only Model == 1 counts as success. Then the modal closes, the comment clears and
                // the grid reloads. Otherwise the modal stays open with the server message.
                if (response.Model == 1)
                {
                    await jsInterop.HideUpsertStatusModal("addcommentModal");
                    ToastService.ShowToast(response.Message, ToastType.success);
                    Comment = string.Empty;
                    await GetLeadData();
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        #endregion Status Update Functionality 

        #region Sorting Sections

        /// <summary>
        /// Turns a one-letter column code into a sort field name. An unknown letter throws
        /// ArgumentException, and this method does not catch it.
        /// </summary>
        private async Task SortByColumn(char column)
        {
            switch (column)
            {
                case 'g':
                    sortColumn = "createdDate";
                    break;
                case 'k':
                    sortColumn = "leadTitle";
                    break;
                case 'j':
                    sortColumn = "clientName";
                    break;
                case 'h':
                    sortColumn = "leadPlatform";
                    break;
                case 'i':
                    sortColumn = "profileName";
                    break;
                case 'b':
                    sortColumn = "salesPersonName";
                    break;
                case 'c':
                    sortColumn = "assignedToNames";
                    break;
                case 'e':
                    sortColumn = "saleStage";
                    break;
                case 'f':
                    sortColumn = "techStage";
                    break;
                case 'l':
                    sortColumn = "callStage";
                    break;
                case 'm':
                    sortColumn = "finalStage";
                    break;
                default:
                    throw new ArgumentException("Invalid column identifier");
            }
            // For example, 'k' twice sorts leadTitle asc and then desc, and a following 'j' starts
            // clientName at asc again.
            if (currentSortColumn == sortColumn)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = sortColumn;
                isAscending = true;
            }
            var SortOrder = isAscending ? "asc" : "desc";
            // GetLeadData reads the sort order from this field, so it must be set before the
            // reload.
            sortOrder = SortOrder;
            await GetLeadData();
        }
        #endregion Sorting Sections
        #endregion Page Functions
    }
}
