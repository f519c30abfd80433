/*
 * Filter, paging and sorting input for lead queries. The numeric filters and paging values are
 * nullable, so an unset value stays distinct from zero.
 */
using System;

namespace RenbeNor.Domain.Models.Lead;
public class LeadPaginationModel
{
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int? LeadDepartmentId { get; set; }
    public string SalePersonId { get; set; }
    public string AssigneeId { get; set; }
    public int? LeadPlatform { get; set; }
    public int? LeadStatus { get; set; }

    public int? PageSize { get; set; }
    public int? PageNumber { get; set; }
    public string SearchColumn { get; set; }
    public string SortColumn { get; set; }
    public string SortOrder { get; set; }
}
