/*
 * Holds the starting state of the lead tracker page component as fields with initial values: the
 * lead and profile view models, client and department lists, filter selections, paging, sorting,
 * and loading, disabled and error flags. No methods are declared here, so these initializers alone
 * set what each new component instance starts with.
 */
using AutoMapper;
using Blazor.SubtleCrypto;
using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.enums;
using RenbeNor.Domain.Models;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.ViewModels.Lead;
using RenbeNor.Domain.ViewModels.MyProfile;
using RenbeNor.IRepositories;
using RenbeNor.Layout.Manager;
using static RenbeNor.IRepositories.IAccountManageRepository;
using static RenbeNor.IRepositories.ICRUDGeneric;
using static RenbeNor.Infrastructure.Repositories.CRUDGeneric;

namespace RenbeNor.Pages.Manager.LeadTracker
{
    public partial class LeadsTracker : ComponentBase
    {
        private LeadVM leadVM { get; set; } = new LeadVM();
        private UserProfileVM userProfileVM { get; set; } = new UserProfileVM();
        private List<ClientModel> clients = new List<ClientModel>();
        private bool IsErrorClassDomain = false;
        private bool IsDisabled = false;
        private string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// Starts at today's date with no time part; being nullable, it can also hold no date at
        /// all.
        /// </summary>
        private DateTime? EndDate { get; set; } = DateTime.Today;
        /// <summary>
        /// Paging starts on page 1 with 50 items per page.
        /// </summary>
        protected int currentPage { get; set; } = 1;
        protected int pageSize { get; set; } = 50;
        private string searchText { get; set; } = string.Empty;

        private bool IsLoading { get; set; } = false;
        DateInput<DateTime?>? endDateInput = null;
        /// <summary>
        /// Starts as true, so the end date input begins disabled until something sets this to
        /// false.
        /// </summary>
        private bool disableEndDate = true;
        /// <summary>
        /// The id filters start at zero and the person filters start empty.
        /// </summary>
        private int LeadStatusId { get; set; } = 0;
        private string SalePersonId { get; set; } = string.Empty;
        private string TeamLeadId { get; set; } = string.Empty;
        private int HiringPlatformId { get; set; } = 0;
        private int DepartmentId { get; set; } = 0;
        private List<DepartmentModel> departments { get; set; } = new List<DepartmentModel>();
        private string SkillSets { get; set; } = string.Empty;
        /// <summary>
        /// Sorting starts with no column chosen and the order set to ascending.
        /// </summary>
        private string currentSortColumn = "";
        private string sortColumn = string.Empty;
        private string sortOrder = string.Empty;
        private bool isAscending = true;
        private List<ListItemModel> LeadStatusList { get; set; } = new List<ListItemModel>();
    }
}
