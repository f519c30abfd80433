// The backend's stand-in for RenbeNor: the Lead area (LeadService; the lead tracker, its comments
// page and the manager layout's open-leads banner). Every route needs a signed-in user (jwt).
//
//   GET    Lead/GetAllLeads?StartDate&EndDate&LeadDepartmentId&SalePersonId&AssigneeId&LeadPlatform
//          &LeadStatus&PageSize&PageNumber&SearchColumn&SortColumn&SortOrder
//          -> LeadResponseModel: the leads the caller may see (a team lead: the ones assigned to
//          them), created between the dates, of the department (0: all), sales person, assignee,
//          platform and status (0: all) given, holding SearchColumn in the title, client, company,
//          sales person, assignees or skills; sorted by SortColumn (default: latest activity
//          first), one page; with the counts by status, platform, sales person, tech lead and
//          stage of all the matching leads.
//   GET    Lead/GetLeadById?LeadId=                 -> LeadModel (applicationDomains as ids "1, 3")
//   POST   Lead/AddLead        LeadModel            (Admin/BDM/PM/HOD) -> true
//   PUT    Lead/UpdateLead     LeadModel            (Admin/BDM/PM/HOD; a closed lead: Admin) -> true
//   DELETE Lead/DeleteLead?LeadId=                  (Admin/BDM/PM/HOD; a lead with comments: Admin) -> true
//   PUT    Lead/UpdateLeadStatus { leadId, leadComment, leadStatus } (Admin/BDM/PM/HOD) -> 1
//          a dead status needs the last comment, which is kept as a comment of the lead
//   GET    Lead/lead-stages, lead-status, lead-status-filter, LeadStatusForAddLead -> [ { value, text } ]
//   GET    Lead/offer-period-tags                   -> [ { tagId, value } ]
//   GET    Lead/sales-person-dropdown?UserId&DepartmentId -> [ { salePersonId, salePersonName } ]
//          the active BDMs of the department (none/0: all)
//   GET    Lead/GetLeadCountByUserId?userId=        -> { openLeadCount } of the leads that user sees
//          as theirs (Admin: all, HOD/PM: their department, BDM: sold by them, team lead: assigned)
//   GET    Lead/GetAllCommentsByLeadId?LeadId&sortOrder -> [LeadCommments], newest first ("desc": oldest first)
//   POST   Lead/AddCommentByLeadId { leadId, comment, mentionedUsers } -> the comment
//   PUT    Lead/UpdateCommentByCommentId { commentId, newComment } (its author) -> the comment
//   DELETE Lead/DeleteComment?CommentId=            (its author or an Admin) -> true
//   GET    Lead/GetSuggestedUserForCommentByLeadId?LeadId= -> [ { userId, name, profileImage } ]
//          the people of the lead: its sales person, assignees and the managers of its departments
//   GET    Lead/GetLeadBasicDetails/{leadId}        -> LeadBasicDetails
//   PUT    Lead/UpdateLeadBasicDetails { id, description } (Admin/BDM/PM/HOD) -> { id, description }
using System.Globalization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>LeadModel as the lead form sends it.</summary>
public sealed class LeadInput
{
    public int LeadId { get; set; }
    public string LeadTitle { get; set; }
    public string LeadLink { get; set; }
    public string LeadUrl { get; set; }
    public string SalesPersonId { get; set; }
    public int HiringPlatform { get; set; }
    public int SaleStage { get; set; } = -1;
    public int TechStage { get; set; } = -1;
    public int CallStage { get; set; } = -1;
    public int FinalStage { get; set; } = -1;
    public int LeadStatus { get; set; }
    public string ClientName { get; set; }
    public string ClientCompanyName { get; set; }
    public string InterViewDoneBy { get; set; }
    public string Skills { get; set; }
    public string ApplicationDomains { get; set; }
    public List<int> DepartmentIds { get; set; }
    public string FirstOfferValue { get; set; }
    public string Description { get; set; }
    public string Country { get; set; }
    public int? ProfileId { get; set; }
    public List<string> AssignedEmployeeId { get; set; }
}

