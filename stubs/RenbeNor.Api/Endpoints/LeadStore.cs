// The backend's stand-in for RenbeNor: the records of the Lead area and its look-up lists.
//
// Seed keys (seed.json): "leads", "leadComments". A lead keeps the fields of LeadModel as the lead
// form sends them, except its application domains, kept as the ids of the Project area's domain
// list (store.Data.ProjectDomains), which the edit form turns back into names.
namespace RenbeNor.Api;

/// <summary>A sales lead (LeadModel).</summary>
public sealed class StoredLead
{
    public int Id { get; set; }
    public string LeadTitle { get; set; }
    public string LeadLink { get; set; }
    public string LeadUrl { get; set; }
    public string ClientName { get; set; }
    public string ClientCompanyName { get; set; }
    public string Country { get; set; }
    public string Description { get; set; }

    /// <summary>User id of the sales person (a BDM).</summary>
    public string SalesPersonId { get; set; }

    /// <summary>The Value of Project/GetHiringStatusList (1 Upwork Freelancer, 2 Upwork Agency, 3 Direct ...).</summary>
    public int HiringPlatform { get; set; }

    /// <summary>Upwork profile of the lead (platforms 1 and 2), 0 or null for none.</summary>
    public int? ProfileId { get; set; }

    /// <summary>Text as the form builds it: "$25/hr", "$500".</summary>
    public string FirstOfferValue { get; set; }

    /// <summary>Stages: -1 not reached, 0 pending, 1 cleared (LeadLists.Stages).</summary>
    public int SaleStage { get; set; } = -1;
    public int TechStage { get; set; } = -1;
    public int CallStage { get; set; } = -1;
    public int FinalStage { get; set; } = -1;

    /// <summary>One of LeadLists.Statuses.</summary>
    public int LeadStatus { get; set; }

    public string InterViewDoneBy { get; set; }

    /// <summary>Technology names, comma-separated as the form joins them.</summary>
    public string Skills { get; set; }

    /// <summary>Ids of ProjectDomains, comma-separated ("1, 3").</summary>
    public string ApplicationDomains { get; set; }

    public List<int> DepartmentIds { get; set; } = new();

    /// <summary>User ids of the team leads / BDMs / managers the lead is assigned to.</summary>
    public List<string> AssignedEmployeeId { get; set; } = new();

    public string CreatedBy { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime? UpdatedDate { get; set; }

    /// <summary>Seed only: the creation day as a number of days before the stand-in started.</summary>
    public int? DaysAgo { get; set; }
}

/// <summary>A comment on a lead (LeadCommments).</summary>
public sealed class StoredLeadComment
{
    public int Id { get; set; }
    public int LeadId { get; set; }
    public string Comment { get; set; }
    public string ApplicationUserId { get; set; }
    public DateTime CreatedOn { get; set; }
    public List<string> MentionedUsers { get; set; } = new();

    /// <summary>Seed only, as StoredLead.DaysAgo.</summary>
    public int? DaysAgo { get; set; }
}

public sealed partial class SeedData
{
    public List<StoredLead> Leads { get; set; } = new();
    public List<StoredLeadComment> LeadComments { get; set; } = new();
}

/// <summary>The look-up lists of the lead forms (value, text).</summary>
public static class LeadLists
{
    public static readonly (int Value, string Text)[] Statuses =
    {
        (1, "Cold"), (2, "Hot"), (3, "Won"), (4, "Warm"),
        (5, "Dead: Client not responded"), (6, "Dead: Test/Interview failed"), (7, "Dead: Rate/Estimation not accepted"),
        (8, "Dead: Failed to response on time"), (9, "Dead: Out of team domain"), (10, "Dead: Requirement not clear"),
        (11, "Dead: Other"), (12, "Rejected: DB update"), (13, "Rejected: Not platform profile"), (14, "Rejected on call"),
    };

    /// <summary>The open statuses, the ones a new lead can start in.</summary>
    public static readonly int[] Open = { 1, 2, 4 };

    public const int Won = 3;

    /// <summary>Closed statuses that need a last comment (the grid's comment modal).</summary>
    public static readonly int[] Dead = { 5, 6, 7, 8, 9, 10, 11 };

    /// <summary>Closed leads: only an Admin may still edit them (LeadsTracker.OpenEditModal).</summary>
    public static readonly int[] Closed = { 3, 5, 6, 7, 8, 9, 10, 11 };

    public static readonly (int Value, string Text)[] Stages = { (-1, "Select"), (0, "No"), (1, "Yes") };

    /// <summary>OfferPeriod { TagId (shown), Value (appended to the amount) }.</summary>
    public static readonly (string TagId, string Value)[] OfferPeriods =
    {
        ("Fixed", "fixed"), ("Per Hour", "/hr"), ("Per Week", "/week"), ("Per Month", "/month"),
    };

    public static string StatusText(int status) => Statuses.FirstOrDefault(s => s.Value == status).Text;

    /// <summary>Seeded records carry DaysAgo instead of a date; turn them into dates once (Gate held).</summary>
    public static void Settle(Store store)
    {
        foreach (StoredLead lead in store.Data.Leads.Where(l => l.DaysAgo != null))
        {
            lead.CreatedDate = DateTime.Now.Date.AddDays(-lead.DaysAgo.Value).AddHours(10);
            lead.DaysAgo = null;
        }

        foreach (StoredLeadComment comment in store.Data.LeadComments.Where(c => c.DaysAgo != null))
        {
            comment.CreatedOn = DateTime.Now.Date.AddDays(-comment.DaysAgo.Value).AddHours(11);
            comment.DaysAgo = null;
        }
    }
}
