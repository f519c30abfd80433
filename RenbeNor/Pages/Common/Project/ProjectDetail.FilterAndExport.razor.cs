/*
 * Filters a project's resource allocations, renders a payment-status dropdown for a module,
 * exports the project details as PDF and switches the search filter panel open or closed. These
 * read or write the shared projectVm state: the filter rebuilds dataProjectResourceAllocations
 * from the full projectResourceAllocationsList. The dropdown renders only once
 * GetProjectServicesPaymentStatusList has filled PaymentStatus.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using RenbeNor.Application.Interfaces.IRepository;
using RenbeNor.Application.Interfaces.IServices;
using RenbeNor.Application.Interfaces.IServices.IUser;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Components.Common;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Constants;
using RenbeNor.Domain.Entities.TimeSheet;
using RenbeNor.Domain.Entities.UserProfile;
using RenbeNor.Domain.Enums;
using RenbeNor.Domain.Models.Auth;
using RenbeNor.Domain.Models.Common;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Tasks;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Layout.Manager;
using RenbeNor.Module.ProjectModule;
using RenbeNor.Pages.Common.UserProfile;
using RenbeNor.Pages.TimeSheet;

namespace RenbeNor.Pages.Common.Project;

[Authorize]
[Authorize(Policy = "IsAdminBDMTLHODPM")]
public partial class ProjectDetail
{

    #region set methods

    private void GetFilteredList(string filterValue)
    {
        // A blank or whitespace-only filter restores the unfiltered list and clears any earlier
        // filter.
        if (string.IsNullOrWhiteSpace(filterValue))
        {
            projectVm.dataProjectResourceAllocations = projectVm.projectResourceAllocationsList;
        }
        else
        {
            // Role and resource names must match exactly, Technology matches a case-insensitive
            // substring and InteractionType matches a case-sensitive substring. For example, "net"
            // matches Technology ".NET Core" but not a role named "Net". The result is a deferred
            // query over the full list.
            projectVm.dataProjectResourceAllocations =
                projectVm.projectResourceAllocationsList.Where(s => s.RoleName == filterValue ||
                                                                   s.ResourceName == filterValue ||
                                                                   s.Technology.ToLower().Contains(
                                                                       filterValue.ToLower()) ||
                                                                   s.InteractionType.Contains(filterValue));

            // An empty result still goes through the table update below, so the table shows no
            // rows alongside the warning.
            if (!projectVm.dataProjectResourceAllocations.Any())
            {
                AlertMessage.SetAlert("No record(s) Found for the filter criteria.", TMessageType.warning);
            }
        }

        projectVm.UpdateTableDataDetail();
        // Re-renders the alert component so that a warning set above becomes visible.
        AlertMessage.stateHasChanged();
    }

    #endregion

    #region Get methods

    private void GetProjectServicesPaymentStatusList()
    {
        // Fills the dropdown options from the ProjectPaymentStatus enum.
        projectVm.PaymentStatus = EnumExtensions.ToList<ProjectPaymentStatus>();
    }

    #endregion

    #region Payment status

    /// <summary>
    /// Renders the payment status selection of a project module.
    /// </summary>
    private RenderFragment PaymentStatusSelect(ModuleDetails projectModule) => builder =>
    {
        // Renders nothing until the status list has been loaded, or when the list is empty.
        if (projectVm.PaymentStatus == null || !projectVm.PaymentStatus.Any())
        {
            return;
        }

        builder.OpenElement(0, "select");
        builder.AddAttribute(1, "disabled");
        // A click loads the module by its id. A change passes the same id, with the event, to
        // HandlePaymentStatusChange.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetModuleById(projectModule.Id)));
        builder.AddAttribute(3, "class", "form-control");
        // This value is compared with the option values, which are the status texts, so
        // PaymentStatus must hold a status text for its option to show as selected.
        builder.AddAttribute(4, "value", projectModule.PaymentStatus);
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandlePaymentStatusChange(projectModule.Id, e)));
        foreach (var status in projectVm.PaymentStatus)
        {
            // The same fixed sequence numbers are reused on each loop pass, which is how Blazor
            // expects sequence numbers inside loops to be written.
            builder.OpenElement(6, "option");
            builder.AddAttribute(7, "value", status.Text);
            builder.AddContent(8, status.Text);
            builder.CloseElement();
        }
        builder.CloseElement();
    };

    #endregion

    #region ConvertGrid

    private async Task ConvertToPDF()
    {
        // Exports projectDetailData under the name "ProjectDetails".
        await ExportAsPDFService.ExportAsPDF("ProjectDetails", projectVm.projectDetailData);
    }

    #endregion

    #region hidshow filter

    /// <summary>Whether the search filter panel is open.</summary>
    private bool ToggleEhd_SearchFilter;

    /// <summary>
    /// Gets the filter buttons
    /// </summary>
    private string filterButton_GetHTML() => ToggleEhd_SearchFilter ? "<i class=\"fa fa-angle-up\"></i>" : "<i class=\"fa-solid fa-filter\"></i>";
    /// <summary>
    /// Gets the filter panel.
    /// </summary>
    private string toggleSearchFilter_GetHTML() => ToggleEhd_SearchFilter ? "w3-show" : "";


    #endregion
}