/// <summary>LeadModel as GetLeadById answers it.</summary>
public sealed record LeadDto(
    int LeadId, string LeadTitle, string LeadLink, string LeadUrl, string SalesPersonId, int HiringPlatform,
    int SaleStage, int TechStage, int CallStage, int FinalStage, int LeadStatus, string ClientName,
    string ClientCompanyName, string InterViewDoneBy, string Skills, string ApplicationDomains, List<int> DepartmentIds,
    string FirstOfferValue, string Description, string Country, int? ProfileId, List<string> AssignedEmployeeId,
    DateTime CreatedDate, DateTime? UpdatedDate);

/// <summary>LeadMainGridModel, one row of the grid.</summary>
public sealed record LeadRowDto(
    int LeadId, string LeadTitle, string ClientName, string SalesPersonId, string SalesPersonName, int LeadPlatform,
    int LeadStatus, string ProfileName, string FirstOfferValue, DateTime CreatedDate, string Skills, string SkillNames,
    int SaleStage, int TechStage, int CallStage, int FinalStage, string AssignedToNames, bool CanDeleteLead);

public sealed record LeadByStatusDto(int OpenLeadsCount, int ClientNotRespondCount, int InterviewFailedCount, int RateOrEstimationCount,
    int FailedToResponseOnTimeCount, int OutOffTeamDomainCount, int RequirementNotClearCount, int DeadOther);

public sealed record LeadByPlatformDto(int UpworkAgencyCount, int UpworkFreelancerCount, int DirectCount, int LinkedInCount,
    int CompanyWebsiteCount, int OtherPlatformCount);

public sealed record LeadBySalesPersonDto(string SalesPersonId, string SalesPersonName, int LeadCount, int WonCount);

public sealed record LeadByTechLeadDto(string AssignedPersonId, string AssignedPersonName, int LeadCount, int WonCount);

public sealed record LeadCountsDto(LeadByStatusDto LeadByStatus, LeadByPlatformDto LeadByPlatform,
    List<LeadBySalesPersonDto> LeadBySalesPerson, List<LeadByTechLeadDto> LeadByTechLeads);

public sealed record TotalLeadCountDto(int SalesStageCount, int TechStageCount, int InterviewStageCount, int FinalStageCount, int WonStatusCount);

public sealed record LeadGridDto(TotalLeadCountDto TotalLeadCount, List<LeadRowDto> LeadMainGridModel);

public sealed record LeadResultsDto(LeadGridDto LeadDataGet, LeadCountsDto LeadDataGetCount);

/// <summary>LeadResponseModel: totalCount = matching leads, totalFilteredCount = rows on this page.</summary>
public sealed record LeadPageDto(int TotalCount, int TotalFilteredCount, LeadResultsDto Results);

public sealed record LeadListItemDto(string Value, string Text);

public sealed record OfferPeriodDto(string TagId, string Value);

public sealed record LeadSalesPersonDto(string SalePersonId, string SalePersonName);

public sealed record LeadCountDto(int OpenLeadCount);

public sealed record LeadStatusInput(int LeadId, string LeadComment, int LeadStatus);

public sealed record LeadCommentInput(int LeadId, string Comment, List<string> MentionedUsers);

public sealed record LeadCommentUpdateInput(int CommentId, string NewComment);

/// <summary>LeadCommments.</summary>
public sealed record LeadCommentDto(int Id, string Comments, string ApplicationUserId, string CommentBy, string ProfileImage, DateTime CreatedOn, bool IsEditEnabled);

public sealed record SuggestedUserDto(string UserId, string Name, string ProfileImage);

public sealed record LeadBasicDetailsDto(int Id, string LeadTitle, string ClientName, string SalesPersonName, int LeadStatus,
    string Description, int HiringPlatform, string AssignedTo);

public sealed record LeadBasicDetailsInput(int Id, string Description);

public static class LeadEndpoints
{
    private static readonly string[] Editors = { Roles.Admin, Roles.BDM, Roles.ProjectManager, Roles.HOD };

    /// <summary>The people a lead can be assigned to, and who is mentioned in its comments.</summary>
    private static readonly string[] Managers = { Roles.Admin, Roles.HOD, Roles.ProjectManager };

    public static RouteGroupBuilder MapLeadEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Lead").WithTags("Lead").RequireAuthorization();
        g.MapGet("GetAllLeads", GetAllLeads);
        g.MapGet("GetLeadById", GetLeadById);
        g.MapPost("AddLead", AddLead).RequireAuthorization(p => p.RequireRole(Editors));
        g.MapPut("UpdateLead", UpdateLead).RequireAuthorization(p => p.RequireRole(Editors));
        g.MapDelete("DeleteLead", DeleteLead).RequireAuthorization(p => p.RequireRole(Editors));
        g.MapPut("UpdateLeadStatus", UpdateLeadStatus).RequireAuthorization(p => p.RequireRole(Editors));
        g.MapGet("lead-stages", () => List(LeadLists.Stages, "Lead stages"));
        g.MapGet("lead-status", () => List(LeadLists.Statuses, "Lead statuses"));
        g.MapGet("lead-status-filter", () => List(LeadLists.Statuses.Prepend((0, "All")), "Lead statuses"));
        g.MapGet("LeadStatusForAddLead", () => List(LeadLists.Statuses.Where(s => LeadLists.Open.Contains(s.Value)), "Lead statuses"));
        g.MapGet("offer-period-tags", () => Answer.Ok(LeadLists.OfferPeriods.Select(p => new OfferPeriodDto(p.TagId, p.Value)).ToList(), "Offer periods fetched successfully."));
        g.MapGet("sales-person-dropdown", GetSalesPersons);
        g.MapGet("GetLeadCountByUserId", GetLeadCount);
        g.MapGet("GetAllCommentsByLeadId", GetComments);
        g.MapPost("AddCommentByLeadId", AddComment);
        g.MapPut("UpdateCommentByCommentId", UpdateComment);
        g.MapDelete("DeleteComment", DeleteComment);
        g.MapGet("GetSuggestedUserForCommentByLeadId", GetSuggestedUsers);
        g.MapGet("GetLeadBasicDetails/{leadId}", GetBasicDetails);
        g.MapPut("UpdateLeadBasicDetails", UpdateBasicDetails).RequireAuthorization(p => p.RequireRole(Editors));
        return g;
    }

    /// <summary>A refused DELETE: the client reads its body as ResponseModel&lt;bool&gt;, so the model is false, not null.</summary>
    private static IResult Refuse(int status, string message) =>
        Results.Json(new Envelope<bool>(new List<string> { message }, false), statusCode: status);

    private static IResult List(IEnumerable<(int Value, string Text)> items, string what) =>
        Answer.Ok(items.Select(i => new LeadListItemDto(i.Value.ToString(CultureInfo.InvariantCulture), i.Text)).ToList(), what + " fetched successfully.");

    // ----- the grid -----

    private static IResult GetAllLeads(
        DateTime? startDate, DateTime? endDate, int? leadDepartmentId, string salePersonId, string assigneeId,
        int? leadPlatform, int? leadStatus, int? pageSize, int? pageNumber, string searchColumn, string sortColumn,
        string sortOrder, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            LeadLists.Settle(store);
            User me = store.CurrentUser(http.User);
            IEnumerable<StoredLead> leads = store.Data.Leads.Where(l => me.Role != Roles.TeamLead || l.AssignedEmployeeId.Contains(me.Id));
            if (startDate != null) leads = leads.Where(l => l.CreatedDate.Date >= startDate.Value.Date);
            if (endDate != null) leads = leads.Where(l => l.CreatedDate.Date <= endDate.Value.Date);
            if (leadDepartmentId is > 0) leads = leads.Where(l => l.DepartmentIds.Contains(leadDepartmentId.Value));
            if (!string.IsNullOrWhiteSpace(salePersonId)) leads = leads.Where(l => l.SalesPersonId == salePersonId);
            if (!string.IsNullOrWhiteSpace(assigneeId)) leads = leads.Where(l => l.AssignedEmployeeId.Contains(assigneeId));
            if (leadPlatform is > 0) leads = leads.Where(l => l.HiringPlatform == leadPlatform);
            if (leadStatus is > 0) leads = leads.Where(l => l.LeadStatus == leadStatus);

            List<LeadRowDto> rows = leads.Select(l => ToRow(store, l)).ToList();
            if (!string.IsNullOrWhiteSpace(searchColumn))
            {
                string s = searchColumn.Trim();
                rows = rows.Where(r => new[] { r.LeadId.ToString(), r.LeadTitle, r.ClientName, r.SalesPersonName, r.AssignedToNames, r.SkillNames, r.ProfileName }
                    .Any(v => v != null && v.Contains(s, StringComparison.OrdinalIgnoreCase))).ToList();
            }

            rows = Sort(store, rows, sortColumn, sortOrder);
            int size = pageSize is > 0 ? pageSize.Value : 50;
            int page = pageNumber is > 0 ? pageNumber.Value : 1;
            List<LeadRowDto> pageRows = rows.Skip((page - 1) * size).Take(size).ToList();

            var grid = new LeadGridDto(
                new TotalLeadCountDto(
                    rows.Count(r => r.SaleStage == 1), rows.Count(r => r.TechStage == 1), rows.Count(r => r.CallStage == 1),
                    rows.Count(r => r.FinalStage == 1), rows.Count(r => r.LeadStatus == LeadLists.Won)),
                pageRows);
            var result = new LeadPageDto(rows.Count, pageRows.Count, new LeadResultsDto(grid, Counts(store, rows)));
            return Answer.Ok(result, rows.Count == 0 ? "No leads found." : "Leads fetched successfully.");
        }
    }

    private static LeadCountsDto Counts(Store store, List<LeadRowDto> rows)
    {
        int Status(params int[] statuses) => rows.Count(r => statuses.Contains(r.LeadStatus));
        int Platform(int platform) => rows.Count(r => r.LeadPlatform == platform);
        var byStatus = new LeadByStatusDto(Status(LeadLists.Open), Status(5), Status(6), Status(7), Status(8), Status(9), Status(10), Status(11, 12, 13, 14));

        // The platforms of Project/GetHiringStatusList: 1 Upwork Freelancer, 2 Upwork Agency, 3 Direct; any other is "other".
        var byPlatform = new LeadByPlatformDto(Platform(2), Platform(1), Platform(3), 0, 0, rows.Count(r => r.LeadPlatform is < 1 or > 3));
        List<LeadBySalesPersonDto> bySales = rows
            .Where(r => !string.IsNullOrEmpty(r.SalesPersonId))
            .GroupBy(r => r.SalesPersonId)
            .Select(g => new LeadBySalesPersonDto(g.Key, g.First().SalesPersonName, g.Count(), g.Count(r => r.LeadStatus == LeadLists.Won)))
            .OrderBy(s => s.SalesPersonName)
            .ToList();
        List<LeadByTechLeadDto> byTechLead = rows
            .SelectMany(r => store.Data.Leads.First(l => l.Id == r.LeadId).AssignedEmployeeId.Select(id => (Id: id, Row: r)))
            .Where(x => store.FindUser(x.Id)?.Role == Roles.TeamLead)
            .GroupBy(x => x.Id)
            .Select(g => new LeadByTechLeadDto(g.Key, store.FindUser(g.Key).UserName, g.Count(), g.Count(x => x.Row.LeadStatus == LeadLists.Won)))
            .OrderBy(t => t.AssignedPersonName)
            .ToList();
        return new LeadCountsDto(byStatus, byPlatform, bySales, byTechLead);
    }

    private static List<LeadRowDto> Sort(Store store, List<LeadRowDto> rows, string sortColumn, string sortOrder)
    {
        bool desc = string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase);
        Func<LeadRowDto, object> key = sortColumn?.ToLowerInvariant() switch
        {
            "createddate" => r => r.CreatedDate,
            "leadtitle" => r => r.LeadTitle,
            "clientname" => r => r.ClientName,
            "leadplatform" => r => r.LeadPlatform,
            "profilename" => r => r.ProfileName,
            "salespersonname" => r => r.SalesPersonName,
            "assignedtonames" => r => r.AssignedToNames,
            "salestage" => r => r.SaleStage,
            "techstage" => r => r.TechStage,
            "callstage" => r => r.CallStage,
            "finalstage" => r => r.FinalStage,
            _ => null,
        };
        if (key == null)
        {
            // No column: the leads with the latest activity (created, updated or commented) first.
            return rows.OrderByDescending(r => LastActivity(store, r.LeadId)).ToList();
        }

        IComparer<object> comparer = Comparer<object>.Create((a, b) => a is string x && b is string y
            ? StringComparer.OrdinalIgnoreCase.Compare(x, y)
            : Comparer<object>.Default.Compare(a, b));
        return (desc ? rows.OrderByDescending(key, comparer) : rows.OrderBy(key, comparer)).ToList();
    }

    private static DateTime LastActivity(Store store, int leadId)
    {
        StoredLead lead = store.Data.Leads.First(l => l.Id == leadId);
        DateTime last = lead.UpdatedDate is { } u && u > lead.CreatedDate ? u : lead.CreatedDate;
        foreach (StoredLeadComment c in store.Data.LeadComments.Where(c => c.LeadId == leadId && c.CreatedOn > last))
        {
            last = c.CreatedOn;
        }

        return last;
    }

    private static LeadRowDto ToRow(Store store, StoredLead l) => new(
        l.Id, l.LeadTitle, l.ClientName, l.SalesPersonId, store.FindUser(l.SalesPersonId)?.UserName, l.HiringPlatform,
        l.LeadStatus, ProfileName(store, l.ProfileId), l.FirstOfferValue, l.CreatedDate, l.Skills, l.Skills,
        l.SaleStage, l.TechStage, l.CallStage, l.FinalStage, Names(store, l.AssignedEmployeeId),
        !store.Data.LeadComments.Any(c => c.LeadId == l.Id));

    private static string Names(Store store, IEnumerable<string> ids) =>
        string.Join(", ", ids.Select(store.FindUser).Where(u => u != null).Select(u => u.UserName));

    private static string ProfileName(Store store, int? profileId) =>
        profileId is > 0 ? store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == profileId)?.Name : null;

    // ----- one lead -----

    private static StoredLead Find(Store store, int? id) => store.Data.Leads.FirstOrDefault(l => l.Id == id);

    private static IResult GetLeadById(int? leadId, Store store)
    {
        lock (store.Gate)
        {
            LeadLists.Settle(store);
            StoredLead l = Find(store, leadId);
            if (l == null)
            {
                return Answer.GetFail("Lead not found.");
            }

            return Answer.Ok(new LeadDto(
                l.Id, l.LeadTitle, l.LeadLink, l.LeadUrl, l.SalesPersonId, l.HiringPlatform, l.SaleStage, l.TechStage, l.CallStage,
                l.FinalStage, l.LeadStatus, l.ClientName, l.ClientCompanyName, l.InterViewDoneBy, l.Skills, l.ApplicationDomains,
                l.DepartmentIds.ToList(), l.FirstOfferValue, l.Description, l.Country, l.ProfileId, l.AssignedEmployeeId.ToList(),
                l.CreatedDate, l.UpdatedDate), "Lead fetched successfully.");
        }
    }

    private static IResult AddLead(LeadInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<string> errors = Check(store, input, LeadLists.Open);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            var lead = new StoredLead
            {
                Id = store.Data.Leads.Select(l => l.Id).DefaultIfEmpty(0).Max() + 1,
                CreatedBy = me.Id,
                CreatedDate = DateTime.Now,
            };
            Apply(store, lead, input, me);
            store.Data.Leads.Add(lead);
            return Answer.Ok(true, "Lead added successfully.");
        }
    }

    private static IResult UpdateLead(LeadInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            StoredLead lead = Find(store, input?.LeadId);
            if (lead == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Lead not found.");
            }

            if (LeadLists.Closed.Contains(lead.LeadStatus) && me.Role != Roles.Admin)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You can't edit closed lead.");
            }

            List<string> errors = Check(store, input, LeadLists.Statuses.Select(s => s.Value).ToArray());
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            Apply(store, lead, input, me);
            lead.UpdatedDate = DateTime.Now;
            return Answer.Ok(true, "Lead updated successfully.");
        }
    }

    /// <summary>The rules of LeadModel's annotations and of the form's own checks.</summary>
    private static List<string> Check(Store store, LeadInput input, int[] statuses)
    {
        var errors = new List<string>();
        if (input == null)
        {
            errors.Add("Please send the lead.");
            return errors;
        }

        if (string.IsNullOrWhiteSpace(input.LeadTitle)) errors.Add("Lead title is required");
        if (string.IsNullOrWhiteSpace(input.LeadLink)) errors.Add("Lead link is required");
        if (string.IsNullOrWhiteSpace(input.ClientName)) errors.Add("Client Name is required");
        if (string.IsNullOrWhiteSpace(input.ClientCompanyName)) errors.Add("Client Company name is required");
        if (string.IsNullOrWhiteSpace(input.Country)) errors.Add("Country is required");
        if (string.IsNullOrWhiteSpace(input.Description)) errors.Add("Description is required");
        if (string.IsNullOrWhiteSpace(input.FirstOfferValue) || !input.FirstOfferValue.Any(char.IsDigit)) errors.Add("Please enter an amount.");
        if (store.FindUser(input.SalesPersonId) is not { Role: Roles.BDM }) errors.Add("Sales person is required");
        if (input.HiringPlatform < 1) errors.Add("Hiring platform is required");
        else if (input.HiringPlatform is 1 or 2 && !store.Data.UpworkProfiles.Any(p => p.Id == input.ProfileId)) errors.Add("Profile is Required");
        if (!statuses.Contains(input.LeadStatus)) errors.Add("Status is required");
        if (input.SaleStage < 0) errors.Add("Select sale stage");
        if (string.IsNullOrWhiteSpace(input.Skills)) errors.Add("Skills are required");
        if (string.IsNullOrWhiteSpace(input.ApplicationDomains)) errors.Add("Domain Name is required");
        if ((input.AssignedEmployeeId ?? new()).All(id => store.FindUser(id) == null)) errors.Add("Assign Atleast 1 Member");
        return errors;
    }

    private static void Apply(Store store, StoredLead lead, LeadInput input, User me)
    {
        lead.LeadTitle = input.LeadTitle.Trim();
        lead.LeadLink = input.LeadLink.Trim();
        lead.LeadUrl = input.LeadUrl;
        lead.ClientName = input.ClientName.Trim();
        lead.ClientCompanyName = input.ClientCompanyName.Trim();
        lead.Country = input.Country;
        lead.Description = input.Description;
        lead.SalesPersonId = input.SalesPersonId;
        lead.HiringPlatform = input.HiringPlatform;
        lead.ProfileId = input.HiringPlatform is 1 or 2 ? input.ProfileId : null;
        lead.FirstOfferValue = input.FirstOfferValue.Trim();
        lead.SaleStage = input.SaleStage;
        lead.TechStage = input.TechStage;
        lead.CallStage = input.CallStage;
        lead.FinalStage = input.FinalStage;
        lead.LeadStatus = input.LeadStatus;
        lead.InterViewDoneBy = input.InterViewDoneBy;
        lead.Skills = string.Join(", ", Split(input.Skills).Distinct(StringComparer.OrdinalIgnoreCase));
        lead.ApplicationDomains = string.Join(", ", DomainIds(store, input.ApplicationDomains));
        List<int> departments = (input.DepartmentIds ?? new()).Distinct().Where(d => store.FindDepartment(d) != null).ToList();
        lead.DepartmentIds = departments.Count > 0 ? departments : new List<int> { me.DepartmentId };
        lead.AssignedEmployeeId = (input.AssignedEmployeeId ?? new()).Distinct().Where(id => store.FindUser(id) != null).ToList();
    }

    private static IEnumerable<string> Split(string text) =>
        (text ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    /// <summary>
    /// The ids of the named domains of the Project area's list; a name not there yet is added to
    /// it (the form lets one type a new domain). A number naming a known id is taken as that id.
    /// </summary>
    private static List<int> DomainIds(Store store, string names)
    {
        var ids = new List<int>();
        foreach (string name in Split(names))
        {
            ProjectDomain domain = store.Data.ProjectDomains.FirstOrDefault(d => string.Equals(d.DomainType, name, StringComparison.OrdinalIgnoreCase))
                ?? (int.TryParse(name, out int id) ? store.Data.ProjectDomains.FirstOrDefault(d => d.Id == id) : null);
            if (domain == null)
            {
                domain = new ProjectDomain { Id = store.Data.ProjectDomains.Select(d => d.Id).DefaultIfEmpty(0).Max() + 1, DomainType = name };
                store.Data.ProjectDomains.Add(domain);
            }

            if (!ids.Contains(domain.Id)) ids.Add(domain.Id);
        }

        return ids;
    }

    private static IResult DeleteLead(int? leadId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            StoredLead lead = Find(store, leadId);
            if (lead == null)
            {
                return Refuse(StatusCodes.Status404NotFound, "Lead not found.");
            }

            if (store.Data.LeadComments.Any(c => c.LeadId == lead.Id) && me.Role != Roles.Admin)
            {
                return Refuse(StatusCodes.Status400BadRequest, "This lead has comments; only an Admin can delete it.");
            }

            store.Data.LeadComments.RemoveAll(c => c.LeadId == lead.Id);
            store.Data.Leads.Remove(lead);
            return Answer.Ok(true, "Lead deleted successfully.");
        }
    }

    private static IResult UpdateLeadStatus(LeadStatusInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            StoredLead lead = Find(store, input?.LeadId);
            if (lead == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Lead not found.");
            }

            if (LeadLists.StatusText(input.LeadStatus) == null)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please select a valid status.");
            }

            if (LeadLists.Closed.Contains(lead.LeadStatus) && me.Role != Roles.Admin)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You can't change the status of a closed lead.");
            }

            string comment = input.LeadComment?.Trim();
            if (LeadLists.Dead.Contains(input.LeadStatus) && string.IsNullOrEmpty(comment))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please add last comment.");
            }

            lead.LeadStatus = input.LeadStatus;
            lead.UpdatedDate = DateTime.Now;
            if (!string.IsNullOrEmpty(comment))
            {
                AddCommentTo(store, lead, me, comment, null);
            }

            return Answer.Ok(1, $"Lead status changed to {LeadLists.StatusText(input.LeadStatus)}.");
        }
    }

    private static IResult GetSalesPersons(string userId, int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            List<LeadSalesPersonDto> list = store.Users
                .Where(u => u.IsActive == 1 && u.Role == Roles.BDM && (departmentId is not > 0 || u.DepartmentId == departmentId))
                .OrderBy(u => u.UserName)
                .Select(u => new LeadSalesPersonDto(u.Id, u.UserName))
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No sales persons found." : "Sales persons fetched successfully.");
        }
    }

    private static IResult GetLeadCount(string userId, Store store)
    {
        lock (store.Gate)
        {
            User user = store.FindUser(userId);
            if (user == null)
            {
                return Answer.GetFail("User not found.");
            }

            int count = store.Data.Leads.Count(l => LeadLists.Open.Contains(l.LeadStatus) && user.Role switch
            {
                Roles.Admin => true,
                Roles.HOD or Roles.ProjectManager => l.DepartmentIds.Contains(user.DepartmentId),
                Roles.BDM => l.SalesPersonId == user.Id,
                _ => l.AssignedEmployeeId.Contains(user.Id),
            });
            return Answer.Ok(new LeadCountDto(count), "Open leads counted.");
        }
    }

    // ----- comments -----

    private static LeadCommentDto ToComment(Store store, StoredLeadComment c)
    {
        User by = store.FindUser(c.ApplicationUserId);
        return new LeadCommentDto(c.Id, c.Comment, c.ApplicationUserId, by?.UserName ?? "Unknown", by?.ProfileImage, c.CreatedOn, false);
    }

    private static StoredLeadComment AddCommentTo(Store store, StoredLead lead, User me, string text, List<string> mentioned)
    {
        var comment = new StoredLeadComment
        {
            Id = store.Data.LeadComments.Select(c => c.Id).DefaultIfEmpty(0).Max() + 1,
            LeadId = lead.Id,
            Comment = text,
            ApplicationUserId = me.Id,
            CreatedOn = DateTime.Now,
            MentionedUsers = mentioned ?? new(),
        };
        store.Data.LeadComments.Add(comment);
        return comment;
    }

    private static IResult GetComments(int? leadId, string sortOrder, Store store)
    {
        lock (store.Gate)
        {
            LeadLists.Settle(store);
            if (Find(store, leadId) == null)
            {
                return Answer.GetFail("Lead not found.");
            }

            IEnumerable<StoredLeadComment> comments = store.Data.LeadComments.Where(c => c.LeadId == leadId);
            comments = string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase)
                ? comments.OrderBy(c => c.CreatedOn)
                : comments.OrderByDescending(c => c.CreatedOn);
            return Answer.Ok(comments.Select(c => ToComment(store, c)).ToList(), "Comments fetched successfully.");
        }
    }

    private static IResult AddComment(LeadCommentInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredLead lead = Find(store, input?.LeadId);
            if (lead == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Lead not found.");
            }

            if (string.IsNullOrWhiteSpace(input.Comment))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please enter a comment.");
            }

            StoredLeadComment comment = AddCommentTo(store, lead, store.CurrentUser(http.User), input.Comment.Trim(), input.MentionedUsers);
            return Answer.Ok(ToComment(store, comment), "Comment added successfully.");
        }
    }

    private static IResult UpdateComment(LeadCommentUpdateInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredLeadComment comment = store.Data.LeadComments.FirstOrDefault(c => c.Id == input?.CommentId);
            if (comment == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Comment not found.");
            }

            if (comment.ApplicationUserId != store.CurrentUser(http.User).Id)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You can edit only your own comments.");
            }

            if (string.IsNullOrWhiteSpace(input.NewComment))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please enter a comment.");
            }

            comment.Comment = input.NewComment.Trim();
            return Answer.Ok(ToComment(store, comment), "Comment updated successfully.");
        }
    }

    private static IResult DeleteComment(int? commentId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            StoredLeadComment comment = store.Data.LeadComments.FirstOrDefault(c => c.Id == commentId);
            if (comment == null)
            {
                return Refuse(StatusCodes.Status404NotFound, "Comment not found.");
            }

            if (comment.ApplicationUserId != me.Id && me.Role != Roles.Admin)
            {
                return Refuse(StatusCodes.Status400BadRequest, "You can delete only your own comments.");
            }

            store.Data.LeadComments.Remove(comment);
            return Answer.Ok(true, "Comment deleted successfully.");
        }
    }

    private static IResult GetSuggestedUsers(int? leadId, Store store)
    {
        lock (store.Gate)
        {
            StoredLead lead = Find(store, leadId);
            if (lead == null)
            {
                return Answer.GetFail("Lead not found.");
            }

            List<SuggestedUserDto> list = store.Users
                .Where(u => u.IsActive == 1 && (u.Id == lead.SalesPersonId || lead.AssignedEmployeeId.Contains(u.Id)
                    || (Managers.Contains(u.Role) && (u.Role == Roles.Admin || lead.DepartmentIds.Contains(u.DepartmentId)))))
                .OrderBy(u => u.UserName)
                .Select(u => new SuggestedUserDto(u.Id, u.UserName, u.ProfileImage))
                .ToList();
            return Answer.Ok(list, "Users fetched successfully.");
        }
    }

    private static IResult GetBasicDetails(int leadId, Store store)
    {
        lock (store.Gate)
        {
            StoredLead l = Find(store, leadId);
            if (l == null)
            {
                return Answer.GetFail("Lead not found.");
            }

            return Answer.Ok(new LeadBasicDetailsDto(l.Id, l.LeadTitle, l.ClientName, store.FindUser(l.SalesPersonId)?.UserName,
                l.LeadStatus, l.Description, l.HiringPlatform, Names(store, l.AssignedEmployeeId)), "Lead fetched successfully.");
        }
    }

    private static IResult UpdateBasicDetails(LeadBasicDetailsInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredLead lead = Find(store, input?.Id);
            if (lead == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Lead not found.");
            }

            if (LeadLists.Closed.Contains(lead.LeadStatus) && store.CurrentUser(http.User).Role != Roles.Admin)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You can't edit closed lead.");
            }

            if (string.IsNullOrWhiteSpace(input.Description))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Description is required");
            }

            lead.Description = input.Description;
            lead.UpdatedDate = DateTime.Now;
            return Answer.Ok(new LeadBasicDetailsInput(lead.Id, lead.Description), "Lead details updated successfully.");
        }
    }
}
